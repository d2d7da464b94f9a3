/*
 * Runs Utils against the live local-machine registry and the current user's roles; the registry
 * test creates and then deletes its own keys.
 */
namespace Firebird.DDEX.Provider.Installer.Tests {
    using Microsoft.Win32;
    using Xunit;

    public class UtilsTests {
        private const string VisualStudioKey = @"SOFTWARE\Microsoft\VisualStudio";

        [Fact]
        public void Get_Installed_VSs_NeedsThe10_0KeyWithAnInstallDir() {
            // Assumes the machine starts without a 10.0 key holding InstallDir.
            Assert.False(Utils.Get_Installed_VSs().VS_2010_is_installed);

            // Recorded so cleanup removes only what the test made: the 10.0 key, or the whole
            // VisualStudio key if it was absent.
            bool hadVisualStudioKey = Registry.LocalMachine.OpenSubKey(VisualStudioKey) != null;
            try {
                using (var vs2010Key = Registry.LocalMachine.CreateSubKey(VisualStudioKey + @"\10.0")) {
                    Assert.False(Utils.Get_Installed_VSs().VS_2010_is_installed);

                    vs2010Key.SetValue("InstallDir", @"C:\Program Files\Microsoft Visual Studio 10.0\Common7\IDE\");
                    Assert.True(Utils.Get_Installed_VSs().VS_2010_is_installed);
                }
            } finally {
                Registry.LocalMachine.DeleteSubKeyTree(hadVisualStudioKey ? VisualStudioKey + @"\10.0" : VisualStudioKey);
            }
        }

        [Fact]
        public void Verify_is_CurrentUser_LocalAdmin_ReturnsForRoot() {
            // Throws unless the test's user is in Administrators.
            Utils.Verify_is_CurrentUser_LocalAdmin();
        }
    }
}
