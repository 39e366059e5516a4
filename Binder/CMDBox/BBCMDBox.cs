/*
 * Wraps several command-line operations behind one object. Each public operation creates a fresh
 * helper from the CMDBox sub-namespaces, forwards that helper's event to this object's own event,
 * runs it, and then unhooks the handler before returning. Move, XCopyAll, FormatDriveFAT32 and
 * DirectoryRemove also copy the helper's error flag and exit code into blErrorGlobal and
 * iExitCode, so GetError and GetExitCode describe the last of those four calls. CMDExecute leaves
 * both untouched and only returns the low-level result. TrimDirectoryOrFilePathForCMD is a static
 * helper for building quoted command arguments.
 */
using System;
using Binder.CMDBox.DirectoryRemove;
using Binder.CMDBox.LowLevel;
using Binder.CMDBox.Format;
using Binder.CMDBox.Move;
using Binder.CMDBox.XCopy;
using Binder.LogFile;
namespace Binder.CMDBox
{
    public class BBCMDBox
    {
        #region public definitions
        #region CMDBoxExecute
        /// <summary>
        /// Describes one command to run: the file to execute and its argument list, handed
        /// unchanged to BBCMDBoxLowLevel.CMDExecute.
        /// </summary>
        public struct stCMDBox 
        {
            public string strFilePath;                      // CMD file path
            public string[] strCommandLineArguments;        // args
        };
        #endregion
        #endregion


        #region events
        public delegate void CMDBoxStdOutput(string strText);
        /// <summary>
        /// Raised with text from a command started by CMDExecute; only that method relays into this
        /// event.
        /// </summary>
        public event CMDBoxStdOutput EventCMDBoxStdOutput;


        public delegate void InfoTextDelegate(string strText);
        /// <summary>
        /// Raised with status text from the Move, XCopy, Format and DirectoryRemove helpers while
        /// they run.
        /// </summary>
        public event InfoTextDelegate EventInfoText;
        public void ThrowEventInfoText(string str)
        {
            if (EventInfoText != null)
                EventInfoText(str);
        }
        #endregion

        #region properties
        /// <summary>
        /// True when the last Move, XCopyAll, FormatDriveFAT32 or DirectoryRemove call reported an
        /// error; false until one of them has run.
        /// </summary>
        public bool GetError
        {
            get
            {
                return (blErrorGlobal);
            }
        }

        /// <summary>
        /// Exit code reported by the helper of the last Move, XCopyAll, FormatDriveFAT32 or
        /// DirectoryRemove call; 0 until one of them has run.
        /// </summary>
        public int GetExitCode
        {
            get
            {
                return (iExitCode);
            }
        }
        #endregion

        #region Private Global
        private bool blErrorGlobal = false;
        private int iExitCode = 0;
        #endregion


        public BBCMDBox()
        {

        }

        #region event handling
        private void ThrowEventCMDBoxStdOutput(string str)
        {
            if (EventCMDBoxStdOutput != null)
                EventCMDBoxStdOutput(str);
        }

        #endregion

        public bool CMDExecute(stCMDBox st, string[] strCMDExitError, string[] strCMDExitOK, bool blMultiStart)
        {
            BBCMDBoxLowLevel bLL = new BBCMDBoxLowLevel();
            // The handler is attached only for the length of this call, so output from this run
            // reaches EventCMDBoxStdOutput and the temporary low-level object is unhooked again
            // afterwards.
            bLL.EventCMDBoxStdOutput += new BBCMDBoxLowLevel.CMDBoxStdOutput (ThrowEventCMDBoxStdOutput); 
            bool blE = bLL.CMDExecute(st, strCMDExitError, strCMDExitOK, blMultiStart);
            // A new delegate instance removes the earlier one because delegates with the same
            // target and method compare equal.
            bLL.EventCMDBoxStdOutput -= new BBCMDBoxLowLevel.CMDBoxStdOutput(ThrowEventCMDBoxStdOutput); 
            return (blE);
        }



        // Quote directory or file path for CMD
        public static string TrimDirectoryOrFilePathForCMD(string strPath)
        {
            if (strPath == null)
                return (null);

            // Strips every double quote, trims, and wraps the result in exactly one pair, so a
            // path that is already quoted or padded is not quoted twice; an empty string becomes a
            // pair of quotes.
            return ("\"" + strPath.Replace("\"", string.Empty).Trim() + "\"");
        }
        #region Move source to destination
        public bool Move(string strSourcePath, string strDestPath, bool blWaitForExit)
        {
            BBCMDBoxMove bFile = new BBCMDBoxMove();

            bFile.EventInfoText += new BBCMDBoxMove.InfoTextDelegate (ThrowEventInfoText);
            bFile.Move(strSourcePath, strDestPath, blWaitForExit);


            // The error state is copied before the handler is removed; the return value repeats
            // the same flag, with true meaning error.
            blErrorGlobal = bFile.GetError;
            iExitCode = bFile.GetExitCode;

            bFile.EventInfoText -= new BBCMDBoxMove.InfoTextDelegate (ThrowEventInfoText);

            return (bFile.GetError);
        }


        // XCopy all files
        public bool XCopyAll(string strSourcePath, string strDestPath, bool blWaitForExit)
        {
            BBCMDBoxXCopy bFile = new BBCMDBoxXCopy();

            bFile.EventInfoText += new BBCMDBoxXCopy.InfoTextDelegate (ThrowEventInfoText);
            bFile.XCopyAll(strSourcePath, strDestPath, blWaitForExit);

            blErrorGlobal = bFile.GetError;
            iExitCode = bFile.GetExitCode;

            bFile.EventInfoText -= new BBCMDBoxXCopy.InfoTextDelegate (ThrowEventInfoText);

            return (bFile.GetError);
        }

        #endregion


        #region Format FAT32
        public bool FormatDriveFAT32(string strDriveLetter, bool blWaitForExit, bool blQuickFormat)
        {
            BBCMDBoxFormat bFile = new BBCMDBoxFormat();

            bFile.EventInfoText += new BBCMDBoxFormat.InfoTextDelegate (ThrowEventInfoText);
            bFile.FormatDriveFAT32 (strDriveLetter, blWaitForExit, blQuickFormat);


            blErrorGlobal = bFile.GetError;
            iExitCode = bFile.GetExitCode;

            bFile.EventInfoText -= new BBCMDBoxFormat.InfoTextDelegate (ThrowEventInfoText);

            return (bFile.GetError);
        }






        #endregion

        #region Remove directory
        public bool DirectoryRemove(string strPath, bool blHideWindow, bool blWaitForExit)
        {
            BBCMDBoxDirectoryRemove bFile = new BBCMDBoxDirectoryRemove();

            bFile.EventInfoText += new BBCMDBoxDirectoryRemove.InfoTextDelegate (ThrowEventInfoText);
            bFile.DirectoryRemove(strPath, blHideWindow, blWaitForExit);


            blErrorGlobal = bFile.GetError;
            iExitCode = bFile.GetExitCode;

            bFile.EventInfoText -= new BBCMDBoxDirectoryRemove.InfoTextDelegate (ThrowEventInfoText);

            return (bFile.GetError);
        }
        #endregion
    }
}
