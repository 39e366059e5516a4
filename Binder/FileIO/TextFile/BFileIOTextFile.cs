/*
 * Reads and writes text files on top of BFileIOLowLevel, which supplies the stream readers,
 * retrying file opens, directory creation and write-protection removal; messages from that object
 * are relayed through EventMessage. Write and create methods return true for error and false for
 * success, while the read methods return null on failure. Exceptions are logged through BLogFile
 * instead of being thrown. TextFile2StringArray, TextFileAddLine and WriteTextFile lock on the
 * instance, so calls through one BFileIOTextFile are serialized, while separate instances do not
 * block each other. TextFileAddLine relies on FileCreateIncludingPath keeping an existing file,
 * and TextFile2StringArray builds on ReadFileText.
 */
using System;
using System.IO;
using System.Text;

using Binder.LogFile;
using Binder.FileIO.LowLevel;
namespace Binder.FileIO.TextFile
{
    public class BFileIOTextFile
    {

        public delegate void MessageEventDelegate(string strMessage);
        public event MessageEventDelegate EventMessage;


        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }



        /// <summary>
        /// Created once in the constructor and shared by every method; its EventMessage stays
        /// forwarded for the object's lifetime.
        /// </summary>
        private BFileIOLowLevel bfLow = null;

        public BFileIOTextFile()
        {
            this.bfLow = new BFileIOLowLevel();
            this.bfLow.EventMessage += new BFileIOLowLevel.MessageEventDelegate( ThrowEventMessage);
        }

        /// <summary>
        /// Reads with blAnsi false, which ReadFileText passes on as its blASCII flag.
        /// </summary>
        public string[] TextFile2StringArray(string strFilePath)
        {
            return (TextFile2StringArray(strFilePath, false));

        }

        // Liest Textdatei in DOS Format ein
        public string[] TextFile2StringArray(string strFilePath, Boolean blAnsi)
        {


            // if no filepath then quit
            if (String.IsNullOrEmpty(strFilePath) == true)
                return (null);

            // lock other thread
            lock (this)
            {
                // A missing or unreadable file gives null here, and that null is returned to the
                // caller instead of an empty array.
                string txt = ReadFileText(strFilePath, blAnsi);
                if (txt == null) return (null);
                // Text in Array splitten
                string[] Line_String = txt.Split('\r');

                // The text was split on CR only; trimming each piece also removes the LF left at
                // the start of the next piece, so "a\r\nb\r\n" gives "a", "b" and a trailing empty
                // string, while a file with LF-only line ends has no CR and comes back as a single
                // element.
                for (int i = 0; i < Line_String.Length; i++)
                    Line_String[i] = Line_String[i].Trim();

                return (Line_String);
            }
        }


        /////////////////////////////////////////////////////
        // Add line to text file
        public bool TextFileAddLine(string strFilePath, string strLine)
        {

            // True means error; an empty path or an empty line counts as an error and nothing is
            // written.
            bool blError = false;
            // if no filepath then quit
            if (String.IsNullOrEmpty(strFilePath) == true)
                return (true);

            // if no strLine then quit
            if (String.IsNullOrEmpty(strLine) == true)
                return (true);

            // lock other thread
            lock (this)
            {
                // With blDeletedOldFile false an existing file is kept and reported as success, so
                // new lines are appended to it; only a missing file is created, along with its
                // folders. A true result means the file could not be created.
                if (FileCreateIncludingPath (strFilePath, false, true)) return (true);   // Create file if not exists


                // Must be writabble
                if (File.Exists(strFilePath))                                   // See if protected
                    this.bfLow.FileAttributeRemoveWriteProtected(strFilePath);   // If protected remove

                FileStream fs=null;
                StreamWriter sw=null;

                try
                {
                    // Append mode positions at the end of the file, and FileShare.None keeps other
                    // openers out while the line is written.
                    fs = this.bfLow.FileStreamCreateWithRetryIfInUse(strFilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                    sw = new StreamWriter(fs);
                    sw.NewLine = "\r\n";                                        // DOS Format (CRLF) also under Mono
                    sw.WriteLine(strLine);

                    sw.Flush();
                    
                }
                catch (Exception e)     // Fehlerausgabe
                {
                    BLogFile bLog = new BLogFile();
                    bLog.LogEvents(e);
                    blError = true;
                }

                // The writer is closed before the underlying stream; both closes run whether or
                // not the write failed.
                if (sw != null)
                    sw.Close();

                if (fs != null)
                    fs.Close();

                return (blError);
            }
        }

        /// <summary>
        /// Reads without trimming the text.
        /// </summary>
        public string ReadFileText(string strPathFile, bool blASCII)
        {
            return (ReadFileText(strPathFile, blASCII, false));

        }

        public string ReadFileText(string strPathFile, bool blASCII, bool blTrim)
        {
            FileStream fsTextFile = null;
            StreamReader srTextFile = null;
            string txtR = null;

            // Only a path that starts with a quote has its quotes removed, and then all of them
            // are, so a quoted path from a command line can be opened directly.
            if (strPathFile.StartsWith  ("\"")) 
                strPathFile=strPathFile.Replace ("\"", string.Empty);
            try
            {
                // Read textfile
                fsTextFile = new FileStream(strPathFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The blASCII flag chooses the reader's encoding inside
                // BFileIOLowLevel.StreamReaderGet.
                srTextFile = this.bfLow.StreamReaderGet(fsTextFile, blASCII);
                txtR = srTextFile.ReadToEnd();
            }
            catch (Exception e)
            {
                BLogFile bLog = new BLogFile();
                bLog.LogEvents(e);
                // Any failure, such as a missing file, no access or a bad path, is logged and
                // gives a null result.
                txtR = null;
            }

            if (srTextFile != null)
                srTextFile.Close();

            if (fsTextFile != null)
                fsTextFile.Close();

            

            // trim
            if (txtR != null)
                if (blTrim == true)
                    txtR=txtR.Trim ();

            // With blTrim the whole text is trimmed once, not line by line; a failed read stays
            // null.
            return (txtR);
        }

        /// <summary>
        /// Replaces an existing file and logs failures.
        /// </summary>
        public Boolean FileCreateIncludingPath(string strPathFull)
        {
            return (FileCreateIncludingPath(strPathFull, true, true));
        }


        /// <summary>
        /// Replaces an existing file; blLog controls whether failures are logged.
        /// </summary>
        public Boolean FileCreateIncludingPath(string strPathFull, Boolean blLog)
        {
            return (FileCreateIncludingPath(strPathFull, true, blLog));
        }
        /// <summary>
        /// Makes sure an empty file exists at strPathFull, creating its parent folders first, and
        /// returns true on error. An existing file is deleted and recreated when blDeletedOldFile
        /// is true; otherwise it is left as it is and false is returned at once. A null path counts
        /// as an error.
        /// </summary>
        public Boolean FileCreateIncludingPath(string strPathFull, Boolean blDeletedOldFile, Boolean blLog)
        {
            Boolean blError = false;

            if (strPathFull == null)
                return (true);

            if (File.Exists(strPathFull))
            {

                if (blDeletedOldFile == true)
                {
                    // A true result from DeleteFile is treated as failure, so the file is not
                    // recreated.
                    if (new BFileIOLowLevel().DeleteFile(strPathFull, true, false) == true)
                        return (true);
                    // deleted: the new file is created below
                }
                else
                    return (false);
            }
            

            // Get path
            string strPath = System.IO.Directory.GetParent(strPathFull).ToString();

            // Create directory

            if (this.bfLow.CreateDirectory(strPath, false, blLog) != null)
            {
                // Reached only when bfLow.CreateDirectory returned a non-null value for the parent
                // folder; a null result is an error and no file is created.
                try
                {
                    // FileMode.Create opens the stream and the using block closes it at once,
                    // leaving an empty file.
                    using (FileStream fs = new FileStream(strPathFull, FileMode.Create, FileAccess.Write, FileShare.None))
                    {

                    }
                }
                catch (Exception ex)
                {
                    // Only the logging depends on blLog; the error flag is set either way.
                    if (blLog == true)
                    {
                        BLogFile bLog = new BLogFile();
                        bLog.LogEvents(ex);
                    }
                    blError = true;
                }
            }
            else
                blError = true;


            return (blError);
        }

        /// <summary>
        /// Writes strFileText as it is, with no line-end conversion, either replacing the file or
        /// appending to it according to blAppend; returns true on error.
        /// </summary>
        public bool WriteTextFile(string strFilePath, string strFileText, bool blAppend, bool blANSI)
        {

            //  return (false==ok, true==error)
            bool blError = false;
            FileStream fs;

            // if no filepath then quit
            if (String.IsNullOrEmpty(strFilePath) == true)
                return (true);

            // Quotes are stripped the same way as in ReadFileText.
            if (strFilePath.StartsWith("\""))
                strFilePath = strFilePath.Replace("\"", string.Empty);

            // lock other thread
            lock (this)
            {
                // The target folder is created first; a null result means it could not be made,
                // and nothing is written.
                if (this.bfLow.CreateDirectory(Path.GetDirectoryName (strFilePath), false)==null)     // Create folder region if not exits
                    return (true);  // If error is done


                // FileMode
                FileMode fm = FileMode.Create;
                // FileMode.Create truncates an existing file, while Append keeps its content and
                // writes at the end.
                if (blAppend == true)
                    fm = FileMode.Append;

                // Must be writabble
                if (File.Exists(strFilePath))                                   // See if protected
                    this.bfLow.FileAttributeRemoveWriteProtected(strFilePath);   // If protected remove

                // Open File
                fs = this.bfLow.FileStreamCreateWithRetryIfInUse(strFilePath, fm, FileAccess.Write, FileShare.None);

                // A null stream from the retrying open counts as failure.
                if (fs != null)                                                 // if has access
                {

                    StreamWriter sw=null;
                    // Without blANSI the writer uses StreamWriter's default UTF-8 encoding with no
                    // byte order mark.
                    try
                    {
                        // Choose Format of file
                        if (blANSI == true)
                            sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(BFileIOLowLevel.iCodePageLatin1Windows));      // Latin-1 Windows ANSI Codepage := 1252
                        else
                            sw = new StreamWriter(fs);

                        // Output
                        sw.Write(strFileText);
                        sw.Flush();
                    }
                    catch (Exception e)     // Fehlerausgabe
                    {
                        blError = true;
                        BLogFile bLog = new BLogFile();
                        bLog.LogEvents("File Path:" + strFilePath, e);
                    }
                    finally
                    {
                        // The finally block closes the writer and the stream even when Write or
                        // Flush throws.
                        if (sw != null)
                            sw.Close();

                        if (fs != null)
                            fs.Close();
                    }
                }                          // End writing fs Access
                else
                    blError = true;                                             // no access: nothing written

                return (blError);

            }                               // End lock
        }


    }
}
