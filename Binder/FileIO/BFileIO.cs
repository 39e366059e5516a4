using System;
using System.Text;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Binder;
using Binder.CMDBox;
using Binder.LogFile;
using Binder.Exceptions;
using Binder.FileIO.LowLevel;
using Binder.FileIO.TextFile;

namespace Binder.FileIO
{
    /// <summary>
    /// This class handles all IO functions related to files like copy, move, delete,
    /// read and write text files, get a directory structure, ...
    /// </summary>
    public class BFileIO
    {
        public delegate void MessageEventDelegate(string strMessage);
        public event MessageEventDelegate EventMessage;
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null) EventMessage(strMessage);
        }

        public static readonly string strPathSeperator = Path.DirectorySeparatorChar.ToString();   // \ on Windows, / under Mono
        public const string strCRLF = "\r\n";
        public const char chTAB = '\t';
        public static string strEndOfFile = "End Of File";

        /// <summary>
        /// File handling enum to define the action to be taken when the destination file exists.
        /// </summary>
        public enum enHandleExistingDestinationFiles : short
        {
            Unchange = 0,
            Overwrite = 1,
            OverwriteIfSourceIsNewer = 2
        }

        /// <summary>
        /// Rename the file to new file name, add the necessary extension
        /// </summary>
        /// <param name="strPathFileAll"></param>
        /// <param name="strNameNewIncludingExtension"></param>
        /// <returns></returns>
        public string FileRename(string strPathFileAll, string strNameNewIncludingExtension)
        {
            try
            {
                string strNewFilePath = BFileIO.PathCombine(GetPathOfFile(strPathFileAll), strNameNewIncludingExtension);
                ThrowEventMessage("Renaming file " + strPathFileAll + " to " + strNewFilePath);
                if (File.Exists(strNewFilePath))
                {
                    if (DeleteFile(strNewFilePath, true) == true) return null; // if the file exists we delete it first and if is will not delete it will return error and then function is terminated.
                }

                File.Move(strPathFileAll, strNewFilePath);
                return strNewFilePath;
            }
            catch (Exception exp)
            {
                new BLogFile().LogEvents(exp);
                return null;
            }
        }

        /// <summary>
        /// Combines the paths with proper path separation character \
        /// </summary>
        /// <param name="strPathParts">string[] with path parts</param>
        /// <returns>null or the full path</returns>
        public static string PathCombine(string[] strPathParts)
        {
            return new BFileIOLowLevel().PathCombine(strPathParts);
        }

        /// <summary>
        /// Combines two path string with proper path separation character \ 
        /// </summary>
        /// <param name="strPath">First path e.g. C:\Program Files</param>
        /// <param name="strPath2Add">Path2Add e.g. lsass.exe or \windows\lsass.exe</param>
        /// <returns>The corrected path</returns>
        public static string PathCombine(string strPath, string strPath2Add)
        {
            return new BFileIOLowLevel().PathCombine(strPath, strPath2Add);
        }

        /// <summary>
        /// Get the file name from file path or if path is null or empty the default file name is returned.
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="strDefaultFilename"></param>
        /// <param name="blWithOutExtension"></param>
        /// <returns>Returns the file name from file path or if path is null or empty the default file name is returned.</returns>
        public static string GetFileName(string strFilePath, string strDefaultFilename, bool blWithOutExtension)
        {
            if (string.IsNullOrEmpty(strFilePath)) { return strDefaultFilename; }

            string strFilename = null;
            if (blWithOutExtension)
                strFilename = Path.GetFileNameWithoutExtension(strFilePath);
            else
                strFilename = Path.GetFileName(strFilePath);

            if (string.IsNullOrEmpty(strFilePath)) { return strDefaultFilename; }

            return strFilename;
        }

        /// <summary>
        /// get a unique path under the temp folder of windows
        /// </summary>
        /// <returns>Full path under temp with a unique name</returns>
        public static string GetTempPathRandom
        {
            get
            {
                Random rnd = new Random();
                int iValue = rnd.Next(97, 123);
                char cChar = (char)iValue;
                return GetTempPathOfSystem + DateTime.Now.Ticks.ToString() + cChar;
            }
        }

        /// <summary>
        /// Get any directory information on all systems
        /// </summary>
        /// <returns>Path name in string the file location</returns>
        public static string GetExePath
        {
            get
            {
                String strExeDir = null;
                strExeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                if (strExeDir == null) return null;
                return strExeDir.Replace(@"file:\", "").Replace("file:", "");  // file:\ on Windows, file: under Mono
            }
        }

        /// <summary>
        /// Gets the last modified date time of the file or default if file not exist
        /// </summary>
        /// <param name="strFilePath">file path</param>
        /// <returns>date time with the last modified date</returns>
        public DateTime GetFileLastModified(string strFilePath, bool blLogError)
        {
            DateTime dt = new DateTime();
            try
            {
                dt = File.GetLastWriteTime(strFilePath);
            }
            catch(Exception exp)
            {
                if (blLogError) new BLogFile().LogEvents(exp);
                ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
            }
            return dt;
        }

        /// <summary>
        /// Checks if directory/ies exists and creates them if blCreatDirIfMissing is set to true, if not to DefaultDir
        /// </summary>
        /// <param name="strPath">The full path of the directory</param>
        ///<param name="strPathDefault">default dir to be returned if file does not exist</param>
        /// <param name="blCreatDirIfMissing">true =do creat the dir, fals= do not</param>
        /// <returns>In case of an error the default path is returned</returns>
        public string CheckIfDirectoryExists(string strPath, string strPathDefault, bool blCreatDirIfMissing)
        {
            string strError = null;
            string strPathValid = null;
            new BFileIOLowLevel().CheckIfDirectoryExists(strPath, strPathDefault, blCreatDirIfMissing, out strPathValid, out strError, false);
            return strPathValid;
        }

        /// <summary>
        /// For convenience function which checks if path is null or empty and calls other prototypes of this function.
        /// </summary>
        /// <param name="strPath">The full path of the directory</param>
        /// <param name="strPathDefault">Null or empty if blCreatePathIfNotExists = false if no exception error returned otherwise a default directory using the OSContext paths</param>
        /// <returns>In case of an error the default path is returned</returns>
        public string CheckIfDirectoryExists(string strPath, string strPathDefault)
        {
            string strError = null;
            string strPathValid = null;
            new BFileIOLowLevel().CheckIfDirectoryExists(strPath, strPathDefault, false, out strPathValid, out strError, false);
            return strPathValid;
        }

        /// <summary>
        /// For convenience function which checks if path is null or empty and calls other prototypes of this function.
        /// </summary>
        /// <param name="strPath">The full path of the directory</param>
        /// <param name="strError">Null or empty if blCreatePathIfNotExists = false if no exception error returned otherwise a default directory using the OSContext paths</param>
        /// <param name="blLogError">true= Every error that occurred will be saved in the log file</param>
        /// <returns>true if exists</returns>
        public bool CheckIfDirectoryExists(string strPath, out string strError, bool blLogError)
        {
            string strPathValid = null;
            return new BFileIOLowLevel().CheckIfDirectoryExists(strPath, null, false, out strPathValid, out strError, blLogError);
        }

        /// <summary>
        /// For convenience function which checks if path is null or empty and calls other prototypes of this function.
        /// </summary>
        /// <param name="strPath">The full path of the directory</param>
        /// <returns>true if exists</returns>
        public bool CheckIfDirectoryExists(string strPath)
        {
            string strError = null;
            string strPathValid = null;
            return new BFileIOLowLevel().CheckIfDirectoryExists(strPath, null, false, out strPathValid, out strError, false);
        }

        /// <summary>
        /// For convenience function which checks if path is null or empty and calls other prototypes of this function.
        /// </summary>
        /// <param name="strPath">The full path of the directory</param>
        /// <param name="blCreatDirIfMissing">true =creat the directory if missing otherwise it will be only checked if directory exists</param>
        /// <returns>true if exists</returns>
        public bool CheckIfDirectoryExists(string strPath, bool blCreatDirIfMissing)
        {
            string strError = null;
            string strPathValid = null;
            return new BFileIOLowLevel().CheckIfDirectoryExists(strPath, null, blCreatDirIfMissing, out strPathValid, out strError, false);
        }

        /// <summary>
        /// Check if file exists
        /// </summary>
        /// <param name="strPathFile">Full path and filename</param>
        /// <returns>true if file exists otherwise false</returns>
        public bool CheckIfFileExists(string strPathFile)
        {
            return new BFileIOLowLevel().CheckIfFileExistsLowLevel(strPathFile, false);
        }

        /// <summary>
        /// Checks if a file exists and returns the default path if non existing
        /// </summary>
        /// <param name="strPathFile">Path of the file</param>
        /// <param name="strPathDefault">default path to be returned if file does not exist</param>
        /// <returns>File path of default path</returns>
        public string CheckIfFileExists(string strPathFile, string strPathDefault, bool blLogError)
        {
            if (string.IsNullOrEmpty(strPathFile)) { return strPathDefault; }
            if (new BFileIOLowLevel().CheckIfFileExistsLowLevel(strPathFile, blLogError) == false) return strPathDefault;

            return strPathFile;
        }

        /// <summary>
        /// Check if file exists
        /// </summary>
        /// <param name="strPathFile">Full path and filename</param>
        /// <returns>true if file exists otherwise false</returns>
        public bool CheckIfFileExists(string strPathFile, bool blLogError)
        {
            return new BFileIOLowLevel().CheckIfFileExistsLowLevel(strPathFile, blLogError);
        }

        /// <summary>
        /// First tries to move the directory to temp with a timestamp name if successfull the old directory is deleted after the move in a background cut thread
        /// is started to no block the application
        /// </summary>
        /// <param name="strDirectory2BeDeleted">strSourceFolder directory that must be deleted with all content and subfolders</param>
        /// <param name="strTmpDir_UserTmpDirIfNull">strDestFolder temporary destination directory</param>
        public static void MoveDirectoryAndRemoveInBackground(string strDirectory2BeDeleted, string strTmpDir_UserTmpDirIfNull)
        {
            // if we dont have a directory to delete we return
            if (string.IsNullOrEmpty(strDirectory2BeDeleted)) return;
            // if the directory to delete does not exist we return. 
            if (Directory.Exists(strDirectory2BeDeleted) == false) return;

            //get the Tmp Directory if not set by caller
            if (string.IsNullOrEmpty(strTmpDir_UserTmpDirIfNull)) strTmpDir_UserTmpDirIfNull = Path.GetTempPath();
            // if the tmp directory does not exist we create it first. 
            if (Directory.Exists(strTmpDir_UserTmpDirIfNull) == false) strTmpDir_UserTmpDirIfNull = new BFileIO().CreateDirectory(strTmpDir_UserTmpDirIfNull, false);
            // if we could not get the Tmp Directory also no create we will use get path method as default
            if (string.IsNullOrEmpty(strTmpDir_UserTmpDirIfNull)) strTmpDir_UserTmpDirIfNull = Path.GetTempPath();

            // Create an empty directory name based on a timestamp
            DateTime dt = DateTime.Now;
            string strEmptyDirName = dt.Year.ToString("D4") + dt.Month.ToString("D2") + dt.Day.ToString("D2") + dt.Hour.ToString("D2") + dt.Minute.ToString("D2") + dt.Second.ToString("D2") + dt.Millisecond.ToString("D3");

            // Combine the Tmp Directory with the empty temp name
            string strEmptyDir = strTmpDir_UserTmpDirIfNull + Path.DirectorySeparatorChar + strEmptyDirName;

            // Move the direcotry to be deleted to the empty temp direcotry in the background
            new BBCMDBox().Move(strDirectory2BeDeleted, strEmptyDir, true);
            // Delete the empty temp directory in the background
            new BBCMDBox().DirectoryRemove(strEmptyDir, true, false);
        }

        /// <summary>
        /// Converts a string array into a path string, add the first parameter without trailing DirectorySeparatorChar
        /// </summary>
        /// <param name="strArray">Array string</param>
        /// <returns>Assembled path string text. First element without trailing DirectorySeparatorChar, if the string item is an empty string it is not converted.</returns>
        public static string StringArray2Path(string[] strArray)
        {
            if (strArray == null) return null;

            StringBuilder sbuilder = new StringBuilder();
            for (int i = 0; i < strArray.Length; i++)
            {
                if (string.IsNullOrEmpty(strArray[i])) { continue; }
                if (sbuilder.Length > 0) sbuilder = sbuilder.Append(Path.DirectorySeparatorChar);
                sbuilder = sbuilder.Append(strArray[i]);
            }

            if (sbuilder.Length <= 0) return null;

            return sbuilder.ToString();
        }

        /// <summary>
        /// Get the temp directory of the system
        /// </summary>
        public static string GetTempPathOfSystem
        {
            get
            {
                return Path.GetTempPath();
            }
        }

        /// <summary>
        /// Gets the path of the file
        /// </summary>
        /// <param name="strPathFile">full path of file</param>
        /// <returns>file path only. Null in error case</returns>
        public static string GetPathOfFile(string strPathFile)
        {
            if (string.IsNullOrEmpty(strPathFile)) return null;
            int iPos = strPathFile.LastIndexOf(strPathSeperator + Path.GetFileName(strPathFile), StringComparison.Ordinal);
            return (iPos < 0) ? strPathFile : strPathFile.Remove(iPos);
        }

        /// <summary>
        /// Delete the upper path and return only the deepest part of the path
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns>Deepest path name only without path starting at the right side from the most right path separation character</returns>
        public static string GetPathDeepestPart(string strPath)
        {
            if (string.IsNullOrEmpty(strPath)) return null;
            string strParentDir = Path.GetDirectoryName(strPath);
            if (string.IsNullOrEmpty(strParentDir)) return null;

            strParentDir = strPath.Replace(strParentDir + strPathSeperator, string.Empty);
            if (string.IsNullOrEmpty(strParentDir)) return null;
            return strParentDir;
        }

        /// <summary>
        /// Get the file extension from file
        /// </summary>
        /// <param name="strFilePathOrName">file name or path</param>
        /// <param name="blIncludePoint">true = extension with point e.g. ".txt", false = without point e.g. "txt"</param>
        /// <returns>file extension or null if error</returns>
        public static string GetFileExtension(string strFilePathOrName, bool blIncludePoint)
        {
            if (string.IsNullOrEmpty(strFilePathOrName)) return null;

            string strExt = Path.GetExtension(strFilePathOrName);
            if (blIncludePoint == false) strExt = strExt.Replace(".", string.Empty);
            return strExt;
        }

        /// <summary>
        /// Gets the directories of the file path
        /// </summary>
        /// <param name="strFilePath">The file path.</param>
        /// <returns>string[] all the directory entries in the specified directory</returns>
        public string[] GetDirectories(string strFilePath)
        {
            return GetDirectories(strFilePath, null);
        }

        /// <summary>
        /// Retrieves the subdirectories in the top level of the specified directory and applies the given search criteria.
        /// </summary>
        /// <param name="strFilePath">Specified directory</param>
        /// <param name="strSearchPattern">The search criterion e.g. *.txt</param>
        /// <returns>An array of directory names (with full path) in the specified directory that match the specified search criterion.</returns>
        public string[] GetDirectories(string strFilePath, string strSearchPattern)
        {
            if (string.IsNullOrEmpty(strFilePath)) return null;
            if (Directory.Exists(strFilePath) == false) return null;
            if (string.IsNullOrEmpty(strSearchPattern)) strSearchPattern = "*";
            return Directory.GetDirectories(strFilePath, strSearchPattern);
        }

        /// <summary>
        /// Gets the files of the path with all extensions in the top level of the specified directory
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="strSeachPattern">"*.*" all files, or extension "*.txt"</param>
        /// <returns>string[] files in the selected file path, null or empty with time error message</returns>
        public string[] GetFilesOfPath(string strFilePath, string strSeachPattern)
        {
            return GetFilesOfPath(strFilePath, strSeachPattern, false, false);
        }

        /// <summary>
        /// Gets the files of the path in the top level of the specified directory
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="strSeachPattern">"*.*" all files, or extension "*.txt"</param>
        /// <param name="blRemovePath">Remove the path from the file name</param>
        /// <param name="blRemoveExtensions">Remove the file extension</param>
        /// <returns>string[] path or file name. Null or empty if error with time error message and also the error is logged</returns>
        public string[] GetFilesOfPath(string strFilePath, string strSeachPattern, bool blRemovePath, bool blRemoveExtensions)
        {
            if (string.IsNullOrEmpty(strFilePath))
            {
                new BLogFile().LogEvents("Error in BFileIO.GetFilesOfPath: Missing Path");
                return null;
            }
            if (string.IsNullOrEmpty(strSeachPattern)) strSeachPattern = "*.*";

            try
            {
                string[] strList = Directory.GetFiles(strFilePath, strSeachPattern, SearchOption.TopDirectoryOnly);

                if (blRemovePath)
                {
                    for (int i = 0; i < strList.Length; i++)
                        strList[i] = Path.GetFileName(strList[i]);
                }
                if (blRemoveExtensions)
                {
                    for (int i = 0; i < strList.Length; i++)
                        strList[i] = Path.GetFileNameWithoutExtension(strList[i]);
                }

                return strList;
            }
            catch (Exception exp)
            {
                new BLogFile().LogEvents(exp);
                ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                return null;
            }
        }

        /// <summary>
        /// Copies a file to a dest path
        /// </summary>
        /// <param name="strSourceFile">Source file including path</param>
        /// <param name="strDestPath">Destination path without name</param>
        /// <param name="blLog">If true an error is logged in a log file</param>
        /// <returns>true if error otherwise false</returns>
        public bool CopyFile(string strSourceFile, string strDestPath, bool blLog)
        {
            return CopyFile(strSourceFile, strDestPath, null, blLog, false);
        }

        /// <summary>
        /// Copies a file to a dest path
        /// </summary>
        /// <param name="strSourceFile">Source file including path</param>
        /// <param name="strDestPath">Destination path without name</param>
        /// <param name="blLog">If true an error is logged in a log file</param>
        /// <param name="blOverWrite">True if existing file shall get overwritten</param>
        /// <returns>true if error otherwise false</returns>
        public bool CopyFile(string strSourceFile, string strDestPath, bool blLog, bool blOverWrite)
        {
            return CopyFile(strSourceFile, strDestPath, null, blLog, blOverWrite);
        }

        /// <summary>
        /// Copies a file to a dest path
        /// </summary>
        /// <param name="strSourceFile">Source file including path</param>
        /// <param name="strDestPath">Destination path without name</param>
        /// <param name="strDestFileNameWithExtension_NullForSourceFileName">Enter destination file name with extension or null if source file name shall be used</param>
        /// <param name="blLog">If true an error is logged in a log file</param>
        /// <param name="blOverWrite">True if existing file shall get overwritten</param>
        /// <returns>true if error otherwise false</returns>
        public bool CopyFile(string strSourceFile, string strDestPath, string strDestFileNameWithExtension_NullForSourceFileName, bool blLog, bool blOverWrite)
        {
            string strInfoTrace = "Copy file " + strSourceFile + " to ";
            if (string.IsNullOrEmpty(strDestFileNameWithExtension_NullForSourceFileName)) strInfoTrace += strDestPath; else strInfoTrace+=PathCombine(strDestPath, strDestFileNameWithExtension_NullForSourceFileName);
            ThrowEventMessage(strInfoTrace);

            if (string.IsNullOrEmpty(strSourceFile) | string.IsNullOrEmpty(strDestPath))
            {
                // no task required
            }
            else if (File.Exists(strSourceFile))
            {
                // the destination path does not exist then we create it
                if (Directory.Exists(strDestPath) == false)
                {
                    if (new BFileIOLowLevel().CreateDirectory(strDestPath, false) == null)
                    {
                        ThrowEventMessage("Copy File Error: Source or Destination Error");
                        return true;
                    }
                }

                // Copy
                try
                {
                    string strDestPathAndFile = null;
                    if (string.IsNullOrEmpty(strDestFileNameWithExtension_NullForSourceFileName))
                        strDestPathAndFile = PathCombine(strDestPath, Path.GetFileName(strSourceFile));
                    else
                        strDestPathAndFile = PathCombine(strDestPath, strDestFileNameWithExtension_NullForSourceFileName);
                    File.Copy(strSourceFile, strDestPathAndFile, blOverWrite);
                }
                catch (Exception exp)
                {
                    if (blLog)
                        new BLogFile().LogEvents(exp);
                    ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                    return true;
                }
                return false;
            }

            ThrowEventMessage("Copy File Error: Source or Destination Error");
            return true;
        }

        /// <summary>
        /// Moves a file to a dest path
        /// Existing file will be overwritten without Exceptions
        /// </summary>
        /// <param name="strSourceFile">Source file including path</param>
        /// <param name="strDestPath">Destination path without name</param>
        /// <returns>true if error otherwise false</returns>
        public bool MoveFile(string strSourceFile, string strDestPath, bool blLog)
        {
            ThrowEventMessage("Moving file " + strSourceFile + " to " + strDestPath);

            if (string.IsNullOrEmpty(strSourceFile) | string.IsNullOrEmpty(strDestPath))
            {
                // no task required
            }
            else if (File.Exists(strSourceFile))
            {
                // the destination path does not exist then we create it
                if (Directory.Exists(strDestPath) == false)
                {
                    if (new BFileIOLowLevel().CreateDirectory(strDestPath, false) == null)
                    {
                        ThrowEventMessage("Move File Error: Source or Destination Error");
                        return true;
                    }
                }
                // Move
                try
                {
                    File.Move(strSourceFile, strDestPath + Path.DirectorySeparatorChar + Path.GetFileName(strSourceFile));
                }
                catch (Exception exp)
                {
                    if (blLog)
                        new BLogFile().LogEvents(exp);
                    ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                    return true;
                }
                return false;
            }

            ThrowEventMessage("Move File Error: Source or Destination Error");
            return true;
        }

        /// <summary>
        /// Reads the complete file and returns the file text.
        /// </summary>
        /// <param name="strPathFile">File path</param>
        /// <param name="blASCII">true = text result is ASCII converted, Note: the result ist not able to be deconverted!!!</param>
        /// <returns>The text or empty in error case</returns>
        public string ReadFileText(string strPathFile, bool blASCII)
        {
            return new BFileIOTextFile().ReadFileText(strPathFile, blASCII, false);
        }

        /// <summary>
        /// Reads the complete file and returns the file text.
        /// </summary>
        /// <param name="strPathFile">File path</param>
        /// <param name="blASCII">true = text result is ASCII converted, Note: the result ist not able to be deconverted!!!</param>
        /// <param name="blTrim">true = Trim results like "lsass.exe   " to "lsass.exe"</param>
        /// <returns>The text or empty in error case</returns>
        public string ReadFileText(string strPathFile, bool blASCII, bool blTrim)
        {
            return new BFileIOTextFile().ReadFileText(strPathFile, blASCII, blTrim);
        }

        /// <summary>
        /// Gets the file version of the desired file
        /// </summary>
        /// <param name="strFilePath">path of file</param>
        /// <returns>The version as string e.g. "1.2.3.3" etc. or null if failure</returns>
        public string GetFileVersion(string strFilePath)
        {
            uint ui = 0;
            return GetFileVersion(strFilePath, out ui);
        }

        /// <summary>
        /// Gets the file version of the desired file
        /// </summary>
        /// <param name="strFilePath">path of file</param>
        /// <param name="uiVersion">The version as unit converted for sorting algorithms e.g. 102034567</param>
        /// <returns>The version as string e.g. "1.2.3" etc. or null if failure</returns>
        public string GetFileVersion(string strFilePath, out uint uiVersion)
        {
            uiVersion = 0;
            if (File.Exists(strFilePath) == false) return null;

            // Get file info
            FileVersionInfo oVersionInfo = FileVersionInfo.GetVersionInfo(strFilePath);
            // Create a string
            string strVersion = oVersionInfo.FileMajorPart.ToString() + "." + oVersionInfo.FileMinorPart.ToString() + "." + oVersionInfo.FileBuildPart.ToString();
            // Convert string into unit
            uiVersion = Converter.BConverter.ConvertVersionString2Uint(strVersion);
            return strVersion;
        }

        /// <summary>
        /// Deletes all the files with the desired filter
        /// </summary>
        /// <param name="strPath">file path where to delete files</param>
        /// <param name="strSearchPattern">Search text e.g. *.bak or *.* for all</param>
        /// <param name="blErrorLog">Save error in log</param>
        /// <param name="blShowErrorMessageWindow">Show error in message window. Note: It is not logged if message not shown</param>
        /// <returns>true = Files has been deleted or an exception occurred, false = no files deleted</returns>
        public bool DeleteFilesByName(string strPath, string strSearchPattern, bool blErrorLog, bool blShowErrorMessageWindow)
        {
            bool blDeletedFiles = false;
            try
            {
                if (Directory.Exists(strPath) == false) { return false; }
                string[] strFileNameList = Directory.GetFiles(strPath, strSearchPattern, SearchOption.TopDirectoryOnly);
                if (strFileNameList == null) { return false; }
                if (strFileNameList.Length <= 0) { return false; }
                for (int i = 0; i < strFileNameList.Length; i++)
                {
                    blDeletedFiles = blDeletedFiles | DeleteFile(strFileNameList[i], blErrorLog, blShowErrorMessageWindow);
                }
            }
            catch (Exception exp)
            {
                if (blErrorLog)
                    new BLogFile().LogEvents(exp);
                ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                return true;
            }
            return blDeletedFiles;
        }

        /// <summary>
        /// Moves a directory and all subdirectories and files
        /// </summary>
        /// <param name="strPathSource">Whole path</param>
        /// <param name="strPathDest">Moved path</param>
        /// <param name="blErrorLog">option parameter for logging</param>
        /// <returns>true if error occurred otherwise false</returns>
        public bool MoveDirectory(string strPathSource, string strPathDest, bool blErrorLog)
        {
            bool blError = false;
            try
            {
                Directory.Move(strPathSource, strPathDest);
            }
            catch (Exception exp)
            {
                if (blErrorLog)
                    new BLogFile().LogEvents(exp);
                ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                return true;
            }
            return blError;
        }

        /// <summary>
        /// Deletes a list of files
        /// </summary>
        /// <param name="strList">strList</param>
        /// <param name="blDeleteDirectoryIfEmptyAfterDeletingFile">true = after deleting the file path and name the path is deleted in case no there are no other files in the folder.</param>
        public void DeleteFileList(string[] strList, bool blDeleteDirectoryIfEmptyAfterDeletingFile)
        {
            if (strList == null) return;
            if (strList.Length <= 0) return;
            for (int i = 0; i < strList.Length; i++)
            {
                if (string.IsNullOrEmpty(strList[i])) { continue; }

                DeleteFile(strList[i], false, false);
                if (blDeleteDirectoryIfEmptyAfterDeletingFile == false) continue;

                string strPath = GetPathOfFile(strList[i]);
                if (string.IsNullOrEmpty(strPath)) continue;

                if (Directory.Exists(strPath) == false) continue;
                if (Directory.GetFileSystemEntries(strPath).Length > 0) continue; // Directory is not emtpy so we won't delete it.
                DeleteFolder(strPath, true, true, false);
            }
        }

        /// <summary>
        /// Deletes the specified file
        /// </summary>
        /// <param name="strPathFile">The file path including file name with extension</param>
        /// <param name="blErrorLog">Save error in log</param>
        /// <returns>true = file deleted, false = file not deleted (may it is not existing)</returns>
        public bool DeleteFile(string strPathFile, bool blErrorLog)
        {
            return new BFileIOLowLevel().DeleteFile(strPathFile, blErrorLog, false);
        }

        /// <summary>
        /// Deletes the specified file
        /// </summary>
        /// <param name="strPathFile">The file path including file name with extension</param>
        /// <param name="blErrorLog">Save error in log</param>
        /// <param name="blShowErrorMessageWindow">Show error in message window. Note: It is not logged if message not shown</param>
        /// <returns>true = file deleted, false = file not deleted (may it is not existing)</returns>
        public bool DeleteFile(string strPathFile, bool blErrorLog, bool blShowErrorMessageWindow)
        {
            return new BFileIOLowLevel().DeleteFile(strPathFile, blErrorLog, blShowErrorMessageWindow);
        }

        /// <summary>
        /// Deletes a directory
        /// </summary>
        /// <param name="strPath">Path to delete including subdirectories if blRecursive is true</param>
        /// <param name="blRecursive">true = recursice deleting subfolders, false = only empty folders will deleted</param>
        /// <param name="blErrorLog">Set error to BLogFile</param>
        /// <param name="blShowErrorMessageWindow">Show error in message window. Note: It is not logged if message not shown</param>
        /// <returns>true if error occurred otherwise false</returns>
        public bool DeleteFolder(string strPath, bool blRecursive, bool blErrorLog, bool blShowErrorMessageWindow)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                ThrowEventMessage("Invalid Directory");
                return true;
            }


            bool blErrorMessageNeeded = false;
            for (int i = 0; i < BFileIOLowLevel.iFileRetries; i++)
            {
                try
                {
                    if (Directory.Exists(strPath) == false)
                        return false;

                    ThrowEventMessage("Deleting Directory " + strPath);
                    Directory.Delete(strPath, blRecursive);
                    blErrorMessageNeeded = false;
                }
                catch (Exception exp)
                {
                    if (blErrorLog)
                        new BLogFile().LogEvents(exp);
                    if (i >= (BFileIOLowLevel.iFileRetries - 1)) ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                    blErrorMessageNeeded = true;
                    Thread.Sleep(BFileIOLowLevel.iFileThreadSleepBetweenRetriesMS);

                    continue;
                }
                break;
            }
            return blErrorMessageNeeded;
        }

        /// <summary>
        /// Reads a complete text file into a string array
        /// </summary>
        /// <param name="strFilePath">Filename and path as string</param>
        /// <returns>The text file as string array</returns>
        public string[] TextFile2StringArray(string strFilePath)
        {
            return new BFileIOTextFile().TextFile2StringArray(strFilePath, false);
        }

        /// <summary>
        /// Read a text file and add every line into a string array and return the array
        /// </summary>
        /// <param name="strFilePath">File path of the file</param>
        /// <param name="blAnsi">true = read as Ansi file, false = read as UTF8/Unicode </param>
        /// <returns>string array with each element represents one line in the file</returns>
        public string[] TextFile2StringArray(string strFilePath, bool blAnsi)
        {
            return new BFileIOTextFile().TextFile2StringArray(strFilePath, blAnsi);
        }

        /// <summary>
        /// Adds a line at the end of a text file and adds a CRLF at the end of the line.
        /// </summary>
        /// <param name="strFilePath">File path of text file</param>
        /// <param name="strLine">Line text to be added.</param>
        /// <returns>True = in case of success, False = error</returns>
        public bool TextFileAddLine(string strFilePath, string strLine)
        {
            return new BFileIOTextFile().TextFileAddLine(strFilePath, strLine);
        }

        /// <summary>
        /// Copies all files and subfolders of the source folder into the destination folder, overwriting only files where the source is newer
        /// </summary>
        /// <param name="strPathSource">Source folder as act</param>
        /// <param name="strPathDestination">Destination folder as destination</param>
        /// <param name="strExcludeFilesWithExtension">Do not copy files with the desired "tmp", "bak" etc. (don't force the dot please)</param>
        public void UpdateFolderFiles(string strPathSource, string strPathDestination, string[] strExcludeFilesWithExtension)
        {
            if (string.IsNullOrEmpty(strPathSource) || string.IsNullOrEmpty(strPathDestination))
            {
                new LogFile.BLogFile().LogEvents("BFileIO().UpdateFolderFiles: source or destination path is null or empty");
                return;
            }
            if (Directory.Exists(strPathSource) == false)
            {
                new BLogFile().LogEvents("BFileIO().UpdateFolderFiles: source path not found: " + strPathSource);
                return;
            };

            CopyDirectoryStart(strPathSource, null, strPathDestination, true, (short)enHandleExistingDestinationFiles.OverwriteIfSourceIsNewer, strExcludeFilesWithExtension);
        }

        // Declared Here
        private struct stCopyDirectory
        {
            public string sourceFolder;
            public string strSearchPattern_NullForAll;
            public string destFolder;
            public bool blIncludeSubFolders;
            public short shHandleExistingFiles;
            public string[] strExcludeExtension_NullForNone;
            public bool blCopyEmptyFolders;
        };

        private bool blErrorCopyDirectory = false;

        /// <summary>
        /// Copies a directory to a destination sub directory
        /// </summary>
        /// <param name="strPathSource">The path where the files shall get copied from as string, path = C:\Source\flashplayer\downloads\2010-09-20 18.36.04 downloads</param>
        /// <param name="strSearchPattern_NullForAll">Search patter e.g. *.* for all files or null if all files. "*.exe" for all exe files</param>
        /// <param name="strPathDestinationRoot">The destination path take from strPathSource = e. g. setting the path to C:\DeleteMe\Anaylze would have the source files copied to C:\DeleteMe\Anaylze\ Results from analyze process are set inside this folder</param>
        /// <param name="strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root">Null if directory shall used. Output directory based on the input direcotry will be set to C:\DeleteMe\Anaylze\downloads or name could be entered or use "" (empty) to copy the input directory directly into the strPathDestinationRoot</param>
        /// <param name="blIncludeSubFolders">True if directory shall include all files in subdirectories</param>
        /// <param name="enHandleExisting">Options of how to copy if exiting files shall be handled</param>
        /// <returns>true if error occured, false on success</returns>
        public bool CopyDirectory(string strPathSource, string strSearchPattern_NullForAll, string strPathDestinationRoot, string strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root, bool blIncludeSubFolders, enHandleExistingDestinationFiles enHandleExisting)
        {
            // Get the full path
            string strDestinationFullPath = GetDestinationFullPath(strPathSource, strPathDestinationRoot, strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root);

            // try to create the destination folder
            if (string.IsNullOrEmpty(new BFileIOLowLevel().CreateDirectory(strDestinationFullPath, false))) return true;

            // we start the copy
            return CopyDirectoryStart(strPathSource, strSearchPattern_NullForAll, strDestinationFullPath, blIncludeSubFolders, (short)enHandleExisting, null);
        }

        /// <summary>
        /// Copies a directory to a destination sub directory
        /// </summary>
        /// <param name="strPathSource">The path where the files shall get copied from as string, path = C:\Source\flashplayer\downloads\2010-09-20 18.36.04 downloads</param>
        /// <param name="strPathDestinationRoot">The destination path take from strPathSource = e. g. setting the path to C:\DeleteMe\Anaylze would have the source files copied to C:\DeleteMe\Anaylze\ Results from analyze process are set inside this folder</param>
        /// <param name="strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root">Null if directory shall used. Output directory based on the input direcotry will be set to C:\DeleteMe\Anaylze\downloads or name could be entered or use "" (empty) to copy the input directory directly into the strPathDestinationRoot</param>
        /// <param name="blIncludeSubFolders">True if directory shall include all files in subdirectories</param>
        /// <param name="enHandleExisting">Options of how to copy if exiting files shall be handled</param>
        /// <returns>true if error occured, false on success</returns>
        public bool CopyDirectory(string strPathSource, string strPathDestinationRoot, string strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root, bool blIncludeSubFolders, enHandleExistingDestinationFiles enHandleExisting)
        {
            // Get the full path
            string strDestinationFullPath = GetDestinationFullPath(strPathSource, strPathDestinationRoot, strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root);

            // try to create the destination folder
            if (string.IsNullOrEmpty(new BFileIOLowLevel().CreateDirectory(strDestinationFullPath, false))) return true;

            // we start the copy
            return CopyDirectoryStart(strPathSource, null, strDestinationFullPath, blIncludeSubFolders, (short)enHandleExisting, null);
        }

        // Part om CopyDirectory()
        private string GetDestinationFullPath(string strPathSource, string strPathDestinationRoot, string strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root)
        {
            string strDestinationFullPath = null;
            if (strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root == null)
                strDestinationFullPath = strPathDestinationRoot + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(strPathSource);
            else
            {
                if (strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root == string.Empty)
                    strDestinationFullPath = strPathDestinationRoot;
                else
                    strDestinationFullPath = strPathDestinationRoot + Path.DirectorySeparatorChar + strDestSubFolder_NullIfTheSameOrEmptyIfCopy2Root;
            }
            return strDestinationFullPath;
        }

        private bool CopyDirectoryStart(string sourceFolder, string strSearchPattern_NullForAll, string destFolder, bool blIncludeSubFolders, short shHandleExistingFiles, string[] strExcludeExtension)
        {
            stCopyDirectory st = new stCopyDirectory();
            st.sourceFolder = sourceFolder;
            st.strSearchPattern_NullForAll = strSearchPattern_NullForAll;
            st.destFolder = destFolder;
            st.blIncludeSubFolders = blIncludeSubFolders;
            st.shHandleExistingFiles = shHandleExistingFiles;
            st.strExcludeExtension_NullForNone = strExcludeExtension;
            st.blCopyEmptyFolders = true;
            Thread t = new Thread(CopyDirectoryThread);
            t.Start(st);
            t.Join();
            return blErrorCopyDirectory;
        }

        private void CopyDirectoryThread(Object ob)
        {
            blErrorCopyDirectory = false;
            stCopyDirectory st = (stCopyDirectory)ob;
            string strError = null;
            if (string.IsNullOrEmpty(st.sourceFolder))
            {
                strError = "BFileIO.CopyDirectory() Error: Source Folder is Null or Empty";
                new BLogFile().LogEvents(strError);
                ThrowEventMessage(strError);
                blErrorCopyDirectory = true;
            }
            else if (Directory.Exists(st.sourceFolder) == false)
            {
                strError = "BFileIO.CopyDirectory() Error: Source Folder not found: " + st.sourceFolder;
                new BLogFile().LogEvents(strError);
                ThrowEventMessage(strError);
                blErrorCopyDirectory = true;
            }
            else
            {
                if (Directory.Exists(st.destFolder) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(st.destFolder);
                    }
                    catch (Exception exp)
                    {
                        new BLogFile().LogEvents(exp);

                        blErrorCopyDirectory = true;
                        ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                        return;
                    }
                }
                // start recursive copy function
                blErrorCopyDirectory = CopyFolder(st);
            }
        }

        private bool CopyFolder(stCopyDirectory st)
        {
            if ((Directory.Exists(st.sourceFolder)) == false)
            {
                string strError = "BFileIO.CopyFolder Error: Source Folder Not Exisits " + st.sourceFolder;
                new BLogFile().LogEvents(strError);
                ThrowEventMessage(strError);
                return true;
            }

            string[] strFoldersList = null;
            if (st.blIncludeSubFolders) strFoldersList = Directory.GetDirectories(st.sourceFolder);
            if (strFoldersList != null)
            {
                if (strFoldersList.Length > 0)
                {
                    for (int i = 0; i < strFoldersList.Length; i++)
                    {
                        stCopyDirectory stLoop = new stCopyDirectory();

                        stLoop.sourceFolder = strFoldersList[i];
                        stLoop.strSearchPattern_NullForAll = st.strSearchPattern_NullForAll;
                        stLoop.destFolder = Path.Combine(st.destFolder, Path.GetFileName(strFoldersList[i]));
                        stLoop.blIncludeSubFolders = st.blIncludeSubFolders;
                        stLoop.shHandleExistingFiles = st.shHandleExistingFiles;
                        stLoop.strExcludeExtension_NullForNone = st.strExcludeExtension_NullForNone;
                        stLoop.blCopyEmptyFolders = true;
                        if (CopyFolder(stLoop)) return true;
                    }
                }
            }

            string[] strFilesList = null;
            if (st.strSearchPattern_NullForAll != null) strFilesList = Directory.GetFiles(st.sourceFolder, st.strSearchPattern_NullForAll);
            else strFilesList = Directory.GetFiles(st.sourceFolder);
            if (strFilesList == null) strFilesList = new string[0];

            // Copy Empty Folders
            if ((strFilesList.Length <= 0) && (st.blCopyEmptyFolders))
            {

                // There are no files so we copy only empty folders if selected
                if (Directory.Exists(st.destFolder) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(st.destFolder);
                    }
                    catch (Exception exp)
                    {
                        new BLogFile().LogEvents(exp);
                        ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                        return true;
                    }
                }

                return false;
            }

            for (int i = 0; i < strFilesList.Length; i++)
            {
                // check if file must be excluded by filter
                bool blExcludeThisFile = false;
                if (st.strExcludeExtension_NullForNone != null) blExcludeThisFile = ExcludeThisFileByExtension(strFilesList[i], st.strExcludeExtension_NullForNone);

                if (blExcludeThisFile == false)
                {
                    if (CopyFolderFileIO(strFilesList[i], st.destFolder, st.shHandleExistingFiles)) return true;
                }

                Thread.Sleep(5); // Give drive some time since it is a very fast loop and may cause crash of HDD
            }
            return false;
        }

        private bool ExcludeThisFileByExtension(string strSourceFile, string[] strExcludeExtension_NullForNone)
        {
            bool blExcludeThisFile = false;
            for (int i = 0; i < strExcludeExtension_NullForNone.Length; i++)
            {
                string strExtension = Path.GetExtension(strSourceFile.ToLower()).Replace(".", string.Empty).Trim();
                if (strExtension == strExcludeExtension_NullForNone[i].ToLower().Trim())
                {
                    blExcludeThisFile = true;
                    ThrowEventMessage("File excluded by extension filter (*." + strExcludeExtension_NullForNone[i] + ") : " + strSourceFile);
                    break;
                }
            }
            return blExcludeThisFile;
        }

        private bool CopyFolderFileIO(string strSourcePathAll, string strDestFolder, short shHandleExistingFiles)
        {
            // create destination folder if not existing
            if (Directory.Exists(strDestFolder) == false)
            {
                try
                {
                    Directory.CreateDirectory(strDestFolder);
                }
                catch (Exception exp)
                {
                    new BLogFile().LogEvents(exp);
                    ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                    return true;
                }
            }

            // create destination file path
            string strDestFile = Path.Combine(strDestFolder, Path.GetFileName(strSourcePathAll));

            if (File.Exists(strDestFile))
            {
                switch (shHandleExistingFiles)
                {
                    // ********** OVERWRITE (Standard) **********
                    case (short)enHandleExistingDestinationFiles.Overwrite:
                        {
                            break; // Do continue on overwrite. Overwrite is handled at the end.
                        }

                    // ********** UNCHANGE **********
                    case (short)enHandleExistingDestinationFiles.Unchange:
                        {
                            ThrowEventMessage("Existing file unchanged : " + strDestFile);
                            return false;
                        }

                    // ********** UPDATE **********
                    case (short)enHandleExistingDestinationFiles.OverwriteIfSourceIsNewer:
                        {
                            DateTime dtSourceFile = System.IO.File.GetLastWriteTime(strSourcePathAll);
                            DateTime dtDestFile = System.IO.File.GetLastWriteTime(strDestFile);
                            if (dtSourceFile.Ticks <= dtDestFile.Ticks)
                            {
                                ThrowEventMessage("Existing file is newer or the same than the file to copy. Existing file : " + strDestFile + " unchanged");
                                return false;
                            }
                            break; // The source file is newer, so it is overwritten
                        }

                    // ********** ERROR **********
                    default:
                        {
                            return false;
                        }
                }
            }

            // COPY
            try
            {
                if (CopyFile(strSourcePathAll, strDestFolder, null, true, true)) return true;
                FileAttributeRemoveWriteProtected(strDestFile);
            }
            catch (Exception exp)
            {
                new BLogFile().LogEvents(exp);
                ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Remove write protection in case a file was copied to a read only directory
        /// </summary>
        /// <param name="strFilePath">Path an dfile</param>
        public void FileAttributeRemoveWriteProtected(string strFilePath)
        {
            new BFileIOLowLevel().FileAttributeRemoveWriteProtected(strFilePath);
        }


        /// <summary>
        /// Must be used if the strPath includes more than one folder that does not exist
        /// </summary>
        /// <param name="strPath">Path to be created if not exist</param>
        /// <param name="blDeletedIfExists">Delete the directory if it exists</param>
        /// <returns>nul = error or no strPath req., non null = the directory path</returns>
        public string CreateDirectory(string strPath, bool blDeletedIfExists)
        {
            return new BFileIOLowLevel().CreateDirectory(strPath, blDeletedIfExists, true);
        }

        /// <summary>
        /// Must be used if the strPath includes more than one folder that does not exist
        /// </summary>
        /// <param name="strPath">Path to be created if not exist</param>
        /// <param name="blDeletedIfExists">Delete the directory if it exists</param>
        /// <param name="blLog">true = error log, false = no error log</param>
        /// <returns>nul = error or no strPath req., non null = the directory path</returns>
        public string CreateDirectory(string strPath, bool blDeletedIfExists, bool blLog)
        {
            return new BFileIOLowLevel().CreateDirectory(strPath, blDeletedIfExists, blLog);
        }

        /// <summary>
        /// Builds the desired file if not already exists otherwise nothing happens
        /// </summary>
        /// <param name="strFilePathAll">This file shall be build</param>
        /// <param name="blErrorLog">if true error recording</param>
        /// <param name="blErrorMessageShown">if true error messages are shown</param>
        /// <returns>String full file name or null if error happened</returns>
        public string BuildFileIfNotExits(string strFilePathAll, bool blErrorLog, bool blErrorMessageShown)
        {
            if (strFilePathAll == null)
            {
                string strInfo = "Filepath = null in BFileIO().BuildFileIfNotExits(string strFilePathAll)";
                new BLogFile().LogEvents(strInfo);
                ThrowEventMessage(strInfo);
                return null;
            }

            // if the directory does not exist we create it
            string strDirName = new BFileIOLowLevel().CreateDirectory(Path.GetDirectoryName(strFilePathAll), false);
            if (string.IsNullOrEmpty(strDirName)) return null;


            // if the file does not exist we create it otherwsie we jump immediately out
            try
            {
                if (File.Exists(strFilePathAll) == false)
                {
                    FileStream fsout = new FileStream(strFilePathAll, FileMode.CreateNew, FileAccess.Write, FileShare.None);

                    if (fsout != null) fsout.Close();
                }
            }
            catch (Exception exp)
            {
                if (blErrorLog)
                    new BLogFile().LogEvents(exp);
                ThrowEventMessage(BExceptions.Exeption2StringLine(exp));
                return null;
            }

            return strFilePathAll;
        }

        /// <summary>
        /// Create the desired file if not already exists otherwise nothing happens including path if not existing
        /// </summary>
        /// <param name="strPathFull">Full file name and path</param>
        /// <returns>True = on error otherwise false if success</returns>
        public bool FileCreateIncludingPath(string strPathFull)
        {
            return new BFileIOTextFile().FileCreateIncludingPath(strPathFull, true, true);
        }

        /// <summary>
        /// Create the desired file if not already exists otherwise nothing happens including path if not existing
        /// </summary>
        /// <param name="strPathFull">Full file name and path</param>
        /// <param name="blLog"></param>
        /// <returns>True = on error otherwise false if success</returns>
        public bool FileCreateIncludingPath(string strPathFull, bool blLog)
        {
            return new BFileIOTextFile().FileCreateIncludingPath(strPathFull, true, blLog);
        }

        /// <summary>
        /// Writes the complete file with the given text, if existing all text is replacec
        /// </summary>
        /// <param name="strFilePath">string filepath and name</param>
        /// <param name="strFileText">The text to write</param>
        /// <param name="blAppend">true = Appends at the end of the file otherwise the file is recreated on every call</param>
        /// <param name="blANSI">true = file is write in ANSI mode, false = file is written as Unicode</param>
        /// <returns>false if no error otherwise true</returns>
        public bool WriteTextFile(string strFilePath, string strFileText, bool blAppend, bool blANSI)
        {
            return new BFileIOTextFile().WriteTextFile(strFilePath, strFileText, blAppend, blANSI);
        }
    }
} // Binder
