/*
 * Runs an installer wizard. Each child of mainGrid is an ExecutionStepGrid tagged with a step, and
 * setting CurrentExecutionStep shows the matching panel and sets the Back, Forward and Cancel
 * buttons. Forward advances one step and hands the new step to one BackgroundWorker: on entering
 * EULA it runs the Utils checks and collects the installed Visual Studio versions, and on entering
 * Installation it performs the install. The install backs up and edits machine.config, copies
 * provider files to Program Files, puts two assemblies in the GAC and imports a .reg file.
 * Progress and results come back on the UI thread.
 */
namespace Firebird.DDEX.Provider.Installer {
    using Firebird.DDEX.Provider.Installer.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Xml.Linq;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Principal;
    using System.Xml;
    using Microsoft.Win32;
    using System.EnterpriseServices.Internal;

    public partial class MainWindow : Window {
        // Variables

        private BackgroundWorker m_bw;
        private Settings m_settings;
        private string m_destinationFolder;

        /// <summary>
        /// Filled from the worker's result when the EULA step completes, and decides whether the VS
        /// 2010 checkbox is enabled.
        /// </summary>
        private InstalledVisualStudioVersion m_installedVisualStudioVersions;
        /// <summary>
        /// Set from the checkbox during the Verification step and read by DoWork during
        /// Installation.
        /// </summary>
        private SelectedVisualStudioVersions m_selectedVisualStudioVersions;

        /// <summary>
        /// The last percentage that ProgressChanged displayed. GetNewProgressPercentage builds each
        /// new value on top of it.
        /// </summary>
        private int currentProgressPercentageValue;
        /// <summary>
        /// Scale applied to progress increments. It stays 0 until the Verification step sets it
        /// from the number of selected versions.
        /// </summary>
        private double progressCoefficient;

        /// <summary>
        /// The step most recently assigned through the setter. SetupButtons switches on it, and
        /// Forward passes it to the worker, which cannot read the visual panels from its own
        /// thread.
        /// </summary>
        private ExecutionStep m_currentExecutionStep;


        // Properties

        public ExecutionStep CurrentExecutionStep {
            // The step is read back from the UI, and the first visible child wins. Every child of
            // mainGrid must be an ExecutionStepGrid, because the foreach cast throws otherwise. If
            // no child is visible, an exception is raised.
            get {
                ExecutionStepGrid lastHiddenChild = null;

                foreach (ExecutionStepGrid child in mainGrid.Children) {
                    if (child.Visibility == Visibility.Visible) {
                        return child.CurrentExecutionStep;
                    } else {
                        // For info
                        lastHiddenChild = child;
                    }
                }

                throw new ApplicationException(
                    "Unsupported child type in mainGrid: " + lastHiddenChild.GetType());
            }
            // Every panel whose tag equals the new step is made visible and all others are
            // collapsed; the buttons are then set for that step.
            set {
                m_currentExecutionStep = value;

                foreach (ExecutionStepGrid child in mainGrid.Children) {
                    if (m_currentExecutionStep == child.CurrentExecutionStep) {
                        child.Visibility = Visibility.Visible;
                    } else {
                        child.Visibility = Visibility.Collapsed;
                    }
                }

                SetupButtons();
            }
        }

        /// <summary>
        /// The Forward caption changes from Verification onwards, and Confirmation also hides Back
        /// and Cancel. Any step outside the six listed cases throws.
        /// </summary>
        private void SetupButtons() {
            switch (m_currentExecutionStep) {
                case ExecutionStep.Introduction:
                    btnBack.IsEnabled = false;
                    btnForward.IsEnabled = true;
                    btnCancel.IsEnabled = true;
                    break;
                case ExecutionStep.EULA:
                    btnBack.IsEnabled = true;
                    btnForward.IsEnabled = true;
                    btnCancel.IsEnabled = true;
                    break;
                case ExecutionStep.Selection:
                    btnBack.IsEnabled = true;
                    btnForward.IsEnabled = true;
                    btnCancel.IsEnabled = true;
                    break;
                case ExecutionStep.Verification:
                    btnBack.IsEnabled = true;
                    btnForward.IsEnabled = true;
                    btnForward.Content = "Install";
                    btnCancel.IsEnabled = true;
                    break;
                case ExecutionStep.Installation:
                    btnBack.IsEnabled = false;
                    btnForward.IsEnabled = true;
                    btnForward.Content = "Finish";
                    btnCancel.IsEnabled = false;
                    break;
                case ExecutionStep.Confirmation:
                    btnBack.IsEnabled = false;
                    btnBack.Visibility = Visibility.Collapsed;
                    btnForward.IsEnabled = true;
                    btnForward.Content = "Close";
                    btnCancel.IsEnabled = false;
                    btnCancel.Visibility = Visibility.Collapsed;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private readonly string CodeLocation = 
            "https://installer-project.example/dbinstaller";

        private int currentCounter = -1;

        
        // Construction

        public MainWindow() {
            InitializeComponent();

            m_selectedVisualStudioVersions = new SelectedVisualStudioVersions();

            m_settings = Settings.Default;

            txtIntroduction.Text =
                "This installer utility will install the .NET Provider (version " +
                m_settings.FirebirdClient_Version +
                ") for Firebird database management system, including version " +
                m_settings.DDEX_Version +
                " of the .NET & DDEX Provider (\"data designer extensibility provider\") which " +
                "allows the data source objects to be exposed in the Visual Studio Server Explorer " +
                "and to be used on a Visual Studio designer." + System.Environment.NewLine +
                System.Environment.NewLine +
                "Code for this installer can be found at " + this.CodeLocation;

            this.txtConfirmation.Text =
                "Thank you for using this installer." + System.Environment.NewLine +
                System.Environment.NewLine +
                "If there were any problems, please file a bug/issue report at " + System.Environment.NewLine +
                this.CodeLocation + System.Environment.NewLine + "Thank you!";

            string licenseText = "";
            // The licence is read relative to the working directory, so the installer must be
            // started from the folder that holds distrib. A missing file throws from the
            // constructor.
            using (var reader = new StreamReader(@".\distrib\license.txt")) {
                licenseText = reader.ReadToEnd();
            }

            this.txtEULA.Text = licenseText;

            // Set up the BackgroundWorker
            m_bw = new BackgroundWorker();
            // to report progress from the background worker
            m_bw.WorkerReportsProgress = true;
            // to implement support for cancellation
            m_bw.WorkerSupportsCancellation = true;

            m_bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bw_RunWorkerCompleted);
            m_bw.ProgressChanged += new ProgressChangedEventHandler(m_bw_ProgressChanged);
            m_bw.DoWork += new DoWorkEventHandler(m_bw_DoWork);
        }


        // Events

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Fixing the width to the rendered width keeps the Forward button the same size when
            // its caption later becomes Install, Finish or Close.
            btnForward.Width = btnForward.ActualWidth;
        }

        private void btnBack_Click(object sender, RoutedEventArgs e) {
            // Moves back one step by taking the current step's integer value minus one and parsing
            // that number back into the enum. This relies on the steps being declared in wizard
            // order with consecutive values.
            this.CurrentExecutionStep =
                (ExecutionStep)Enum.Parse(typeof(ExecutionStep), ((int)this.CurrentExecutionStep - 1).ToString());
        }

        private void btnForward_Click(object sender, RoutedEventArgs e) {
            // On the last step Forward closes the window. Otherwise the new step is set first, so
            // the worker receives the step being entered rather than the one being left.
            if (this.CurrentExecutionStep != ExecutionStep.Confirmation) {
                this.CurrentExecutionStep =
                    (ExecutionStep)Enum.Parse(typeof(ExecutionStep), ((int)this.CurrentExecutionStep + 1).ToString());

                m_bw.RunWorkerAsync(m_currentExecutionStep);
            } else {
                this.Close();
            }

            // All three buttons stay disabled while the worker runs, so a second click cannot call
            // RunWorkerAsync on a busy worker. RunWorkerCompleted turns them back on through
            // SetupButtons.
            btnBack.IsEnabled = btnForward.IsEnabled = btnCancel.IsEnabled = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Runs on a worker thread with the step just entered. Only EULA and Installation do any
        /// work, and an exception thrown here reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void m_bw_DoWork(object sender, DoWorkEventArgs e) {
            ExecutionStep arg = (ExecutionStep)e.Argument;
            switch (arg) {
                case ExecutionStep.EULA: {
                        // verify if user is admin
                        // When an application is run by a user with Administrator rights, where the 
                        // default "Always prompt for permission" User Access Control (UAC) setting is used, 
                        // "The application information could not be verified..." error rises.
                        Utils.Verify_is_CurrentUser_LocalAdmin();

                        InstalledVisualStudioVersion installedVSs = Utils.Get_Installed_VSs();
                        e.Result = installedVSs;
                    } break;
                case ExecutionStep.Installation: {
                        // VS 2010 is the only version processed. If it was not selected, the
                        // completion message is still reported at 100.
                        if (m_selectedVisualStudioVersions.VS_2010_is_selected)
                            ExecuteInstallationSteps(VisualStudioVersions.VS2010);
                        
                        m_bw.ReportProgress(100, "*** INSTALLATION IS COMPLETE. ***");
                    } break;
                case ExecutionStep.Introduction:
                case ExecutionStep.Selection:
                case ExecutionStep.Verification:
                case ExecutionStep.Confirmation :
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Installs for one Visual Studio version in a fixed order: locate and back up
        /// machine.config, replace the Firebird entries in it, copy the distrib files, put two
        /// assemblies in the GAC, then import the DDEX .reg file and check the registry. Each stage
        /// reports through ReportProgress, and any exception ends the worker.
        /// </summary>
        private void ExecuteInstallationSteps(VisualStudioVersions currentVersionToProcess) {
            currentCounter++;
            string vsVersion = null;
            string frameworkVersionPart = null;
            string dot_net_Version = null;
            int versionInYear = 0;

            // First, let's determine which .NET version to use
            switch (currentVersionToProcess) {
                // VS 2010 maps to registry version 10.0, framework major 4 and distrib folder 4.0.
                // Any other value throws before anything is touched.
                case VisualStudioVersions.VS2010:
                    vsVersion = "10.0";
                    frameworkVersionPart = "4";
                    dot_net_Version = "4.0";
                    versionInYear = 2010;
                    break;
                default:
                    throw new NotSupportedException("This version of Visual Studio is not supported.");
            }

            m_bw.ReportProgress(GetNewProgressPercentage(1), "Started processing Visual Studio " +
                versionInYear + ". Looking for machine.config file...");

            // Second, we find the root where .NET is installed
            var rootPath = Directory.GetParent(
                Environment.GetFolderPath(Environment.SpecialFolder.System));
            // netPath is Microsoft.NET\Framework under the parent of the system folder. The next
            // statement searches that tree recursively for machine.config and keeps the one path
            // containing \Framework\v4. followed by more text. Single throws if no path or several
            // paths match.
            var netPath = Path.Combine(rootPath.FullName, "Microsoft.NET\\Framework");

            // Third, we find machine.config file:
            var machineConfigFilePath = Directory
                .GetFiles(netPath, "machine.config", SearchOption.AllDirectories)
                .Where(file => file.Contains("\\Framework\\v" + frameworkVersionPart + "."))
                .Single();

            m_bw.ReportProgress(GetNewProgressPercentage(10), "... found the required machine.config file.");

            var machineConfig = XDocument.Load(machineConfigFilePath);

            // CREATE BACKUP
            // Do before writing into any files
            var backupFileName = machineConfigFilePath + "." + DateTime.Now.ToString("MMM-d-yyyy__HH-mm-ss") + ".BAK";
            // The backup is made before any write and is named after the original file plus a
            // timestamp and .BAK. File.Copy without overwrite throws if that name already exists,
            // for example when two runs fall in the same second.
            File.Copy(machineConfigFilePath, backupFileName);
            m_bw.ReportProgress(GetNewProgressPercentage(11), "Created the machine.config file's backup as " + backupFileName);

            // The new configSections entry ties firebirdsql.data.firebirdclient to the
            // DbProviderConfigurationHandler from the System.Data assembly of the chosen
            // framework, here Version=4.0.0.0.
            var newSection = new XElement("section",
                new XAttribute("name", "firebirdsql.data.firebirdclient"),
                new XAttribute("type", "System.Data.Common.DbProviderConfigurationHandler, System.Data, " +
                    "Version=" + frameworkVersionPart + ".0.0.0, Culture=neutral, " +
                    "PublicKeyToken=b77a5c561934e089")
            );

            // If such element already exists,
            // remove it.
            // We will add the new element from scratch!
            var oldSection = machineConfig.Root
                    .Element("configSections").Elements()
                    .Where(element => element.Attribute("name").Value.ToLower().Contains("firebirdsql"))
                    .FirstOrDefault();
            // Only the first child whose lower-cased name contains firebirdsql is removed. The new
            // name also matches, so a rerun replaces the entry instead of adding a second one.
            // Every child of configSections needs a name attribute, or the query throws.
            if (oldSection != null) {
                oldSection.Remove();
            }

            machineConfig.Root.Element("configSections").AddFirst(newSection);
            m_bw.ReportProgress(GetNewProgressPercentage(12), "Added the 1st element to machine.config file.");

            // Somewhat unfortunately, we also have to write non-essential pieces of data here:
            var newProvider = new XElement("add", new XAttribute[] {
                new XAttribute("name", "FirebirdClient Data Provider"),
                new XAttribute("invariant", "FirebirdSql.Data.FirebirdClient"),
                new XAttribute("description", ".Net Framework Data Provider for Firebird"),
                new XAttribute("type", "FirebirdSql.Data.FirebirdClient.FirebirdClientFactory, " +
                    "FirebirdSql.Data.FirebirdClient, Version=" + m_settings.FirebirdClient_Version +
                    ", Culture=" + m_settings.FirebirdClient_Culture + 
                    ", PublicKeyToken=" + m_settings.FirebirdClient_PublicKeyToken)
            });

            // The same replace-on-rerun rule applies here: the first DbProviderFactories entry
            // whose name contains firebirdclient is removed, and the new name matches too. If
            // system.data or DbProviderFactories is missing, Element returns null and the chain
            // throws.
            var oldProvider = machineConfig.Root
                        .Element("system.data").Element("DbProviderFactories")
                        .Elements()
                        .Where(element => element.Attribute("name").Value.ToLower().Contains("firebirdclient"))
                        .FirstOrDefault();
            if (oldProvider != null) {
                oldProvider.Remove();
            }

            machineConfig.Root.Element("system.data").Element("DbProviderFactories").AddFirst(newProvider);
            m_bw.ReportProgress(GetNewProgressPercentage(15), "Added the 2nd element to machine.config file.");

            // Save rewrites machine.config in place. A failure after this point leaves the edited
            // file and its .BAK copy side by side.
            machineConfig.Save(machineConfigFilePath);
            m_bw.ReportProgress(GetNewProgressPercentage(18), "Successfully saved the machine.config file.");

            // Copy appropriate distribution files to where they belong
            var destinationParentFolderName = "Firebird .NET Provider";
            var destinationFolderMiddle = ".NET " + dot_net_Version;
            // For VS 2010 the destination is Program Files\Firebird .NET Provider\.NET 4.0. It is
            // kept in the field because the GAC and registry steps read it.
            this.m_destinationFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                    destinationParentFolderName + "\\" + destinationFolderMiddle);
            // Is absolutely required regardless if .NET folder is present or not.
            if (!Directory.Exists(m_destinationFolder)) {
                // The parent folder is created before the versioned one. The progress message at
                // 20 is reported only when the folder did not already exist.
                var destinationParentFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), destinationParentFolderName);

                // Create destinationParentFolder first
                if (!Directory.Exists(destinationParentFolder)) {
                    Directory.CreateDirectory(destinationParentFolder);
                }

                // Now create m_destinationFolder (with its middle)
                if (!Directory.Exists(m_destinationFolder)) {
                    Directory.CreateDirectory(m_destinationFolder);
                }

                m_bw.ReportProgress(GetNewProgressPercentage(20), "Created the destination folder: " + m_destinationFolder);
            }

            // Only files directly inside .\distrib\4.0 under the working directory are taken, not
            // its subfolders. Existing copies at the destination are overwritten.
            List<string> distribFilesToCopy = new List<string>(
                Directory.GetFiles(@".\distrib\" + dot_net_Version));

            foreach (var sourceFileName in distribFilesToCopy) {
                File.Copy(sourceFileName,
                    Path.Combine(m_destinationFolder, new FileInfo(sourceFileName).Name), true);
            }

            m_bw.ReportProgress(GetNewProgressPercentage(24), 
                "Copied " + distribFilesToCopy.Count + " files to the destination folder.");

            // Install 2 assemblies into GAC
            {
                // Both assemblies are installed from the destination folder, so they must be among
                // the files just copied.
                var publish = new Publish();
                publish.GacInstall(Path.Combine(m_destinationFolder, 
                    "FirebirdSql.Data.FirebirdClient.dll"));
                publish.GacInstall(Path.Combine(m_destinationFolder, 
                    "FirebirdSql.VisualStudio.DataTools.dll"));
            }
            m_bw.ReportProgress(GetNewProgressPercentage(28), "Installed 2 DLLs into GAC.");

            // Add the DDEX info (.reg file) into Registry.
            {
                // First choose which version of .reg file to use (32 or 64 bit)
                var fullPathNameForRegFile = "";
                // The .reg file is chosen by the bitness of the operating system, not of this
                // process.
                if (!Environment.Is64BitOperatingSystem) {
                    fullPathNameForRegFile = Path.Combine(Directory.GetCurrentDirectory(),
                        @"distrib\FirebirdDDEXProvider32.reg");
                } else {
                    fullPathNameForRegFile = Path.Combine(Directory.GetCurrentDirectory(),
                        @"distrib\FirebirdDDEXProvider64.reg");
                }

                // And replace a couple of strings
                var text = "";
                using (var strmReader = File.OpenText(fullPathNameForRegFile)) {
                    // #LOCATION# becomes the full path of the DataTools assembly with every
                    // backslash doubled, as .reg string values require; for example, C:\Program
                    // Files becomes C:\\Program Files. #VSVERSION# becomes 10.0 here.
                    text = strmReader.ReadToEnd().
                        Replace("#LOCATION#", Path.Combine(m_destinationFolder,
                            "FirebirdSql.VisualStudio.DataTools.dll").Replace(@"\", @"\\")).
                        Replace("#VSVERSION#", vsVersion);
                }
                
                // Save back as text and save-close
                using (var outFileStream = new FileStream(fullPathNameForRegFile, FileMode.Truncate))
                using (var writer = new StreamWriter(outFileStream)) {
                    // The filled-in text overwrites the template itself. After the first run the
                    // placeholders are gone, and later runs import the values written then.
                    writer.WriteLine(text);
                    writer.Flush();
                }

                // Wait to let the file get unlocked...
                System.Threading.Thread.Sleep(1000);

                // Actually execute the .reg file here
                var cmdHelper = new CmdHelper();
                // regedit /s imports the file silently. Success is then judged by reading the key
                // back.
                CmdResult cmdResult = cmdHelper.Run(@"regedit", @"/s """
                    + fullPathNameForRegFile + @"""");

                // Verify the returned value:
                // verify registry (does it actually exist???)
                bool isInstalledCorrectly = false;
                // The check passes only if the DataProviders key for this version exists, holds at
                // least one value, and its CodeBase equals the destination path of the DataTools
                // assembly, with single backslashes as stored in the registry.
                RegistryKey vsRegKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\" 
                    + vsVersion + @"\DataProviders\{92421248-F044-483A-8237-74C7FBC62971}");
                var valueNames = vsRegKey != null ? vsRegKey.GetValueNames() : null;
                if (valueNames != null && valueNames.Count() > 0) {
                    var valueCodeBase = Convert.ToString(vsRegKey.GetValue("CodeBase"));
                    if (!string.IsNullOrEmpty(valueCodeBase) &&
                        valueCodeBase == Path.Combine(m_destinationFolder,
                            "FirebirdSql.VisualStudio.DataTools.dll")) {
                        isInstalledCorrectly = true;
                    }
                }

                // Both outcomes use the same increment of 33 and the install carries on. A failure
                // only changes the message, which asks for the .reg file to be run by hand.
                if (isInstalledCorrectly) {
                    m_bw.ReportProgress(GetNewProgressPercentage(33), "Added Firebird Provider to the Registry.");
                } else {
                    m_bw.ReportProgress(GetNewProgressPercentage(33), 
                        "Failed to add Firebird Provider to the Registry." +
                        " Please run the " + fullPathNameForRegFile + " manually.");
                }
            }
        }

        /// <summary>
        /// Adds the increment, scaled by progressCoefficient, to the last value ProgressChanged
        /// stored, then truncates to int. With coefficient 3 and a stored 0, an increment of 1
        /// gives 3; with coefficient 1.5 it gives 1.5, which truncates to 1. The stored value only
        /// changes once the UI thread handles a report, so a call made before that builds on the
        /// older value.
        /// </summary>
        private int GetNewProgressPercentage(int nonAdjustedIncrement) {
            return (int)(currentProgressPercentageValue + (progressCoefficient * nonAdjustedIncrement));
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. It moves the bar, stores the
        /// percentage, and appends the message as a new entry marked Normal, whatever its text.
        /// </summary>
        private void m_bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // When ProgressChanged event fires, Note UI thread is used, so there is no need for
            // Invoke
            progressBar.Value = e.ProgressPercentage;
            // Remember this for later calculations
            currentProgressPercentageValue = e.ProgressPercentage;

            var progressControl = new ProgressReportSingleItemBox();
            progressControl.Text = e.UserState.ToString();
            progressControl.MessageType = ResultType.Normal;
            lb_Progress.Items.Add(progressControl);

            // To ensure that ScrollViewer is initialized
            try {
                // GetChild throws while the list has no visual children yet, and FindScroll may
                // return null. Both cases are swallowed, and scrolling is simply skipped.
                FindScroll().ScrollToEnd();
            } catch { }

            this.UpdateLayout();
        }

        /// <summary>
        /// Expects the ListBox template's first visual child to be a Border with a ScrollViewer
        /// inside it. Any other shape returns null.
        /// </summary>
        private ScrollViewer FindScroll() {
            var border = VisualTreeHelper.GetChild(lb_Progress, 0) as Border;
            if (border != null) {
                var scroll = border.Child as ScrollViewer;
                if (scroll != null) {
                    return scroll;
                } else {
                    return null;
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. The step is read back from the visible panel, and
        /// each branch ends by re-enabling the buttons through SetupButtons unless it returns
        /// early.
        /// </summary>
        private void m_bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // The background work failed (e.g. the user is not an admin): show why, and don't read e.Result
            if (e.Error != null) {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Turns back on, for the step already shown, the buttons that Forward disabled.
                SetupButtons();
                return;
            }

            switch (this.CurrentExecutionStep) {
                case ExecutionStep.EULA: {
                        // The cast relies on the EULA branch of DoWork having put an
                        // InstalledVisualStudioVersion into e.Result.
                        m_installedVisualStudioVersions = (InstalledVisualStudioVersion)e.Result;

                        chbVS2010.IsEnabled = m_installedVisualStudioVersions.VS_2010_is_installed;
                    } break;
                case ExecutionStep.Verification: {
                        // With nothing checked, Forward stays disabled, and the return skips
                        // SetupButtons, so the user has to go back and select a version.
                        if (!this.chbVS2010.IsChecked.Value) {
                            btnForward.Content = "Continue  >";
                            btnForward.IsEnabled = false;
                            btnBack.IsEnabled = true;
                            txtVerification.Text = "PLease select at least one version of Visual Studio.";
                            return;
                        } else {
                            btnForward.IsEnabled = true;
                            btnBack.IsEnabled = false;
                            txtVerification.Text =
                                "Firebird .NET & DDEX Providers will be installed and configured for the following " +
                                "version(s) of Microsoft Visual Studio:" + Environment.NewLine;

                            m_selectedVisualStudioVersions.VS_2010_is_selected = this.chbVS2010.IsChecked.Value;

                            // pre-calculate progress ratio
                            var countSelectedVSs = 0;
                            if (m_selectedVisualStudioVersions.VS_2010_is_selected) {
                                countSelectedVSs++;

                                txtVerification.Text += Environment.NewLine + "  -- Visual Studio 2010";
                            }

                            // Only VS 2010 is counted, so countSelectedVSs is 1 and the
                            // coefficient is 3. A count of 2 would give 1.5 and a count of 3 would
                            // give 1; any other count throws.
                            switch (countSelectedVSs) {
                                case 1: this.progressCoefficient = 3; break;
                                case 2: this.progressCoefficient = 1.5; break;
                                case 3: this.progressCoefficient = 1; break;
                                default:
                                    throw new ApplicationException("Invalid value of countSelectedVSs");
                            }
                        }
                    } break;
                // Do nothing for these states
                case ExecutionStep.Introduction:
                case ExecutionStep.Selection:
                case ExecutionStep.Installation:
                case ExecutionStep.Confirmation : { }
                    break;
                default:
                    throw new NotImplementedException();
            }

            SetupButtons();
        }

        // Other Events

        private void btnMinimize_Click(object sender, RoutedEventArgs e) {
            this.WindowState = WindowState.Minimized;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.DragMove();
        }
    }
}
