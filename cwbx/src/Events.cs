/*
 * Declares the COM callback interfaces of database download and upload requests, one delegate type
 * per callback, and matching _Event interfaces that expose the same callbacks as .NET events typed
 * by those delegates.
 */
using System.Runtime.InteropServices;

namespace cwbx {
    [Guid("35DD1AA4-0CAB-11D3-8392-C4CC6678F234")]
    public interface IcwbxDatabaseDownloadRequestEvents {
        void DownloadComplete(cwbdtTransferStatusEnum status);
        /// <summary>
        /// StatusChanged passes a data object along with the status; the completion callback passes
        /// the status alone.
        /// </summary>
        void StatusChanged(cwbdtTransferStatusEnum status, object data);
    }

    public delegate void IcwbxDatabaseDownloadRequestEvents_DownloadCompleteEventHandler(cwbdtTransferStatusEnum status);
    public delegate void IcwbxDatabaseDownloadRequestEvents_StatusChangedEventHandler(cwbdtTransferStatusEnum status, object data);

    public interface IcwbxDatabaseDownloadRequestEvents_Event {
        event IcwbxDatabaseDownloadRequestEvents_DownloadCompleteEventHandler DownloadComplete;
        event IcwbxDatabaseDownloadRequestEvents_StatusChangedEventHandler StatusChanged;
    }

    [Guid("35DD1AA7-0CAB-11D3-8392-C4CC6678F234")]
    public interface IcwbxDatabaseUploadRequestEvents {
        void StatusChanged(cwbdtTransferStatusEnum status, object data);
        void UploadComplete(cwbdtTransferStatusEnum status);
    }

    /// <summary>
    /// This delegate has the same signature as the download StatusChanged delegate, but as a
    /// separate type a handler of one cannot be added to the other's event without wrapping it.
    /// </summary>
    public delegate void IcwbxDatabaseUploadRequestEvents_StatusChangedEventHandler(cwbdtTransferStatusEnum status, object data);
    public delegate void IcwbxDatabaseUploadRequestEvents_UploadCompleteEventHandler(cwbdtTransferStatusEnum status);

    public interface IcwbxDatabaseUploadRequestEvents_Event {
        event IcwbxDatabaseUploadRequestEvents_StatusChangedEventHandler StatusChanged;
        event IcwbxDatabaseUploadRequestEvents_UploadCompleteEventHandler UploadComplete;
    }
}
