namespace Firebird.DDEX.Provider.Installer.Tests {
    using Xunit;

    public class CmdHelperTests {
        [Fact]
        public void Run_GivesStandardOutputAsNormal_AndStandardErrorAsError() {
            var cmdHelper = new CmdHelper();

            CmdResult output = cmdHelper.Run("echo", "installed");
            Assert.Equal(ResultType.Normal, output.CmdResultType);
            Assert.Equal("installed", output.Result.Trim());

            CmdResult error = cmdHelper.Run("/bin/sh", "-c \"echo failed >&2\"");
            Assert.Equal(ResultType.Error, error.CmdResultType);
            Assert.Equal("failed", error.Result.Trim());
        }
    }
}
