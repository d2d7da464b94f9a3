namespace Firebird.DDEX.Provider.Installer {
    using System;
    using System.Security.Principal;
    using Microsoft.Win32;

    public static class Utils {
        // Throws when the current user is not in the local Administrators role.
        public static void Verify_is_CurrentUser_LocalAdmin() {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            // Under UAC this is false until the process runs elevated, even for an administrator
            // account.
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator)) {
                throw new ApplicationException(
                    "You must be a local administrator. Please run this installer as administrator.");
            }
        }

        // Visual Studio 2010 is installed when its 10.0 key holds an InstallDir value.
        public static InstalledVisualStudioVersion Get_Installed_VSs() {
            var result = new InstalledVisualStudioVersion();

            // OpenSubKey gives null for a missing key, which leaves the flag at its false default.
            using (var vs2010Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0")) {
                if (vs2010Key != null) {
                    // Convert.ToString turns a missing value into an empty string, so it reads as
                    // not installed, like an empty path.
                    result.VS_2010_is_installed =
                        !string.IsNullOrEmpty(Convert.ToString(vs2010Key.GetValue("InstallDir")));
                }
            }

            return result;
        }
    }
}
