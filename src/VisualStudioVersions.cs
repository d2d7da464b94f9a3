/*
 * Lists supported Visual Studio versions, with flags for which are installed and which are
 * selected.
 */
namespace Firebird.DDEX.Provider.Installer {
    public enum VisualStudioVersions {
        VS2010,
    }

    public class InstalledVisualStudioVersion {
        public bool VS_2010_is_installed { get; set; }
    }

    public class SelectedVisualStudioVersions {
        public bool VS_2010_is_selected { get; set; }
    }
}
