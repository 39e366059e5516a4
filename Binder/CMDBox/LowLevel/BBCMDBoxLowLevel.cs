using System;
using System.Diagnostics;
using System.IO;

namespace Binder.CMDBox.LowLevel
{
    /// <summary>
    /// Runs a command line program, hands on each output line
    /// and judges the result by the given exit texts. true on error.
    /// </summary>
    public class BBCMDBoxLowLevel
    {
        public delegate void CMDBoxStdOutput(string strText);
        public event CMDBoxStdOutput EventCMDBoxStdOutput;

        private void ThrowEventCMDBoxStdOutput(string str)
        {
            if (EventCMDBoxStdOutput != null)
                EventCMDBoxStdOutput(str);
        }

        /// <summary>
        /// strCMDExitError: a line containing one of these texts is an error,
        /// strCMDExitOK: a line containing one of these texts is success (without: exit code 0),
        /// blMultiStart: false = not started while the program runs already
        /// </summary>
        public bool CMDExecute(BBCMDBox.stCMDBox st, string[] strCMDExitError, string[] strCMDExitOK, bool blMultiStart)
        {
            if (String.IsNullOrEmpty(st.strFilePath))
                return (true);

            if (blMultiStart == false
                && Process.GetProcessesByName(Path.GetFileNameWithoutExtension(st.strFilePath)).Length > 0)
            {
                ThrowEventCMDBoxStdOutput("CMD: " + st.strFilePath + " is running already");
                return (true);
            }

            bool blErrorText = false, blOKText = false;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(st.strFilePath,
                    st.strCommandLineArguments == null ? "" : String.Join(" ", st.strCommandLineArguments));
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;

                using (Process p = new Process())
                {
                    p.StartInfo = psi;
                    DataReceivedEventHandler handler = (sender, e) =>
                    {
                        if (e.Data == null)
                            return;
                        if (ContainsOne(e.Data, strCMDExitError)) blErrorText = true;
                        if (ContainsOne(e.Data, strCMDExitOK)) blOKText = true;
                        ThrowEventCMDBoxStdOutput(e.Data);
                    };
                    p.OutputDataReceived += handler;
                    p.ErrorDataReceived += handler;
                    p.Start();
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    p.WaitForExit();

                    if (blErrorText)
                        return (true);
                    if (strCMDExitOK != null && strCMDExitOK.Length > 0)
                        return (blOKText == false);
                    return (p.ExitCode != 0);
                }
            }
            catch (Exception e)
            {
                ThrowEventCMDBoxStdOutput("CMD: " + e.Message);
                return (true);
            }
        }

        private static bool ContainsOne(string strLine, string[] strTexts)
        {
            if (strTexts == null)
                return (false);
            foreach (string str in strTexts)
                if (String.IsNullOrEmpty(str) == false && strLine.IndexOf(str, StringComparison.OrdinalIgnoreCase) >= 0)
                    return (true);
            return (false);
        }
    }
}
