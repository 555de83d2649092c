/*
 * Runs real shell commands through ProcessMgr.ExecuteShellCommand. It takes a program, its
 * arguments and a timeout in milliseconds, and reports whether the command completed, its exit
 * code and the combined output of both streams.
 */
using System.Diagnostics;
using TalviTo.SMI.Common.ProcessManager;
using Xunit;

namespace TalviTo.Tests.Common
{
    public class ProcessMgrTests
    {
        [Fact]
        public async Task ExitCodeAndBothOutputStreams()
        {
            var result = await new ProcessMgr().ExecuteShellCommand("sh", "-c \"echo out; echo err >&2; exit 3\"", 10000);
            Assert.True(result.Completed);
            Assert.Equal(3, result.ExitCode);
            Assert.Contains("out", result.Output);
            Assert.Contains("err", result.Output);
        }

        [Fact]
        public async Task Timeout_StopsTheProcessWithoutExitCode()
        {
            var watch = Stopwatch.StartNew();
            var result = await new ProcessMgr().ExecuteShellCommand("sleep", "10", 300);
            Assert.False(result.Completed);
            Assert.Null(result.ExitCode);
            // Far below sleep's ten seconds, so a process that times out is stopped rather than
            // waited for.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
        }
    }
}
