/*
 * Runs DeleteSourceInEvent.exe under mono against a local event log kept in a temporary folder.
 * Each event source there is a subfolder of its log's folder. Three sources are created
 * beforehand; the program must report and remove them, and its output must not mention two other
 * source names.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace BackEnd.Tests
{
    public class DeleteSourceInEventTests
    {
        [Fact]
        public void RemovesTheSourcesThatExistAndPassesOverTheOthers()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "Application", "directsync4i_MaintainDB2"));
            Directory.CreateDirectory(Path.Combine(dir, "Application", "Directsync4i_Send_SV"));
            Directory.CreateDirectory(Path.Combine(dir, "System", "directsync4i_Restart_SV"));

            var start = new ProcessStartInfo("mono", "DeleteSourceInEvent.exe")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            // Points the Mono event log at the temporary folder, so the run touches no real log.
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + dir;
            // A UTF-8 locale together with UTF-8 output decoding keeps the ö in the expected
            // messages intact.
            start.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (var process = Process.Start(start))
            {
                // Closes input at once so the program cannot block waiting on it.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                Assert.Contains("Quelle directsync4i_MaintainDB2 gelöscht...", output);
                Assert.Contains("Quelle Directsync4i_Send_SV gelöscht...", output);
                Assert.Contains("Quelle directsync4i_Restart_SV gelöscht...", output);
                Assert.DoesNotContain("directsync4i_Keep_Alive", output);
                Assert.DoesNotContain("ds4i_ReceivePowerQ", output);
            }
            Assert.False(Directory.Exists(Path.Combine(dir, "Application", "directsync4i_MaintainDB2")));
            Assert.False(Directory.Exists(Path.Combine(dir, "Application", "Directsync4i_Send_SV")));
            Assert.False(Directory.Exists(Path.Combine(dir, "System", "directsync4i_Restart_SV")));
        }
    }
}
