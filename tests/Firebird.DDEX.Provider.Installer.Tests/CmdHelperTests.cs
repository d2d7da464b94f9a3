/*
 * Checks that CmdHelper.Run returns standard output as Normal and standard error as Error, and
 * that it finishes when stderr exceeds a pipe's buffer.
 */
namespace Firebird.DDEX.Provider.Installer.Tests {
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Xunit;

    public class CmdHelperTests {
        [Fact]
        public async Task Run_GivesStandardOutputAsNormal_AndStandardErrorAsError() {
            var cmdHelper = new CmdHelper();

            CmdResult output = cmdHelper.Run("echo", "installed");
            Assert.Equal(ResultType.Normal, output.CmdResultType);
            Assert.Equal("installed", output.Result.Trim());

            // More error text than a pipe holds, written before the output ends.
            var run = Task.Run(() => cmdHelper.Run("/bin/sh", "-c \"yes failed 2>/dev/null | head -c 140000 >&2; echo done\""));
            // If Run is still busy after 30 seconds, WhenAny returns the delay, so Assert.Same
            // fails instead of the test hanging.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(30))));
            CmdResult error = await run;
            Assert.Equal(ResultType.Error, error.CmdResultType);
            // Each "failed\n" is 7 bytes, so 140000 bytes make exactly 20000 lines.
            Assert.Equal(string.Concat(Enumerable.Repeat("failed\n", 20000)), error.Result);
        }
    }
}
