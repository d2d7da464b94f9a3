/*
 * Runs an external program with no window, captures its standard output and standard error, and
 * wraps the captured text in a CmdResult whose type shows which of the two streams was returned.
 */
namespace Firebird.DDEX.Provider.Installer {
    using System.Diagnostics;

    public class CmdHelper {
        // The main command.
        public CmdResult Run(string _filename, string _arguments) {
            var start = new ProcessStartInfo();

            start.FileName = _filename;
            start.Arguments = _arguments;
            start.RedirectStandardError = true;
            start.RedirectStandardOutput = true;
            // Redirecting the streams requires UseShellExecute to be false.
            start.UseShellExecute = false;
            start.WorkingDirectory = System.Environment.CurrentDirectory;
            start.CreateNoWindow = true;

            var process = new Process();
            process.StartInfo = start;
            process.Start();

            // Read the error stream alongside the output, so that neither pipe fills up and blocks the child.
            var errorLogReader = process.StandardError.ReadToEndAsync();
            string outputLog = process.StandardOutput.ReadToEnd();
            string errorLog = errorLogReader.Result;

            process.WaitForExit();

            if (!string.IsNullOrEmpty(errorLog)) {
                return new CmdResult() {
                    CmdResultType = ResultType.Error,
                    Result = errorLog,
                };
            } else {
                return new CmdResult() {
                    CmdResultType = ResultType.Normal,
                    Result = outputLog,
                };
            }
        }
    }

    public class CmdResult {
        public ResultType CmdResultType { get; set; }
        public string Result { get; set; }
    }
}
