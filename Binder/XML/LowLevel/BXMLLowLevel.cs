/*
 * Static helpers that read and write values in XML files, where each value is addressed by a
 * backslash-separated tag path below the document's root element. WriteValue creates a missing
 * file and loads the document. It then builds any missing elements along the path, sets the text
 * and writes the result back through a memory buffer. The read methods open the file with shared
 * read access and log any failure. They return null when loading fails, and report a missing file
 * through EventMessage. Each call reopens the file; the only state kept between calls is the
 * event's subscriber list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using Binder.FileIO;
using Binder.LogFile;
using Binder.FileIO.LowLevel;

namespace Binder.XML.LowLevel
{
    public static class BXMLLowLevel
    {
        public delegate void MessageEventDelegate(string strMessage);
        /// <summary>
        /// Raised with a "File missing: " message when a read finds no file; without subscribers
        /// the message is dropped.
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        private const string strCRLF = "\r\n";
        /// <summary>
        /// The declaration followed by two CRLFs; CreateNewXMLFile appends a third before the root
        /// tag.
        /// </summary>
        public const string strXMLFileHeader = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + strCRLF + strCRLF;
        public const string strRootTag = "Root";
        public readonly static string strPathXMLRoot = Path.Combine(CommonStaticConstant.BCommonStaticConstant.strPathInstRoot, "CANIDH_XML");

        private static void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null) EventMessage(strMessage);
        }
        private const string strFileMissing = "File missing: ";

        /// <summary>
        /// Konvertiert den XML-tauglichen Pfad strXMLPath plus den Wert strValue in ein XML-Tag
        /// um in ein XML-File schreiben zu können.
        /// Beispiel:
        /// Input: Test\Super\Eintrag\1 und Wert 600
        /// Output: "<Test><Super><Eintrag><1>600</1></Eintrag></Super></Test>"
        /// </summary>
        /// <param name="strXMLPath"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private static string Convert2Tag(string strXMLPath, string strValue)
        {
            //Keine Rekursion und damit KEINE wiederholten StringBuilder-Instanzen.
            StringBuilder sb = new StringBuilder();
            // Splits on the backslash character. Segments go into the tags unescaped, so each must
            // already be a valid element name.
            string[] arrsPath = strXMLPath.Split(@"\"[0]);
            int i;
            for (i = 0; i < arrsPath.Length; i++) sb.Append("<" + arrsPath[i] + ">");
            // A null value yields an empty element such as "<Root></Root>". New files and missing
            // path steps are created this way.
            if (strValue == null) strValue = string.Empty;
            sb.Append(strValue);
            for (i = arrsPath.Length - 1; i > -1; i--) sb.Append("</" + arrsPath[i] + ">");
            return sb.ToString();
        }


        /// <summary>
        /// Returns true on failure and false on success. Any existing file is deleted first. Then
        /// an empty file is created, and the in-memory document holding just the declaration and an
        /// empty root element is saved over it.
        /// </summary>
        public static bool CreateNewXMLFile(string strPath, string strRootTag, bool blUseSaveCreate)
        {
            bool blErr = false;

            BFileIO fio = new BFileIO();
            fio.DeleteFile(strPath, true, false);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.InnerXml = strXMLFileHeader + strCRLF + Convert2Tag(strRootTag, null);
            if (blUseSaveCreate)
            {
                // A true result from FileCreateIncludingPath is logged and returned as failure,
                // without saving the document.
                if (fio.FileCreateIncludingPath(strPath))
                {
                    new BLogFile().LogEvents("BXML.CreateNewXMLFile(): Faild file creating file: " + strPath);
                    return true;
                }
            }
            else
            {
                FileStream fw = null;
                try
                {
                    string strDir = Path.GetDirectoryName(strPath);
                    if (!Directory.Exists(strDir)) Directory.CreateDirectory(strDir);
                    // The created stream is closed before Save, so that Save can reopen the path.
                    fw = File.Create(strPath);
                }
                catch (Exception ex)
                {
                    new BLogFile().LogEvents(ex);
                    blErr = true;
                }
                if (fw != null) fw.Close();
            }
            if (blErr) return blErr;

            try
            {

                xmlDoc.Save(strPath);
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                blErr = true;
            }
            return blErr;
        }

        /// <summary>
        /// Opens the file exclusively, loads it and returns the root element. Returns null when the
        /// path is empty, the file cannot be opened or parsed, or the root has no children.
        /// </summary>
        private static XmlNode ReadDocument(string strFilePath)
        {
            if (string.IsNullOrEmpty(strFilePath)) return null;
            FileStream fs = new BFileIOLowLevel().FileStreamCreateWithRetryIfInUse(strFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            if (fs == null)
            {
                new BLogFile().LogEvents("BXML.ReadDocument(): Could not open File: " + strFilePath);
                return null;
            }

            XmlDocument xmlDoc = null;
            try
            {
                try
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(fs);
                }
                catch (Exception ex)
                {
                    new BLogFile().LogEvents(ex);
                    xmlDoc = null;
                }
            }
            finally
            {
                if (fs != null) fs.Close();
            }

            if (xmlDoc == null) return null;
            XmlNode nodeRoot = xmlDoc.DocumentElement;
            if (nodeRoot == null) return null;
            if (!nodeRoot.HasChildNodes) return null;
            return nodeRoot;
        }

        /// <summary>
        /// XML-Datei einlesen u. den Wert (strValue) zu der Adresse (strTagPath) hinzufügen.
        /// </summary>
        /// <param name="strPathXMLFile"></param>
        /// <param name="strTagPath">Bsp. "Test\Uiui" (XML-tauglich)</param>
        /// <param name="strValue"></param>
        public static void WriteValue(string strPathXMLFile, string strTagPath, string strValue)
        {
            // A missing file is created with an empty Root element before it is loaded.
            if (!File.Exists(strPathXMLFile)) CreateNewXMLFile(strPathXMLFile, strRootTag, true);
            if (strTagPath == null)
            {
                new BLogFile().LogEvents(" BXML.LowLevel.cs WriteValue() strTagPath = null (FilePath = " + strPathXMLFile + " )");
                return;
            }

            // The file is held exclusively only while loading. The stream is closed before the
            // document is modified and reopened for writing at the end.
            FileStream fs = new BFileIOLowLevel().FileStreamCreateWithRetryIfInUse(strPathXMLFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            if (fs == null)
            {
                new BLogFile().LogEvents("BXML.WriteValue(): Could not open File: " + strPathXMLFile);
                return;
            }

            XmlDocument xmlDoc;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.Load(fs);
            }
            catch (Exception ex)
            {
                if (fs != null) fs.Close();
                new BLogFile().LogEvents("XML Write to File: " + strPathXMLFile, ex);
                return;
            }
            if (fs != null) fs.Close();

            if (strValue == null) strValue = string.Empty;
            XmlNode node = xmlDoc.DocumentElement;
            string[] strarrTagPath = strTagPath.Split('\\');
            int i;
            for (i = 0; i < strarrTagPath.Length; i++)
            {
                // Each segment is an XPath name relative to the current node, so only the first
                // matching child is followed.
                XmlNode tmpNode = node.SelectSingleNode(strarrTagPath[i]);
                if (tmpNode != null) node = tmpNode;
                else
                {
                    if (node == null)
                    {
                        new BLogFile().LogEvents("BXML.LowLevel.cs WriteValue(); XML Node Build Failed. FilePath=" + strPathXMLFile + " TagPath=" + strTagPath + " Value=" + strValue);
                        return;
                    }
                    // Appending to InnerXml reparses the node's content with the new empty child.
                    // Decrementing i makes the next pass look up the same segment again, which now
                    // finds it. Example: "Test\Uiui" on an empty root appends <Test></Test> and
                    // descends, then appends <Uiui></Uiui> inside it.
                    node.InnerXml += Convert2Tag(strarrTagPath[i], null);
                    i--;
                }
            }

            // The text is written only when the walk ended on an element named like the last
            // segment; otherwise the document is saved unchanged.
            if (node.Name == strarrTagPath[strarrTagPath.Length - 1])
            {
                node.InnerText = strValue;
            }

            MemoryStream ms = new MemoryStream();     // first save to memory: a failing save leaves the file as it was
            try { xmlDoc.Save(ms); }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                return;
            }
            // Truncate empties the existing file before the buffered bytes are copied in. If the
            // file cannot be opened here, it keeps its old content.
            fs = new BFileIOLowLevel().FileStreamCreateWithRetryIfInUse(strPathXMLFile, FileMode.Truncate, FileAccess.ReadWrite, FileShare.None);
            if (fs == null) return;
            try { ms.WriteTo(fs); }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
            }
            if (fs != null) fs.Close();
        }

        /// <summary>
        /// Trims white space and at most one leading and one trailing directory separator. For
        /// example, " \A\B\ " becomes "A\B" where the separator is a backslash.
        /// </summary>
        private static string XMLPathTrimPathSep(string strXMLPath)
        {
            if (string.IsNullOrEmpty(strXMLPath)) return strXMLPath;
            strXMLPath = strXMLPath.Trim();
            if (strXMLPath.StartsWith(Path.DirectorySeparatorChar.ToString())) strXMLPath = strXMLPath.Remove(0, 1);
            if (strXMLPath.EndsWith(Path.DirectorySeparatorChar.ToString())) strXMLPath = strXMLPath.Remove(strXMLPath.Length - 1, 1);
            return strXMLPath;
        }

        /// <summary>
        /// Listet die Namen der Unterknoten (Tags) auf (im strXMLPath)
        /// </summary>
        /// <param name="strXMLFilePath"></param>
        /// <param name="strXMLPath"></param>
        /// <returns></returns>
        public static string[] ReadNameListOfPath(string strXMLFilePath, string strXMLPath)
        {
            if (!File.Exists(strXMLFilePath)) { ThrowEventMessage(strFileMissing + strXMLFilePath); return null; }
            FileStream fs = new BFileIOLowLevel().FileStreamCreateWithRetryIfInUse(strXMLFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fs == null) return null;

            bool blErr = false;
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(fs);
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                blErr = true;
            }
            finally { if (fs != null) fs.Close(); }
            if (blErr) return null;

            XmlNode node = xmlDoc.DocumentElement;
            string[] strarrPath = strXMLPath.Split('\\');
            int i;
            // The indexer returns the first child element with that name. The loop stops at the
            // first missing segment, and the method then returns null.
            for (i = 0; i < strarrPath.Length && node != null; i++) node = node[strarrPath[i]];
            if (node == null) return null;
            string[] strarrRet = new string[node.ChildNodes.Count];
            // All child nodes are listed, so text or comment children appear as "#text" or
            // "#comment" next to the element names.
            for (i = 0; i < strarrRet.Length; i++) strarrRet[i] = node.ChildNodes.Item(i).Name.Trim();
            return strarrRet;
        }

        /// <summary>
        /// Listet die Namen der Knoten auf, welche direkt unter der TOP-Node liegen, welche den Namen der XML-Datei trägt.
        /// </summary>
        /// <param name="strXMLFilePath">Voller Pfad der XML-Datei</param>
        /// <returns></returns>
        public static string[] ReadTopXMLNamesOfFile(string strXMLFilePath)
        {
            if (!File.Exists(strXMLFilePath)) { ThrowEventMessage(strFileMissing + strXMLFilePath); return null; }
            FileStream fs = new BFileIOLowLevel().FileStreamCreateWithRetryIfInUse(strXMLFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fs == null) return null;

            bool blErr = false;
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(fs);
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                blErr = true;
            }
            finally { if (fs != null) fs.Close(); }
            if (blErr) return null;

            XmlNode node = xmlDoc.DocumentElement;
            int i;
            // Searches the document's top-level nodes (declaration, comments, root element) for
            // the one named like the root. It deep-clones that node and lists the names of its
            // children, or returns null when nothing matches.
            if (xmlDoc.HasChildNodes)
            {
                XmlNode tmpNodeOut = null;
                for (i = 0; i < xmlDoc.ChildNodes.Count; i++)
                {
                    if (xmlDoc.ChildNodes[i].Name == node.Name)
                    {
                        tmpNodeOut = xmlDoc.ChildNodes[i].CloneNode(true);
                        xmlDoc = null;
                        break;
                    }
                }
                if (tmpNodeOut != null)
                {
                    string[] strarrOut = new string[tmpNodeOut.ChildNodes.Count];
                    for (i = 0; i < strarrOut.Length; i++) strarrOut[i] = tmpNodeOut.ChildNodes[i].Name;
                    return strarrOut;
                }
            }
            return null;
        }

        public static string ReadString(string strXMLFilePath, string strXMLPath)
        {
            // Both public overloads pass false. The private overload raises EventMessage for a
            // missing file only when that flag is false.
            return ReadString(strXMLFilePath, strXMLPath, false);
        }
        public static string[] ReadString(string strXMLFilePath, string[] strXMLPath)
        {
            return ReadString(strXMLFilePath, strXMLPath, false);
        }
        private static string ReadString(string strXMLFilePath, string strXMLPath, bool blFileMissingErrorShow)
        {
            // Wraps the single path in a one-element array and returns its only result.
            string[] strarrOut = ReadString(strXMLFilePath, new string[] { strXMLPath }, blFileMissingErrorShow);
            if (strarrOut == null) return null;
            if (strarrOut.Length < 1) return null;
            return strarrOut[0];
        }

        private static string[] ReadString(string strXMLFilePath, string[] strXMLPath, bool blFileMissingErrorShow)
        {
            if (string.IsNullOrEmpty(strXMLFilePath) || strXMLPath == null) return null;

            // A missing file is logged whatever the flag is, and the method returns null.
            if (!File.Exists(strXMLFilePath)) { if (!blFileMissingErrorShow) ThrowEventMessage(strFileMissing + strXMLFilePath); new BLogFile().LogEvents("BXML.LowLevel.cs: Read String : File Missing = " + strXMLFilePath); return null; }

            bool blOK = true;
            string[] strarrOut = new string[strXMLPath.Length];
            BFileIOLowLevel fio = null;
            FileStream fs = null;
            try
            {
                fio = new BFileIOLowLevel();
                fs = fio.FileStreamCreateWithRetryIfInUse(strXMLFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs == null)
                {
                    new BLogFile().LogEvents("BXML.LowLevel.cs: Read String : Unable to open file stream.  File = " + strXMLFilePath);
                    // An unopenable file returns the array with every entry null, while a load or
                    // lookup exception returns null itself.
                    return strarrOut;
                }

                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.Load(fs);
                XmlNode node = xmlDoc.DocumentElement;
                int i;
                for (i = 0; i < strXMLPath.Length; i++)
                {
                    // Backslashes become slashes so the path works as a relative XPath; for
                    // example, "A\B" selects child B under child A of the root. The caller's array
                    // is changed in place.
                    strXMLPath[i] = strXMLPath[i].Replace('\\', '/');
                    XmlNode tmpNode = node.SelectSingleNode(strXMLPath[i]);
                    string strOut = null;
                    if (tmpNode != null)
                    {
                        strOut = tmpNode.InnerText;
                        if (!string.IsNullOrEmpty(strOut)) strOut = strOut.Trim();
                    }
                    else strOut = null;
                    // A missing node leaves a null entry and found text is trimmed, so positions
                    // stay aligned with the requested paths.
                    strarrOut[i] = strOut;
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                blOK = false;
            }
            // The stream is closed after the try block rather than in a finally, once any
            // exception has been logged.
            if (fs != null)fs.Close();
            if (!blOK) return null;
            return strarrOut;
        }
    }
}
