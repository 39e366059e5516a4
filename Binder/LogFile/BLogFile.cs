using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Binder.Exceptions;
using Binder.ThreadTimer;
using Binder.CommonStaticConstant;

namespace Binder.LogFile
{
    ///<summary>
    ///\brief Logfile generation.
    ///
    ///This is a class to generate error log files in on .txt file:  Time stamp and text.
    ///Add xeption info to the files, log file into a queue
    ///</summary>
    public class BLogFile
    {
        #region Constants
        private const string strFileNameDefault         = "Log";
        private static int iFileRetries                 = 10;
        private static int iFileThreadSleepBetweenRetriesMS = 100;
        private static int iCodePageLatin1Windows       = 1252;     ///< circled 1, 2, 3 aso not Hex 2460-2468
        #endregion

        const string strDefaultExtension = ".txt";
        #region Active Variables


        private static string strPathLogFull        =  GetDefaultLogPathFull;
        private static bool blAddTime               = false;
        private static bool blAddTimeMilliSec       = false;
        private  static Queue<string[]> quWrite2File;
        private static BThreadTimer ttWriteQueuePollingTimer = null;

        #endregion

        #region Nested structures

        private enum enQueueValue : short { FilePath = 0, TimeStamp, Text };
        public enum enHandleExistingDestinationFiles : short { Unchange = 0, Overwrite, OverwriteIfSourceIsNewer };
        public enum enFileExeption : short { None = 0, Used, NoFile, Other };

        #endregion
        #region DLL - Mesage
         /// <summary>
        /// Event delegate message string
        /// </summary>
        /// <param name="strMessage">Message</param>
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// Message event
        /// </summary>
        public event MessageEventDelegate EventMessage;

        /// <summary>
        /// Throw message event
        /// </summary>
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        #endregion

        #region Internal average write queue

        public static int GetWriteQueueCount
        {
            get {return quWrite2File.Count; }
        }

        #endregion

        #region Path

        /// <summary>
        /// Set Full path + file name to Log, if "" => Default
        /// </summary>
        public static string SetPathRootLogFileFullNullUsesDefault
        {
           set
            {
                if (string.IsNullOrEmpty(value) )
                    strPathLogFull = GetDefaultLogPathFull;
                else
                    strPathLogFull = value + Path.DirectorySeparatorChar + strFileNameDefault + GetTimeDateFileAddition + strDefaultExtension;

            }
        }
        /// <summary>
        /// Get Full path + file name to Log or Default
        /// </summary>
        public static string GetPathLogFileFullNullUsesDefault
        {
            get 
            {
                if (string.IsNullOrEmpty(strPathLogFull))
                    SetPathRootLogFileFullNullUsesDefault = null;
                return strPathLogFull;
            }
        }
        /// <summary>
        /// Default string
        /// </summary>
        private static string GetDefaultLogPathFull
        {
            get { return BCommonStaticConstant.strPathInstRoot + Path.DirectorySeparatorChar + "\\LogSystem\\Log" + GetTimeDateFileAddition + strDefaultExtension; }
        }
        /// <summary>
        /// Year Month Day (hour, min, sec, us)
        /// </summary>
        /// <returns>String</returns>
        private static string GetTimeDateFileAddition
        {
            get 
            {
                StringBuilder sbTime = new StringBuilder();
                DateTime dtTime = DateTime.Now; 

                sbTime.Append("_" + dtTime.Year.ToString("D4") + dtTime.Month.ToString("D2") + dtTime.Day.ToString("D2") );
 
                if (blAddTime)
                {
                    sbTime.Append("_" + dtTime.Hour.ToString("D2") + dtTime.Minute.ToString("D2") + dtTime.Second.ToString("D2"));
                    if (blAddTimeMilliSec)
                        sbTime.Append(dtTime.Millisecond.ToString("D3"));
                }

                return sbTime.ToString();
            }
        }
        #endregion

        #region Constructors
        ///<summary>
        ///Constructor
        ///</summary>
        public BLogFile()
        {
            if (quWrite2File == null)
                {
                    quWrite2File = new Queue<string[]>();
                }
            if (ttWriteQueuePollingTimer == null)
             {
                    ttWriteQueuePollingTimer = new BThreadTimer();
                    ttWriteQueuePollingTimer.SetPeriode = 1000; //all 1 s
                    ttWriteQueuePollingTimer.EventTimerExpired += ttWriteQueuePollingTimer_EventTimerExpired;
                    ttWriteQueuePollingTimer.Start();
             }
        }
        #endregion
        #region File not found message generators
        /// <summary>
        ///  Text for log file
        /// </summary>
        /// <param name="strFilePath">Path and file name</param>
        /// <returns>Note</returns>
            public static string GetMissingFileText(string strFilePath)
            {
                string strFileTextLine = null;

                if (string.IsNullOrEmpty(strFilePath))
                    strFileTextLine = "Unkown File Path";
                else
                    strFileTextLine = "File not found: " + strFilePath;

                return strFileTextLine;
            }
        /// <summary>
        /// Log and event message "file note found"
        /// </summary>
        /// <param name="strFilePath">No path, if Unkown</param>
        /// <returns>Error message or null if file error encountert</returns>
        public string LogEventsFileMissing(string strFilePath)
        {
             return LogEventsAdd2Queue( GetMissingFileText(strFilePath), null, true);
        }

        #endregion

        #region Log & Send event Queued Buffer Constructor Text File Writer
        ///<summary>
        ///Log and throw events queued 2 file!
        ///</summary>
        ///<param name="strDebugText">Generic text see e catch of an exception e or null</param>
        ///<param name="e">Exception status form catch or null</param>
        ///<returns>Errors message or null</returns>
        public string LogEvents(string strDebugText, System.Exception e)
        {
            return LogEventsAdd2Queue(strDebugText, e, true);
        }
        ///<summary>
        ///Log and throw 1 event queued 2 file!
        ///</summary>
        ///<param name="e">Exception status form catch</param>
        ///<returns>Add text on exception, null or null</returns>
        public string LogEvents(System.Exception e)
        {
            return LogEventsAdd2Queue(null, e, true);
        }
        ///<summary>
        ///Log  and throw 1 event direct 2 file
        ///</summary>
        ///<param name="strDebugText">Generic text see e catch of an exception e or null</param>
        ///<returns>Errors message or null</returns>
        public string LogEventsDirect2File(string strDebugText)
        {
            return LogEventsAdd2Queue(strDebugText, null, false);
        }
        ///<summary>
        ///Log and throw 1 event direct 2 file!
        ///</summary>
        ///<param name="e">Exception status form catch</param>
        ///<returns>Add text on exception, null or null</returns>
        public string LogEventsDirect2File(System.Exception e)
        {
            return LogEventsAdd2Queue(null, e, false);
        }
        ///<summary>
        ///Log and throw 1 event direct 2 file!
        ///</summary>
        ///<param name="strDebugText">Generic text see e catch of an exception e or null</param>
        ///<param name="e">Exception status form catch</param>
        ///<returns>Errors message or null</returns>
        public string LogEventsDirect2File(string strDebugText, System.Exception e)
        {
            return LogEventsAdd2Queue(strDebugText, e, false);
        }
        ///<summary>
        ///Log and throw 1 event queued 2 file!
        ///</summary>
        ///<param name="strDebugText">Generic text see e catch of an exception e or null</param>
        ///<returns>Errors message or null or null</returns>
        public string LogEvents(string strDebugText)
        {
            return LogEventsAdd2Queue(strDebugText, null, true);
        }
        /// <summary>
        /// Add Log & Event messages to queu
        /// </summary>
        /// <param name="strDebugText">Event text near catch</param>
        /// <param name="e">Exception event obj or null</param>
        /// <param name="blQueued2File">Add 2 Queue if false direct file write (only ini file atm!)</param>
        /// <returns>Display info or null</returns>
        private string LogEventsAdd2Queue(string strDebugText, System.Exception e, bool blQueued2File)
        {
            if (BuildFileIfNotExits(GetPathLogFileFullNullUsesDefault, false, true) == null)
                return null;

            StringBuilder sbMessage = new StringBuilder(strDebugText);

            if (e != null)
                sbMessage.Append(BExceptions.Exeption2StringLine(e));

            DateTime dtTimeStamp = DateTime.Now;

            string[]  strWrite2File = new string[] {GetPathLogFileFullNullUsesDefault, dtTimeStamp.ToLocalTime().ToString() + "," + dtTimeStamp.Millisecond.ToString("D3"), sbMessage.ToString() };
            string strWrite2FileLine = strWrite2File[(short)enQueueValue.TimeStamp] + BCommonStaticConstant.strTAB + strWrite2File[(short)enQueueValue.Text] + "\r\n";

            ThrowEventMessage(strWrite2FileLine);
            if (blQueued2File)
                lock (quWrite2File) quWrite2File.Enqueue(strWrite2File);
            else
                WriteTextFile(strWrite2File[(short)enQueueValue.FilePath], strWrite2FileLine, true, true);
            return "Check Log file " + strWrite2File[(short)enQueueValue.FilePath] + "for detailed information";
        }
            #endregion

        #region Exception text
        /// <summary>
        /// Exception with text as one line
        /// </summary>
        /// <param name="strText">Generic text</param>
        /// <param name="e">Exception obj</param>
        /// <returns>Text line</returns>
        public static string Exeption2StringLine(string strText, System.Exception e)
        {
            return BExceptions.Exeption2StringLine(strText, e);
        }
        /// <summary>
        /// Exception as one line
        /// </summary>
        /// <param name="e">Exception obj</param>
        /// <returns>Text line</returns>
        public static string Exeption2StringLine(System.Exception e)
        {
            return BExceptions.Exeption2StringLine(e);
        }
        #endregion

        #region File Writer Queue Timer Handler
        /// <summary>
            ///  Average event queue
            /// </summary>
            private static void ttWriteQueuePollingTimer_EventTimerExpired()
            {
                if (quWrite2File.Count <= 0)
                    return;

                ttWriteQueuePollingTimer.Stop();
                    do
                    {
                        if (quWrite2File.Count <= 0)
                            break;

                        string[] strLog;
                        lock (quWrite2File) strLog = quWrite2File.Dequeue();

                        if (strLog == null)
                            break;

                        WriteTextFile(strLog[(short)enQueueValue.FilePath], "\r\n" + strLog[(short)enQueueValue.TimeStamp] + BCommonStaticConstant.strTAB + strLog[(short)enQueueValue.Text] + "\r\n", true, true);
                    } while (quWrite2File.Count > 0);
                ttWriteQueuePollingTimer.Start();
            }
        #endregion
        #region File system
            /// <summary>
            /// Check file existance
            /// </summary>
            /// <param name="strFilePathAll">Path & file name</param>
            /// <param name="blErrorLog">True if event should be logged</param>
            /// <param name="blErrorMessageShown">True if event message around</param>
            /// <returns></returns>
            private static string BuildFileIfNotExits(string strFilePathAll, bool blErrorLog, bool blErrorMessageShown)
            {
                if (strFilePathAll == null)
                    {
                        return null;
                    }

                    string strDirName = CreateDirectory(Path.GetDirectoryName(strFilePathAll), false);

                    if (string.IsNullOrEmpty(strDirName))
                        return null;


                    try
                    {
                        if (File.Exists(strFilePathAll) == false)
                        {
                            FileStream fs = new FileStream(strFilePathAll, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                            if (fs != null)
                                fs.Close();
                        }
                    }
                    catch
                    {
                        return null;
                    }
                return strFilePathAll;
            }

            /// <summary>
            /// Create CRLF text file
            /// </summary>
            /// <param name="strFilePath">Path & file name</param>
            /// <param name="strFileText">Text to be written</param>
            /// <param name="blAppend">True add at the end of text if available or 
            /// remove text fi exist and write from stratch if false</param>
            /// <param name="blANSI">True writes with codepage 1252</param>
            /// <returns>New - true in error case</returns>
            private static bool WriteTextFile(string strFilePath, string strFileText, bool blAppend, bool blANSI)
            {
                if (strFilePath == null)
                    return true;

                if (CreateDirectory(Path.GetDirectoryName(strFilePath), false) == null)
                    return true;

                FileMode   fmFileMode = FileMode.Create;
                if (blAppend)
                    fmFileMode = FileMode.Append;

                bool blError = false;

                FileStream fs = FileStreamCreateWithRetryIfInUse(strFilePath, fmFileMode, FileAccess.Write, FileShare.None);

                if (fs != null)
                {
                    StreamWriter sw = null;
                    try
                    {
                        if (blANSI)
                            sw = new StreamWriter(fs, Encoding.GetEncoding(iCodePageLatin1Windows));
                        else
                            sw = new StreamWriter(fs);

                        sw.Write(strFileText);
                        sw.Flush();

                    }
                    catch
                    {
                        blError = true;
                    }
                    finally
                    {
                        if (sw != null)
                            sw.Close();
                        if (fs != null)
                            fs.Close();
                    }
                }
                else
                    blError = true;

                return blError;
            }

            /// <summary>
            /// FileStreamCreate with retry, if file is in use timeout reation of 1 retry time
            /// </summary>
            /// <param name="strFilePathComplete">Drive, Path, File name</param>
            /// <param name="fmFileMode">FileMode aso</param>
            /// <param name="faFileAccess">Fil access type</param>
            /// <param name="fsFileShare">share mode</param>
            /// <returns>new fs obj</returns>
            private static FileStream FileStreamCreateWithRetryIfInUse(string strFilePathComplete, FileMode fmFileMode, FileAccess faFileAccess, FileShare fsFileShare)
            {
                FileStream fs = null;
                System.Exception eException = null;

                if (strFilePathComplete == null)
                    return null;

                for (int i = 0; i < iFileRetries; i++)
                {
                    try
                    {
                        fs = new FileStream(strFilePathComplete, fmFileMode, faFileAccess, fsFileShare);
                    }
                    catch (FileNotFoundException)
                    {
                        if (fs != null)
                            fs.Close();
                        return null;
                    }
                    catch (System.Exception e)
                    {
                        short i16ExceptionAction = HandlerFileException(e, strFilePathComplete);

                        if (i16ExceptionAction == (short)enFileExeption.Used)
                        {
                            eException = e;
                            System.Threading.Thread.Sleep(iFileThreadSleepBetweenRetriesMS);
                            if (fs != null)
                                fs.Close();
                            fs = null;
                            continue;
                        }
                        else
                        {
                            eException = e;
                            break;
                        }
                    }
                    eException = null; //Evth fine
                    break;
                }

                if (eException != null)
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }

                return fs;
            }
            /// <summary>
            /// Little exception handler!
            /// </summary>
            /// <param name="ex">Exception class obj</param>
            /// <param name="strFilePathComplet">Path & file name</param>
            /// <returns>0 = no, 1 = file is used, 2 = file not found, 3 = not known</returns>
            private static short HandlerFileException(System.Exception ex, string strFilePathComplet)
            {
                if (ex == null)
                    return (int)enFileExeption.None;

                    if (File.Exists(strFilePathComplet) == false)
                        return (int)enFileExeption.NoFile;

                    if ((ex.HResult & 0xFFFF) == 32)     //ERROR_SHARING_VIOLATION: "... used by another process."
                        return (int)enFileExeption.Used;

                    return (int)enFileExeption.Other;
            }

            /// <summary>
            /// Create dir, if not exits
            /// </summary>
            /// <param name="strPath">Path allone</param>
            /// <param name="blDeletedIfExists">False upgrade, true delete then build new container (emty)</param>
            /// <returns  >Direcotry as string or null</returns>
            private static string CreateDirectory(string strPath, bool blDeletedIfExists)
            {
                try
                {
                    if (Directory.Exists(strPath) == true)
                    {
                        if (blDeletedIfExists == true)
                            Directory.Delete(strPath, true);
                        else
                            return strPath;
                    }

                    Directory.CreateDirectory(strPath);

                    if (Directory.Exists(strPath) == false)
                        return null;
                }
                catch
                {
                    return null;
                }

                return strPath;
            }
            #endregion 
        }
}
