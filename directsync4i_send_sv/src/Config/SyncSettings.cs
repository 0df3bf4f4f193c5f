/*
 * Holds one set of sync settings: local, remote, share, archive, backup, log and temp paths,
 * include and exclude patterns, a mailbox, size limits and timing values, and many boolean
 * switches. The settings file and section names are private, while every other field is public.
 * Callers therefore read and assign those values directly, with no check on assignment.
 */
namespace Config
{
    internal class SyncSettings
    {
        /// <summary>
        /// Private, unlike every field after it in this class, so only SyncSettings code can read
        /// or change these two names.
        /// </summary>
        private string settingsFile;
        private string sectionName;
        public string LocalPath;
        public string RemotePath;
        public string SharePath;
        public string ArchivePath;
        public string BackupPath;
        public string LogPath;
        public string TempPath;
        public string ExcludePattern;
        public string IncludePattern;
        public string Mailbox;
        public bool UseCompression;
        public bool DeleteAfterSend;
        public bool VerifyChecksum;
        /// <summary>
        /// Sizes, retry delay and timeout are decimals, so a value such as 1.5 is stored exactly,
        /// with no binary floating-point rounding.
        /// </summary>
        public decimal MaxFileSize;
        public decimal MinFileSize;
        public decimal RetryDelay;
        public decimal TimeoutSeconds;
        public bool NotifyOnError;
        public bool NotifyOnSuccess;
        public bool Recursive;
        public bool OverwriteExisting;
        public bool PreserveTimestamps;
        public bool EnableLogging;
        public bool SecureConnection;
        public bool ArchiveOnSend;
        public bool RetryOnFailure;
        public bool SkipEmpty;
        public bool ShowProgress;
        public bool AutoStart;
        public bool Verbose;
        public bool RequireAuth;

        public SyncSettings()
        {
        }

        public void LoadDefaults()
        {
        }

        public void Validate()
        {
        }

        /// <summary>
        /// A private nested type, so only SyncSettings code can use it. Because it is a struct,
        /// each assignment or argument pass copies all thirty-one fields instead of sharing one
        /// instance.
        /// </summary>
        private struct Snapshot
        {
            public decimal TotalBytes;
            public decimal SentBytes;
            public decimal FailedBytes;
            public decimal AverageRate;
            public string CurrentFile;
            public string LastFile;
            public string ErrorMessage;
            public string Destination;
            public string Source;
            public string Checksum;
            public string Status;
            public string Owner;
            public string Label;
            public string Comment;
            public bool IsComplete;
            public bool IsFailed;
            public bool HasErrors;
            public bool IsRetry;
            public bool IsEmpty;
            public bool IsLocked;
            public bool IsHidden;
            public bool IsArchived;
            public bool IsDeleted;
            public bool IsValid;
            public bool IsSent;
            public bool IsQueued;
            public bool IsCanceled;
            public bool IsSkipped;
            public bool IsConfirmed;
            public bool IsTemporary;
            public bool IsPrimary;
        }
    }
}
