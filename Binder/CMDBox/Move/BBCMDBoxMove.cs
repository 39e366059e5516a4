/*
 * Moves a file or directory by running "cmd /C move" with the /Y switch. Both paths are trimmed by
 * BBCMDBox.TrimDirectoryOrFilePathForCMD, and the source must exist as a file or directory.
 * Progress and failures are reported through EventInfoText. GetError and GetExitCode keep the
 * outcome on the instance between calls.
 */
using System;
using System.Diagnostics;

using System.IO;

namespace Binder.CMDBox.Move
{
    public class BBCMDBoxMove
    {
        public delegate void InfoTextDelegate(string strText);
        public event InfoTextDelegate EventInfoText;
        public void ThrowEventInfoText(string str)
        {
            if (null != EventInfoText)
                EventInfoText(str);
        }
        /// <summary>
        /// Set true on each failure. It is only cleared when a waited move exits with code 0.
        /// </summary>
        bool blErrorGlobal = false;
        public bool GetError { get { return (blErrorGlobal); } }
        int iExitCode = 0;
        public int GetExitCode { get { return (iExitCode); } }

        public Process Move(string strSourcePath, string strDestPath, bool blWaitForExit)
        {
            Process pRetValue = null;

            if (string.IsNullOrEmpty(strSourcePath) || string.IsNullOrEmpty(strDestPath))
                return (null);

            strSourcePath = BBCMDBox.TrimDirectoryOrFilePathForCMD(strSourcePath);
            strDestPath = BBCMDBox.TrimDirectoryOrFilePathForCMD(strDestPath);
            if (string.IsNullOrEmpty(strSourcePath) || string.IsNullOrEmpty(strDestPath))
                return (null);

            // Quotes are stripped so that File.Exists and Directory.Exists see the bare path.
            if (Directory.Exists(strSourcePath.Replace("\"", string.Empty)) == false && File.Exists(strSourcePath.Replace("\"", string.Empty)) == false)
            {
                ThrowEventInfoText("Source path not found error : " + strSourcePath);
                blErrorGlobal = true;
                return (null);
            }


            string strCommandStub = "/Y " + QuotePathForCmd(strSourcePath) + " " + QuotePathForCmd(strDestPath);

            try
            {
                ThrowEventInfoText("CMD: move " + strCommandStub);
                // Because the stub starts with "/Y", the command becomes move/Y "src" "dst".
                pRetValue = Process.Start("cmd", "/C move" + strCommandStub);
            }
            catch (Exception e)
            {
                ThrowEventInfoText("Exception occurred\r\nCaught: " + e.Message +
                    "\r\nInner Exception is " + e.InnerException + "\r\nStack Trace:\r\n" + e.StackTrace);
                new Binder.LogFile.BLogFile().LogEvents(e);
                blErrorGlobal = true;
                return (null);
            }

            // Without waiting, the exit code and error flag keep their earlier values, and the
            // caller owns the returned process.
            if (blWaitForExit)
            {
                pRetValue.WaitForExit();
                iExitCode = pRetValue.ExitCode;
                blErrorGlobal = (iExitCode == 0) ? false : true;
                ThrowEventInfoText("CMD: move done. Exit Code = " + iExitCode.ToString());
            }
            else
                ThrowEventInfoText("CMD: move running in background");
            return (pRetValue);
        }

        private static string QuotePathForCmd(string strPath)
        {
            // Inner quotes are removed before wrapping, so C:\a b and "C:\a b" both become "C:\a
            // b".
            return ("\"" + strPath.Replace("\"", string.Empty) + "\"");
        }




    }
}
