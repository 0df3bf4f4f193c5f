/*
 * Runs the batch synchronizer as a child mono process against data queues that are folders under
 * the IbmiHost root, then checks the results in the database and in the queue folder. Each test
 * makes its own queue and fills it with entry files named in reading order. It runs the program
 * once and checks three things: which records reached as400todb, which entry files remain, and the
 * per-queue log, whose folder comes from the config table. The settings-files collection stops
 * these tests from running alongside others that rewrite the shared settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Runs directsync4e_synchronizer_batch.exe as its users do, on queues of the system localhost
    /// on the test's IBM i host; it reads config_mitador_sync.xml beside it.
    /// </summary>
    [Collection("settings files")]
    public class BatchTests
    {
        /// <summary>
        /// Entry data that ends the run: entries queued after it stay untouched. It is padded with
        /// spaces to a length of 403.
        /// </summary>
        private static readonly string nix = "NIX".PadRight(403);

        private static string Run(string queue)
        {
            // Standard input is closed at once so the program cannot wait on the console. Output
            // is read to the end before WaitForExit, so a full pipe cannot block the child.
            var start = new ProcessStartInfo("mono", "directsync4e_synchronizer_batch.exe " + queue)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Gives the child the same host folder, so it sees the queues this class creates.
            start.EnvironmentVariables["IBMI_ROOT"] = IbmiHost.Root;
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private static string NewQueue(out string queueFolder)
        {
            // Q plus nine uppercase hex digits of a new GUID gives a ten-character name unique to
            // the test, such as Q3F9A0C21B.
            string queue = "Q" + Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper();
            queueFolder = IbmiHost.Queue("localhost", "SAMPLE", queue);
            return queue;
        }

        private static bool Stored(string record)
        {
            // True only when exactly one row holds the record, so a duplicate row also fails.
            // count(*) comes back as a long, hence 1L.
            return Db.Query("SELECT count(*) FROM as400todb WHERE satzinhalt = @p0", record).Rows[0][0].Equals(1L);
        }

        private static string Log(string queue)
        {
            // The log folder is a config value joined directly to the file name, so it must end
            // with a path separator.
            string folder = (string)Db.Query("SELECT configuration FROM config WHERE configname = 'systemsync4ijobstart'").Rows[0][0];
            return File.ReadAllText(folder + "Batch-" + queue + ".log");
        }

        [Fact]
        public void StoresTheEntriesUpToNixAndLeavesTheRestQueued()
        {
            string queue = NewQueue(out string queueFolder);
            string first = "SATZ EINS " + queue, second = "SATZ ZWEI " + queue, after = "SATZ DANACH " + queue;
            // Entry names 1 to 4 set the order. The stop entry is third, so file 4 must be the
            // only one left.
            IbmiHost.Entry(queueFolder, "1", "", first);
            IbmiHost.Entry(queueFolder, "2", "", second);
            IbmiHost.Entry(queueFolder, "3", "", nix);
            IbmiHost.Entry(queueFolder, "4", "", after);

            Assert.Contains("Normales Ende Quellsystem-Abmeldung", Run(queue));

            Assert.True(Stored(first) && Stored(second));
            Assert.False(Stored(after));
            Assert.Equal(new[] { "4" }, Directory.GetFiles(queueFolder).Select(Path.GetFileName));
            Assert.Contains("Starte Batch-Verarbeitung für " + queue, Log(queue));
        }

        [Fact]
        public void AQueueThatDoesNotExistIsAnsweredAndNotProcessed()
        {
            // The double spaces around NOQUEUE are part of the expected text.
            string answer = "Fehler:Die DataQ  - NOQUEUE  in der Library - SAMPLE wurde nicht gefunden";
            Assert.Contains(answer, Run("NOQUEUE"));
            // The log must end with that same answer and a newline, so the answer was the last
            // line written.
            Assert.EndsWith(answer + Environment.NewLine, Log("NOQUEUE"));
        }

        [Fact]
        public void ADuplicateIsTakenOffTheQueueAndEndsTheRun()
        {
            string queue = NewQueue(out string queueFolder);
            string duplicate = "SATZ DOPPELT " + queue, next = "SATZ NEU " + queue;
            // Stores the record beforehand through the same procedure, so the queued copy is a
            // duplicate.
            Db.Query("CALL DS_TRG_AS400toDB('S', @p0, '', '', '')", duplicate);
            IbmiHost.Entry(queueFolder, "1", "", duplicate);
            IbmiHost.Entry(queueFolder, "2", "", next);

            Run(queue);

            // The duplicate's entry is removed but the run stops there, so the next entry is
            // neither stored nor taken off the queue.
            Assert.False(Stored(next));
            Assert.Equal(new[] { "2" }, Directory.GetFiles(queueFolder).Select(Path.GetFileName));
        }
    }
}
