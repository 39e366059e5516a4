/*
 * Runs the external xcopy command to copy a source directory tree into a destination, and reports
 * progress text through the EventInfoText event. XCopyAll checks and trims both paths, confirms
 * that the source exists, builds the argument string and starts the process. When asked to wait,
 * it stores the exit code and error flag that GetExitCode and GetError expose. If starting the
 * process throws, the exception is reported and logged, and null is returned.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Binder.CMDBox.XCopy
{
    public class BBCMDBoxXCopy
    {
        public delegate void InfoTextDelegate(string strText);
        public event InfoTextDelegate EventInfoText;
        public void ThrowEventInfoText(string str)
        {
            if (null != EventInfoText)
                EventInfoText(str);
        }
        /// <summary>
        /// Member names become message text with underscores replaced by spaces, so renaming a
        /// member changes what is reported.
        /// </summary>
        public enum enExitCode
        {
            File_copy_OK = 0,
            No_files_were_found_to_copy = 1,
            The_user_pressed_Ctrl_C_to_terminate_xcopy = 2,
            Undocumented_error = 3,
            Various_errors_including_insufficient_memory_or_disk_space_an_invalid_drive_name_or_invalid_syntax = 4,
            Disk_write_error_occurred = 5
        }
        /// <summary>
        /// These are only set when XCopyAll waits; otherwise they keep values from an earlier call.
        /// </summary>
        bool blErrorGlobal = false;
        public bool GetError { get { return (blErrorGlobal); } }
        int iExitCode = 0;
        public int GetExitCode { get { return (iExitCode); } }


        public Process XCopyAll(string strSourcePath, string strDestPath, bool blWaitForExit)
        {
            Process pRetValue = null;

            if (string.IsNullOrEmpty(strSourcePath) || string.IsNullOrEmpty(strDestPath))
                return (null);

            strSourcePath = strSourcePath.Trim();
            strDestPath = strDestPath.Trim();
            if (string.IsNullOrEmpty(strSourcePath) || string.IsNullOrEmpty(strDestPath))
                return (null);

            // Quotes are stripped only for the existence check, and the quoted path is still
            // handed to xcopy.
            if (Directory.Exists(strSourcePath.Replace("\"", string.Empty)) == false)
            {
                ThrowEventInfoText("Source path not found : " + strSourcePath);
                return (null);
            }


            // Example: C:\src and D:\dst give "C:\src\*.* D:\dst /E /F /H /R /Y".
            string strCommandStub = strSourcePath + "\\*.* " + strDestPath + " /E /F /H /R /Y";
            try
            {
                ThrowEventInfoText("CMD: xcopy " + strCommandStub);
                pRetValue = Process.Start("xcopy", strCommandStub);
            }
            catch (Exception e)
            {
                ThrowEventInfoText("Exception occurred\r\nCaught: " + e.Message +
                    "\r\nInner Exception is " + e.InnerException + "\r\nStack Trace:\r\n" + e.StackTrace);
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (null);
            }




            if (blWaitForExit)
            {
                pRetValue.WaitForExit();

                iExitCode = pRetValue.ExitCode;
                blErrorGlobal = (iExitCode == 0) ? false : true;



                string strNameByExitCodeValue = null;
                Binder.Enums.BEnums.NameByValue(typeof(enExitCode), iExitCode, out strNameByExitCodeValue);

                // When no enum name is found for the exit code, a generic completion message is
                // sent instead.
                if (null == strNameByExitCodeValue)
                    ThrowEventInfoText("CMD: xcopy done");
                else
                    ThrowEventInfoText("CMD: xcopy: " + strNameByExitCodeValue.Replace("_", " "));
            }
            return (pRetValue);
        }

    }
}
