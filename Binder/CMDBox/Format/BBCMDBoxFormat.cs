/*
 * Runs the Windows "format" command as a child process that formats a drive as FAT32 under a fixed
 * volume label. The drive letter is checked first, and the command line and the outcome are
 * reported through EventInfoText. When the caller asks to wait, the exit code and an error flag
 * are stored in instance fields that GetExitCode and GetError read. Without waiting, those fields
 * keep the values from an earlier call.
 */
using System;
using System.Diagnostics;
using Binder.Converter;
using Binder.LogFile;
using Binder.Enums;
using System.Windows.Forms;

namespace Binder.CMDBox.Format
{
    public class BBCMDBoxFormat
    {
        public delegate void InfoTextDelegate(string strText);
        /// <summary>
        /// Raised only when at least one handler is attached; each progress or error text goes
        /// through ThrowEventInfoText.
        /// </summary>
        public event InfoTextDelegate EventInfoText;
        public void ThrowEventInfoText(string str)
        {
            if (EventInfoText != null)
                EventInfoText(str);
        }
        /// <summary>
        /// Set only after a waited run: true when the exit code is not 0.
        /// </summary>
        bool blErrorGlobal = false;
        public bool GetError
        {
            get
            {
                return blErrorGlobal;
            }
        }
        int iExitCode = 0;
        public int GetExitCode
        {
            get
            {
                return iExitCode;
            }
        }
        /// <summary>
        /// Formats a Drive
        /// </summary>
        /// <param name="strDriveLetter">Drive Letter like</param>
        /// <param name="blWaitForExit">True if the function should wait till process is exited</param>
        /// <param name="blQuickFormat">True Quickformat</param>
        /// <returns>returns Process</returns>
        public Process FormatDriveFAT32(
            string strDriveLetter,//"Z:" or Z:"
            bool blWaitForExit,
            bool blQuickFormat)
        {
            Process cmd = null;
            // A drive spec is valid only when it is at least two characters after trimming and its
            // first two are a letter and a colon, e.g. " z:\data" becomes "z:", while "1:" returns
            // null.
            if (string.IsNullOrEmpty(strDriveLetter))
                return null;
            strDriveLetter = strDriveLetter.Trim();
            if (strDriveLetter.Length < 2)
                return null;
            else
                strDriveLetter = strDriveLetter.Substring(0, 2);

            if (char.IsLetter(strDriveLetter[0]) == false || strDriveLetter[1] != ':')
                return null;

            // For example, "Z:" with quick format gives "Z: /FS:FAT32 /V:SDCardT412 /Q".
            string strParameter = strDriveLetter + " /FS:FAT32 /V:SDCardT412";

            if (blQuickFormat)
                strParameter += " /Q";

            try
            {
                ThrowEventInfoText("CMD: " + "format " + strParameter);
                // UseShellExecute must be false, or standard input cannot be redirected.
                cmd = Process.Start(new ProcessStartInfo("format", strParameter) { UseShellExecute = false, RedirectStandardInput = true });
                              
                // Sends the Enter keystroke that format waits for before it starts.
                cmd.StandardInput.WriteLine();//Enter to the format process itself, not to the window that has the focus
            }
            catch (Exception ex)
            {
                // On any start failure the method returns null, so callers must check for null
                // before using the process.
                ThrowEventInfoText("Exception occurred" +
                    "\r\nCaught: " + ex.Message +
                    "\r\nInner Exception is " + ex.InnerException +
                    "\r\nStack Trace:" +
                    "\r\n" + ex.StackTrace);
                new BLogFile().LogEvents(ex);
                return null;
            }

            if (blWaitForExit)
            {
                cmd.WaitForExit();
                iExitCode = cmd.ExitCode;
                blErrorGlobal = iExitCode != 0;
                string strEnumName;
                // If the lookup yields a name, underscores become spaces, e.g. exit code 4 is
                // reported as "A fatal error occurred"; otherwise a generic "format done" is
                // raised.
                BEnums.NameByValue(typeof(enExitCode), iExitCode, out strEnumName);
                if (strEnumName == null)
                    ThrowEventInfoText("CMD: " + "format done");
                else
                    ThrowEventInfoText("CMD: " + "format: " + strEnumName.Replace("_", " "));
            }
            return cmd;
        }
        /// <summary>
        /// File systems of the format-parameter /FS:
        /// </summary>
        public enum enFileSystem
        {
            FAT = 0,
            FAT32 = 1,
            exFAT = 2,
            NTFS = 3,
            UDF = 4
        }
        /// <summary>
        /// You can test this with a cmd-batch file 
        /// call "Format z: /q /fs:NTFS"
        /// echo %ERRORLEVEL%
        /// </summary>
        public enum enExitCode
        {
            /// <summary>
            /// Values are the exit codes of the format command that FormatDriveFAT32 turns into
            /// message text.
            /// </summary>
            The_format_operation_was_successful = 0,
            Incorrect_parameters_were_supplied = 1,
            Undocumented_error_code_2 = 2,
            Undocumented_error_code_3 = 3,
            A_fatal_error_occurred = 4,
            The_user_pressed_N_in_response_to_the_prompt_Proceed_with_Format__Y_or_N_to_stop_the_process = 5

        }
    }
}
