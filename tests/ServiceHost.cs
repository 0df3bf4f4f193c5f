/*
 * Starts a service program with mono-service and finds its process ID through the lock file. It
 * checks that the process keeps running, then sends a plain kill and waits for it to end. Liveness
 * is read from /proc, so a zombie counts as stopped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Starts a service program under mono-service as its users do, and stops it with kill.
    /// </summary>
    public static class ServiceHost
    {
        private static bool Running(int pid)
        {
            string stat = "/proc/" + pid + "/stat";
            // A process in state Z has exited but is not yet reaped. The state letter follows the
            // closing parenthesis of the process name.
            return File.Exists(stat) && !File.ReadAllText(stat).Contains(") Z ");
        }

        private static bool Within(int seconds, Func<bool> condition)
        {
            // Polls every 100 ms, up to seconds × 10 times, then checks once more, so the result
            // reflects the final state.
            for (int i = 0; i < seconds * 10 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        public static void StartRunAndStop(string exe)
        {
            string lockFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The launcher's exit is awaited first. The lock file is then polled until it holds
            // the process ID.
            Process.Start("mono-service", "-l:" + lockFile + " " + exe).WaitForExit();
            Assert.True(Within(10, () => File.Exists(lockFile) && File.ReadAllText(lockFile).Trim() != ""));
            int pid = int.Parse(File.ReadAllText(lockFile).Trim());
            // The one-second pause shows that the service stays up rather than ending right after
            // it starts.
            Thread.Sleep(1000);
            Assert.True(Running(pid), exe + " is not running");

            Process.Start("kill", pid.ToString()).WaitForExit();
            bool stopped = Within(10, () => !Running(pid));
            // A forced kill ends a process that ignored the plain kill, so it does not outlive the
            // failing test.
            if (!stopped) Process.Start("kill", "-9 " + pid).WaitForExit();
            Assert.True(stopped, exe + " did not stop");
        }
    }

    public class ServiceTests
    {
        [Fact]
        public void BrareVioRunsAndStopsOnRequest()
        {
            ServiceHost.StartRunAndStop("BrareVio.exe");
        }

        [Fact]
        public void RestartServiceRunsAndStopsOnRequest()
        {
            ServiceHost.StartRunAndStop("directsync4i_Restart_SV.exe");
        }

        [Fact]
        public void SendServiceRunsAndStopsOnRequest()
        {
            ServiceHost.StartRunAndStop("directsync4i_send_sv.exe");
        }
    }
}
