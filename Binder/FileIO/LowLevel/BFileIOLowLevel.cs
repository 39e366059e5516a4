/*
 * Wraps file-system calls so that failures come back as return values instead of exceptions: null
 * for a missing path or stream, true for a failed save or delete, false for a failed existence
 * check. Each failure is also sent to the BLogFile log (in most places) and raised on this
 * instance's EventMessage. Deleting files and opening streams retry a failed attempt, sleeping
 * between tries, using the shared static retry settings. StreamSave relies on
 * CreateDirectoryOfFilePath, which chains GetFilePathOfFile into CreateDirectory. DeleteFile
 * relies on FileAttributeRemoveWriteProtected, which clears the read-only flag before each delete.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using Binder.Exceptions;
using Binder.LogFile;
using System.Security;


namespace Binder.FileIO.LowLevel
{
    /// <summary>
    /// Low level file IO operations
    /// </summary>
    public class BFileIOLowLevel
    {

        #region Definitions

        /// <summary>
        /// Taken from the running platform, so PathCombine(string[]) builds paths with that
        /// platform's separator.
        /// </summary>
        public static readonly string strPathSeperator = Path.DirectorySeparatorChar.ToString();   // \ on Windows, / under Mono

        /// <summary>
        /// These are static, so changing them affects every instance. With a value of 0, DeleteFile
        /// returns false without deleting, and FileStreamCreateWithRetryIfInUse returns null
        /// without raising a message.
        /// </summary>
        public static int iFileRetries = 10;
        /// <summary>
        /// Pause after each failed attempt; with the defaults, DeleteFile sleeps at most 10 × 100
        /// ms = 1 s in total.
        /// </summary>
        public static int iFileThreadSleepBetweenRetriesMS = 100;

        /// <summary>
        /// Code page used by StreamReaderGet when blASCII is true.
        /// </summary>
        public static int iCodePageLatin1Windows = 1252;

        #endregion

        #region MessageEvent

        public delegate void MessageEventDelegate(string strMessage);
        /// <summary>
        /// Raised synchronously by ThrowEventMessage; each instance has its own subscriber list.
        /// </summary>
        public event MessageEventDelegate EventMessage;


        private void ThrowEventMessage(string strMessage)
        {
            // The null check lets every method raise messages even when nobody has subscribed.
            if (EventMessage != null)
                EventMessage(strMessage);
        }//private void ThrowEventMessage(string strMessage)

        #endregion

        #region ErrorMessages

        private static string strErrorMessagePathisNULLorEmpty = "Path is NULL or empty";
        private static string strErrorMessagePathNotFound = "Path not found = ";

        #endregion

        #region Directory_CheckIfExists

        /// <summary>
        /// Check if direcotry exisits. If not try to find default path.
        /// Directory is saved in strPathExisting
        /// </summary>
        /// <param name="strPath">may be null</param>
        /// <param name="strPathDefault">may be null</param>
        /// <param name="blCreatDirIfMissing"></param>
        /// <param name="strPathExisting"></param>
        /// <param name="strError"></param>
        /// <param name="blLogError">log errors</param>
        /// <returns>true=ok, false=new Dir, have no access right to create new dir</returns>
        public bool CheckIfDirectoryExists(string strPath, string strPathDefault,
                                            bool blCreatDirIfMissing, out string strPathExisting, out string strError,
                                            bool blLogError)
        {
            // Both outputs are cleared first, so a caller that ignores the return value never sees
            // values left from an earlier call.
            strError = null;
            strPathExisting = null;

            //check given storate path
            if (!string.IsNullOrEmpty(strPath))
            {
                // Set before the existence check, so it holds the path being tried even when that
                // check fails.
                strPathExisting = strPath;
                // When the directory is missing, DirectoryExists already logs and raises a "not
                // found" message, even if creating it below succeeds.
                if (DirectoryExists(strPathExisting, out strError, blLogError))
                    return true;

                // Creation runs on a fresh instance, so any message it raises reaches that
                // instance's subscribers, not this one's. It also always logs, whatever blLogError
                // says.
                if (blCreatDirIfMissing)
                    new BFileIOLowLevel().CreateDirectory(strPathExisting, false, true);

                // Checked again because CreateDirectory reports failure only through its return
                // value, which is ignored here.
                if (DirectoryExists(strPathExisting, out strError, blLogError))
                    return true;
            }
            else
            {
                if (blLogError)
                    (new BLogFile()).LogEvents(strErrorMessagePathisNULLorEmpty);

                // A missing primary path is reported, but the method still goes on to try the
                // default path.
                ThrowEventMessage(strErrorMessagePathisNULLorEmpty);
            }

            //check default storage path
            if (!string.IsNullOrEmpty(strPathDefault))
            {
                // The default path is tried only when the primary path is empty or could neither
                // be found nor created. strError then holds the default path's result.
                strPathExisting = strPathDefault;
                if (DirectoryExists(strPathExisting, out strError, blLogError))
                    return true;

                if(blCreatDirIfMissing)
                     new BFileIOLowLevel().CreateDirectory(strPathExisting, false, true);
                
                if (DirectoryExists(strPathExisting, out strError, blLogError))
                    return true;
            }
            else
            {
                // The "Default " prefix tells this message apart from the one for the primary
                // path.
                string strPar="Default " + strErrorMessagePathisNULLorEmpty;
                
                if (blLogError)
                    (new BLogFile()).LogEvents(strPar);

                this.ThrowEventMessage(strPar);
            }

            // Reset so that a failure never hands back a path that was tried but not found.
            strPathExisting = null;
            return false;                
        }//public bool CheckifDirectoryExists(string strPath, string strPathDefault,bool blCreatDirIfMissing, out string strPathExisting, out string strError,bool blLogError = true)

        /// <summary>
        /// Are called because of wierd errors.
        /// </summary>
        /// <param name="strDir"></param>
        private bool DirectoryExists(string strDir, out string strError, bool blLogError)
        {
            // Stays null only when the directory exists.
            strError = null;
            try
            {
                // Directory.Exists is wrapped in try so that any exception becomes a false result
                // plus an error text.
                if (Directory.Exists(strDir))
                    return true;
            }
            catch (Exception exc)
            {
                // Error text for an exception, as opposed to the plain "not found" text set below.
                strError = "Check If Directory Exists: " + strDir + "  " + BExceptions.Exeption2StringLine(exc);
                
                if(blLogError)
                    (new BLogFile()).LogEvents(strError);

                ThrowEventMessage(strError);
                return false;
            }
            // Reached only when no exception occurred and the directory is absent.
            strError = strErrorMessagePathNotFound + strDir;
            if (blLogError)
                (new BLogFile()).LogEvents(strError);
            ThrowEventMessage(strError);
            return false;
        }



        #endregion

        #region File_CheckIfExists

        /// <summary>
        /// does nearly the same as if (file.Exists())
        /// just to avoid evil boolean error with system.IO.computername
        /// </summary>
        /// <param name="strPathFile"></param>
        /// <returns></returns>
        public bool CheckIfFileExistsLowLevel(
                                                string strPathFile,
                                                bool blLogError)
        {
            // A null or empty path goes to the "file missing" log, without raising an event.
            if (string.IsNullOrEmpty(strPathFile))
            {
                if(blLogError)
                   ( new BLogFile()).LogEventsFileMissing(strPathFile);

                return false;
            }
            // A file that is simply missing returns false silently; only exceptions are logged and
            // raised.
            try
            {
                if (File.Exists(strPathFile))
                    return true;
            }
            catch (Exception e)
            {
                if (blLogError)
                    (new BLogFile()).LogEvents(e);
                ThrowEventMessage(BExceptions.Exeption2StringLine(e));
                return false;
            }
            return false;

        }//public bool CheckIfFileExistsLowLevel(string strPathFile)

        #endregion

        #region Stream_Save

  
        /// <summary>
        /// Read from input stream and save it to File.
        /// </summary>
        /// <param name="strPathDestination"></param>
        /// <returns></returns>
        public bool StreamSave(Stream Stream2Write, string strPathDestination)
        {
            // True means failure, which matches the early return of true below.
            bool blError = false;

            // Bytes are copied in 2048-byte chunks until Read returns 0.
            const int bufferSize = 2048;
            byte[] bufferBytes = new byte[bufferSize];
            int iReadCount;

            // saving to file
            FileStream fs = null;
            try
            {
                // If the target's parent directory cannot be created, the method reports failure
                // before any file is opened.
                if (CreateDirectoryOfFilePath(strPathDestination, false) == null)
                    return true;

                // FileMode.Create overwrites an existing file. FileShare.None blocks other readers
                // and writers until the stream is closed.
                fs = new FileStream(strPathDestination, FileMode.Create, FileAccess.Write, FileShare.None);
                // Reads from the input's current position; this method never closes the input
                // stream.
                iReadCount = Stream2Write.Read(bufferBytes, 0, bufferSize);
                while (iReadCount > 0)
                {
                    fs.Write(bufferBytes, 0, iReadCount);
                    iReadCount = Stream2Write.Read(bufferBytes, 0, bufferSize);
                }
            }
            catch (Exception e)
            {
                (new BLogFile()).LogEvents(e);
                ThrowEventMessage(BExceptions.Exeption2StringLine(e));                
                // Only the output file is handled here: whatever was already written stays on
                // disk.
                blError = true;
            }
            // A separate try, so the file is closed even after a copy error. If fs was never
            // opened, Close throws on null, which is caught and counted as an error.
            try
            {
                fs.Close();
            }
            catch
            { blError = true; }

            return blError;
        }//public bool StreamSave(Stream Stream2Write, string strPathDestination)

        #endregion

        #region Path_Combine

        /// <summary>
        /// Tries to combine path in exact order
        /// </summary>
        /// <param name="strPathParts">null is retuned if array is null , empty string when array is 0 length</param>
        /// <returns>PathParts in original order added</returns>
        public string PathCombine(string[] strPathParts)
        {
            // Null input gives null, and a zero-length array gives an empty string, as its param
            // tag says.
            if (strPathParts == null)
                return null;
            if (strPathParts.Length <= 0)
                return string.Empty;
            
            StringBuilder strBuild = new StringBuilder();
            
            for (int i = 0; i < strPathParts.Length; i++)
            {
                // Null or empty parts are skipped, so they produce no doubled separators.
                if(string.IsNullOrEmpty(strPathParts[i]))
                    continue;

                // Each part is prefixed with the separator. For example, {"a", "", "b"} gives
                // "\a\b" on Windows, and the leading separator is stripped below to give "a\b".
                strBuild= strBuild.Append(strPathSeperator + strPathParts[i]);
               
            }

            // Skipped when every part was empty, so the result is an empty string.
            if(strBuild.Length>0)
                strBuild=strBuild.Remove(0,1);
            
            return strBuild.ToString();
        }//public string PathCombine(string[] strPathParts)



        /// <summary>
        /// Combines two strings into a path.
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strPath2Add"></param>
        /// <returns>A path resulting from the union of path1 and path2</returns>
        public string PathCombine(string strPath, string strPath2Add)
        {
            try
            {
                // Any exception from Path.Combine, such as for a null argument, gives null instead
                // of propagating.
                return System.IO.Path.Combine(strPath, strPath2Add);
            }
            catch
            {
                return null;
            }

        }//public string PathCombine(string strPath, string strPath2Add)

        #endregion

        #region  File_GetDirectory
        /// <summary>
        /// returns the result and fires an event if Exception occours
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public string GetFilePathOfFile(string strFilePath)
        {
            try
            {
                // Directory.GetParent returns null for a root path, so FullName throws, and the
                // catch turns that into a null result.
                return Directory.GetParent(strFilePath).FullName;
            }
            catch (Exception e)
            {
                (new BLogFile()).LogEvents(e);
                ThrowEventMessage(BExceptions.Exeption2StringLine(e));
                return null;
            }

        }//public string GetFilePathOfFile(string strFilePath)

        #endregion

        #region File_Delete
        /// <summary>
        ///  returns true if an error occorurs and fires an event stating the exception
        ///  returns false if file doesnt exists (desired state is achieved)
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public bool DeleteFile(string strPathFile, bool blErrorLog, bool blShowErrorMessageWindow)
        {
            if (string.IsNullOrEmpty(strPathFile))
            {
                // True means failure here, matching the meaning of the return value for the retry
                // loop.
                ThrowEventMessage("Delete File: Invalid Filename");
                return true;
            }

            bool blError = false;

            // Each attempt checks existence again, so a file removed by someone else between tries
            // ends the loop with false.
            for (int i = 0; i < iFileRetries; i++)
            {
                try
                {
                    if (!File.Exists(strPathFile))
                        return false;

                    // Called inside the try, so a failure to read the file's attributes also
                    // counts as a failed attempt and is retried.
                    FileAttributeRemoveWriteProtected(strPathFile);

                    File.Delete(strPathFile);
                    // Resets the flag set by earlier failed attempts, so a late success returns
                    // false.
                    blError = false;
                }
                catch (Exception e)
                {
                    if (blErrorLog)
                        (new BLogFile()).LogEvents(e);
                    // The event fires only on the final failed attempt, so callers do not see a
                    // message for each retry. Logging, if enabled, happens on every attempt.
                    if (i >= (iFileRetries - 1))
                        ThrowEventMessage(BExceptions.Exeption2StringLine(e));
                    
                    blError = true;
                    // Sleeps after each failure, including the last one, before the loop ends.
                    System.Threading.Thread.Sleep(iFileThreadSleepBetweenRetriesMS);
                    continue;
                }
                // Reached only after a successful delete.
                break;
            }
            return blError;
        }//public bool DeleteFile(string strFilePath)

        #endregion

        #region Directory_Create


        /// <summary>
        /// Creates the parent folder of a file path. If GetFilePathOfFile gives null,
        /// CreateDirectory's try catches the failure and returns null.
        /// </summary>
        public string CreateDirectoryOfFilePath(string strFilePath, bool blDeletedIfExists)
        {
            string strParent = GetFilePathOfFile(strFilePath);
            return CreateDirectory(strParent, blDeletedIfExists);
        }//public string CreateDirectoryOfFilePath(string strFilePath, bool blDeletedIfExists)


        /// <summary>
        /// Default: Log errors.
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="blDeletedIfExists"></param>
        /// <returns></returns>
        public string CreateDirectory(string strPath, bool blDeletedIfExists)
        {
            // Always logs; use the three-argument overload to turn logging off.
            return CreateDirectory(strPath, blDeletedIfExists,true);
        }//public string CreateDirectory(string strPath, bool blDeletedIfExists)


        /// <summary>
        /// If directory doesnt exists then create it
        /// If folder exists and blDeletedIfExists==true delete it
        /// if no access to folder return null
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="blDeletedIfExists"></param>
        /// <returns>path of new directory or null if any error occours</returns>
        public string CreateDirectory(string strPath, bool blDeletedIfExists,bool blLog)
        {
            try
            {
                // An existing directory is returned unchanged unless blDeletedIfExists asks for a
                // fresh, empty one.
                if (Directory.Exists(strPath))
                {
                    if (blDeletedIfExists)
                    {
                        // Deletes recursively, including all contents.
                        Directory.Delete(strPath, true);
                        // Polls every 100 ms with no upper limit until the deletion is visible, so
                        // this call blocks until the directory is gone.
                        do
                        {
                            System.Threading.Thread.Sleep(100);
                        } while (Directory.Exists(strPath));
                    }
                    else
                        return strPath;
                }
                // Runs for both a missing directory and one just deleted.
                Directory.CreateDirectory(strPath);
                // sometimes it takes some milliseconds till directory is really created.
                for (int i = 0; i < 100; i++)
                {
                    // Polls up to 100 × 100 ms = 10 s for the new directory to appear.
                    if (Directory.Exists(strPath))
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(100);
                }

                // Null after the wait means the directory never showed up, even though no
                // exception was thrown.
                if (!Directory.Exists(strPath))
                    return null;
            }
            catch (Exception e)
            {
                if (blLog)
                    (new BLogFile()).LogEvents(e);

                // The event is raised even when blLog is false; only the log entry depends on it.
                ThrowEventMessage(BExceptions.Exeption2StringLine(e));
                return null;
            }
            return strPath;
        }//private string CreateDirectory(string strPath, bool blDeletedIfExists)



        #endregion

        #region File_AttributeWriteProtection

        /// <summary>
        /// Clears only the read-only flag and keeps all other attributes by masking them back in.
        /// </summary>
        public void FileAttributeRemoveWriteProtected(string strFilePath)
        {
            // GetAttributes runs outside the try, so a missing file or an access failure throws to
            // the caller. Both delete methods call this inside their own try.
            if (!((File.GetAttributes(strFilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly))
                return;
            try
            {
                File.SetAttributes(strFilePath, (File.GetAttributes(strFilePath) & ~FileAttributes.ReadOnly));
            }
            catch (Exception e)
            {
                (new BLogFile()).LogEvents(e);
                ThrowEventMessage(BExceptions.Exeption2StringLine(e));
            }
        }//public void FileAttributeRemoveWriteProtected(string strFilePath)

        #endregion

        #region DeleteFile

        /// <summary>
        /// Delete the file
        /// </summary>
        /// <param name="strFilePath">File path and name.</param>
        /// <returns>false=if everything ok, true=if error occours</returns>
        public bool FileDelete(string strFilePath)
        {
            // This overload always clears write protection first.
            return FileDelete(strFilePath, true);
        }//public bool FileDelete(string strFilePath)

        /// <summary>
        ///  returns true if an error occorurs and fires an event stating the exception
        ///  returns false if file doesnt exists (desired state is achieved)
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="blDeleteWriteProtected">"true" = Allow to delete write protected files.</param>
        /// <returns>false=if everything ok,true=if error occours</returns>
        public bool FileDelete(string strFilePath, bool blDeleteWriteProtected)
        {
            // True reports failure, as for other invalid input.
            if (string.IsNullOrEmpty(strFilePath))
                return true;
            // A missing file counts as success, since the wanted state is already reached.
            if (!File.Exists(strFilePath))
                return false;

            try
            {
                // With false, deleting a read-only file throws, which is then reported as failure.
                if (blDeleteWriteProtected)
                    FileAttributeRemoveWriteProtected(strFilePath);

                File.Delete(strFilePath);

            }
            catch (Exception e)
            {                
                (new BLogFile()).LogEvents(e);
                this.ThrowEventMessage(BExceptions.Exeption2StringLine(e));
                return true;
            }
            return false;
        }//public bool FileDelete(string strFilePath, bool blDeleteWriteProtected)



        #endregion

        #region StreamReader

        /// <summary>
        /// The caller owns both streams. On failure the reader, if one was made, is closed, which
        /// also closes fs.
        /// </summary>
        public StreamReader StreamReaderGet(FileStream fs, bool blASCII)
        {
            StreamReader reader = null;
            try
            {
                // Selects the 1252 code page for blASCII; otherwise StreamReader's default UTF-8
                // decoding is used.
                if (blASCII)
                    reader = new StreamReader(fs, System.Text.Encoding.GetEncoding(iCodePageLatin1Windows));
                else
                    reader = new StreamReader(fs);
            }
            catch (Exception e)
            {
                (new BLogFile()).LogEvents(e);
                // Only a reader that was built before the exception is closed.
                if (reader != null)
                    reader.Close();

                ThrowEventMessage(
                    BExceptions.Exeption2StringLine(e));
                return null;
            }
            return reader;
        }//public StreamReader StreamReaderGet(FileStream fs, bool blASCII)

        #endregion

        #region FileStreamCreateWithRetry

        /// <summary>
        /// Create SteamRead and retry <see cref="BFileIOLowLevel.iFileRetries"/> if file is locked by other process.
        /// </summary>
        /// <param name="strFilePathComplete"></param>
        /// <param name="fmFileMode"></param>
        /// <param name="faFileAccess"></param>
        /// <param name="fsFileShare"></param>
        /// <returns></returns>
        public FileStream FileStreamCreateWithRetryIfInUse(string strFilePathComplete, FileMode fmFileMode, FileAccess faFileAccess, FileShare fsFileShare)
        {
            // Holds the last lock or unknown exception; if it is still set after the loop, the
            // open is reported as failed and null is returned.
            FileStream fsReturn = null;
            Exception exaccesFile = null;
            // Only null is rejected here. An empty path goes on to the FileStream constructor and
            // ends in the ArgumentException branch.
            if (strFilePathComplete == null)
                return null;

            // Records that an earlier try found the file locked, so a later success is logged as
            // resolved.
            bool blFileLocked = false;
            /////
            for (int i = 0; i < iFileRetries; i++)
            {
                try
                {
                    // The first call that succeeds ends the loop through the break at the bottom.
                    fsReturn = new FileStream(strFilePathComplete, fmFileMode, faFileAccess, fsFileShare);                    
                    if (blFileLocked)
                    {
                        new BLogFile().LogEvents("File locked solved: " + strFilePathComplete);                        
                        blFileLocked = false;
                    }
                }
                catch (ArgumentNullException e)
                {
                    // The more specific catches come before their base types:
                    // ArgumentNullException and ArgumentOutOfRangeException before
                    // ArgumentException, and FileNotFoundException, DirectoryNotFoundException and
                    // PathTooLongException before IOException. If this order changes, C# rejects
                    // the later catch clauses at compile time.
                    string strEe = BExceptions.Exeption2StringLine("Path is null", e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (NotSupportedException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("path refers to a non-file device, such as \"con:\", \"com1:\", \"lpt1:\", etc. in a non-NTFS environment.", e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (FileNotFoundException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("File not found:" + strFilePathComplete, e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (DirectoryNotFoundException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("The specified path is invalid, such as being on an unmapped drive." + strFilePathComplete, e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (PathTooLongException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters." + strFilePathComplete, e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (ArgumentOutOfRangeException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("mode contains an invalid value" + strFilePathComplete, e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (ArgumentException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("path is an empty string (\"\"), contains only white space, or contains one or more invalid characters or path refers to a non-file device, such as \"con:\", \"com1:\", \"lpt1:\", etc. in an NTFS environment.", e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (SecurityException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("The caller does not have the required permission." + strFilePathComplete, e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (UnauthorizedAccessException e)
                {
                    string strEe = BExceptions.Exeption2StringLine("The access requested is not permitted by the operating system for the specified path, such as when access is Write or ReadWrite and the file or directory is set for read-only access. " + strFilePathComplete, e);
                    (new BLogFile()).LogEvents(strEe);
                    if (fsReturn != null)
                        fsReturn.Close();
                    ThrowEventMessage(strEe);
                    return null;
                }
                catch (IOException e)
                {
                    // Only lock failures are retried; any other IOException gives up at once.
                    if (FileIsLocked(e))
                    {
                        // Logs every retry with its count, for example "Access Retry 3 of 10".
                        blFileLocked = true;
                        (new BLogFile()).LogEvents("File is locked :" + strFilePathComplete + "\r\nAccess Retry " + (i + 1).ToString() + " of " + iFileRetries.ToString() + " failed.\r\nThread sleep for " + iFileThreadSleepBetweenRetriesMS.ToString() + " mSec", e);
                        // Kept so that, if every try hits a lock, the final report names the last
                        // lock exception.
                        exaccesFile = e;
                        System.Threading.Thread.Sleep(iFileThreadSleepBetweenRetriesMS);
                        if (fsReturn != null)
                            fsReturn.Close();
                        // Cleared so the final block cannot close or return a stream from this
                        // failed try.
                        fsReturn = null;
                        continue;
                    }
                    else
                    {
                        string strEe = BExceptions.Exeption2StringLine("An I/O error occurred", e);
                        (new BLogFile()).LogEvents(strEe);
                        if (fsReturn != null)
                            fsReturn.Close();
                        ThrowEventMessage(strEe);
                        return null;
                    }
                }
                catch (Exception e)
                {
                    (new BLogFile()).LogEvents("Unkown File IO Exception", e);                    
                    // An exception of a type not listed above is not retried; the loop stops and
                    // the block after it reports the failure.
                    exaccesFile = e;
                    break;
                }
                ////kein Fehler aufgetreten?

                exaccesFile = null;
                // Success path: the exception holder was cleared just above, so the final block is
                // skipped and the stream is returned.
                break;

            }//for(...)

            // True after an unexpected exception or after all retries hit a lock. In both cases no
            // stream is returned.
            if (exaccesFile != null)
            {
                string strEe = BExceptions.Exeption2StringLine("File Access Faild. FileName =" + strFilePathComplete, exaccesFile);
                (new BLogFile()).LogEvents(strEe);
                ThrowEventMessage(strEe);

                if (fsReturn != null)
                {
                    fsReturn.Close();
                    fsReturn = null;
                }
            }
            return fsReturn;
        }//public FileStream FileStreamCreateWithRetry(string strFilePathComplete, FileMode fmFileMode, FileAccess faFileAccess, FileShare fsFileShare)

        public bool FileIsLocked(IOException exception)
        {
            // Masks the HRESULT to its low 16 bits with 0xFFFF. For example, 0x80070020 gives 0x20
            // = 32, which counts as locked.
            int errorCode = System.Runtime.InteropServices.Marshal.GetHRForException(exception) & ((1 << 16) - 1);
            // Only these two codes count as locked; every other code returns false and is not
            // retried.
            return errorCode == 32 || errorCode == 33;
        }//public bool FileIsLocked(IOException exception)

        #endregion


    }//class BFileIOLowLevel


}//namespace Binder.FileIO.LowLevel
