/*
 * Runs the shell's rmdir command on an existing directory in a new cmd process, and reports each
 * step through the EventInfoText event. The last exit code is kept in a field that a getter
 * exposes. The path is passed through BBCMDBox.TrimDirectoryOrFilePathForCMD and has its quotes
 * removed. It must then name an existing directory with no percent sign, or no process is started.
 */
using System.Diagnostics;
using System.IO;

namespace Binder.CMDBox.DirectoryRemove
{
    public class BBCMDBoxDirectoryRemove
    {
        bool blErrorGlobal = false;
        /// <summary>
        /// Holds the exit code of the most recent run that was waited on; a run in the background
        /// leaves the previous value in place.
        /// </summary>
        int iExitCode = 0;

        public delegate void InfoTextDelegate(string strText);
        public event InfoTextDelegate EventInfoText;
        public void ThrowEventInfoText(string str)
        {
            // Raised only when a handler is attached, so callers need not subscribe.
            if (EventInfoText != null) EventInfoText(str);
        }

        public bool GetError { get { return blErrorGlobal; } }
        public int GetExitCode { get { return iExitCode; } }

        public Process DirectoryRemove(string strPath, bool blHideWindow, bool blWaitForExit)
        {
            Process proc = new Process();
            if (string.IsNullOrEmpty(strPath)) return null;

            strPath = BBCMDBox.TrimDirectoryOrFilePathForCMD(strPath);

            if (string.IsNullOrEmpty(strPath)) return null;
            string strPathPlain = strPath.Replace("\"", string.Empty);
            if (!Directory.Exists(strPathPlain)) return null;
            // Refuses paths with a percent sign, since cmd would expand %name% sequences inside
            // the argument.
            if (strPathPlain.Contains("%")) return null;

            // Quotes were stripped above, so the path is wrapped in one pair here; /S removes the
            // whole tree and /Q skips the confirmation prompt.
            string Arguments = "/S /Q \"" + strPathPlain + "\"";
            try
            {
                ThrowEventInfoText("CMD: rmdir " + Arguments);
                if (blHideWindow) proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo.FileName = "cmd";
                proc.StartInfo.Arguments = "/C rmdir" + Arguments;
                proc.Start();
            }
            catch (System.Exception ex)
            {
                // A failed start is reported, logged through BLogFile and answered with null, the
                // same result as rejected input.
                ThrowEventInfoText("Exception occurred\r\nCaught: " + ex.Message + "\r\nInner Exception is " + ex.InnerException + "\r\nStack Trace:\r\n" + ex.StackTrace);
                Binder.LogFile.BLogFile log = new LogFile.BLogFile();
                log.LogEvents(ex);
                return null;
            }

            // Without waiting, the process is returned still running and iExitCode is not updated.
            if (blWaitForExit)
            {
                proc.WaitForExit();
                iExitCode = proc.ExitCode;
                ThrowEventInfoText("CMD: rmdir done. Exit Code = " + iExitCode);
            }
			else ThrowEventInfoText("CMD: rmdir running in background");

            return proc;
        }
    }
}
