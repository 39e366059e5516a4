/*
 * Stores application options in an XML file named after the product, located in the exe directory.
 * The file is created with default values on the first construction. enValue member names serve as
 * XML element names and, by position, as indexes into strValueDefault. GetValue reads an element
 * and, when it is missing, writes the typed default back. The file path is a static field, so
 * every instance uses the same file.
 */
using System;
using System.Text;

using Binder.Converter;
using Binder.XML.LowLevel;
using Binder.CommonStaticConstant;
using Binder.LogFile;
using System.IO;
using System.Windows.Forms;

namespace Binder.XML.Option
{
    class BXMLOption
    {
        /// <summary>
        /// Members are matched to strValueDefault by position, so a new member needs its default
        /// string at the same index.
        /// </summary>
        public enum enValue
        { 
            //Applikation Path
            strPathApplication,
            /// <summary>
            /// Default User No for programs
            /// </summary>
            i32UserNo,
            /// <summary>
            /// Program Name for new programms
            /// </summary>
            strProgNameDefault,
            /// <summary>
            /// Save Files from last saved file
            /// </summary>
            strPathProgPCLastUsed,
            strPathProgIcon,
            i32FloatPrecision,
            i32ProgamMaxCount,
            i32StepsPerProgramMaxCount,
            /// <summary>
            /// USBDevideAdress from 0...255. Default Value is 1
            /// </summary>
            i16MODBusDeviceAddress
        }
        /// <summary>
        /// Defaults are kept as strings and converted to the target type when read; the order must
        /// match enValue.
        /// </summary>
        static readonly string[] strValueDefault = new string[] { 
            //Quellcode Lokalisierung
            BCommonStaticConstant.GetExePath,
            //User der ProgamPCs
            "0",
            //Ordner,Programmmname für PC Programm Dialog
            "TimeProgram",
            //Standartpfad für Programmaufruf vom PC
              BCommonStaticConstant.GetExePath + @"\Programs",
            //Programmeditor Icon
            BCommonStaticConstant .strPathImageLocal+"\\"+@"Programeditor.ico",
            //Anzahl Nachkommastellen
            "2",
            //ProgamMaxCount
            "8",
            //StepsPerProgramMaxCount
            "30",
            //MODBusDeviceAddress
            "1"};


        /// <summary>
        /// Reads or sets the Optionvalues
        /// </summary>
        static readonly string[] strValues = Enum.GetNames(typeof(enValue));
        /// <summary>
        /// Set by the first constructor call; later instances reuse it and skip the existence
        /// check.
        /// </summary>
        static string strPathOptionXml = null;

        /// <summary>
        /// XML-Path;
        /// </summary>
        const string strXMLPathOption = "Option";

        /// <summary>
        /// xml-Root;
        /// </summary>
        static readonly string strXMLRoot = Application.ProductName.Trim().Replace(" ", "");

        public BXMLOption()
        {
            if (strPathOptionXml == null)
            {
                // A product named "My App" gives "My App.xml", while the root element name has its
                // spaces removed ("MyApp").
                strPathOptionXml = Path.Combine(BCommonStaticConstant.GetExePath, Application.ProductName + ".xml");
                if (File.Exists(strPathOptionXml) == false)
                    CreateOptionFile(strPathOptionXml);
            }
        }
        /// <summary>
        /// Creates Option file with default values
        /// </summary>
        /// <param name="strPathXMLFile"></param>
        private void CreateOptionFile(string strPathXMLFile)
        {
            FileStream fsOptionFile = null;
            StreamWriter sw = null;
            try
            {
                // FileMode.CreateNew throws if the file already exists; the exception is logged
                // and no file is written.
                fsOptionFile = new FileStream(strPathXMLFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                sw = new StreamWriter(fsOptionFile, Encoding.UTF8);
                //Standart-XML-Document für eine neue Datei
                StringBuilder sb = new StringBuilder();
                sb = sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + "\r\n\r\n");
                // Layout: root element, then an Option element, then one child per enValue name
                // holding its default text.
                sb = sb.Append("<" + strXMLRoot + ">\r\n");
                //Einträge
                sb = sb.Append("\t<" + strXMLPathOption + ">\r\n");
                //for every valuename
                for (int i = 0; i < strValues.Length; i++)
                    sb.Append("\t\t<" + strValues[i]+ ">" + strValueDefault[i] + "</" + strValues[i] + ">\r\n");
                sb = sb.Append("\t</" + strXMLPathOption + ">\r\n");
                sb = sb.Append("</" + strXMLRoot + ">\r\n");
                //sw schreiben und entleeren
                sw.Write(sb.ToString());
                // Flushes the buffered text into the file stream before the streams are closed.
                sw.Flush();
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
            }
            // Closing happens after the try block, so both streams are released even when writing
            // failed.
            if (sw != null)
                sw.Close();
            if (fsOptionFile != null)
                fsOptionFile.Close();
        }
        public TValue GetValue<TValue>(Enum enValueName)
        {
            // The lookup is by member name, so any Enum whose name matches an enValue name is
            // accepted; unknown names return default(TValue).
            int i32Index = Array.IndexOf(strValues, enValueName.ToString());
            // The upper bound guards against more names than defaults.
            if (i32Index < 0 || i32Index > strValueDefault.Length - 1)
            {
                new BLogFile().LogEvents("No default Value found for " + enValueName.ToString() + " Using default for variable typ");
                return default(TValue);
            }
            else
            {
                // Each case reads with a fixed type (string or int) and then casts to TValue
                // through object. A different TValue throws InvalidCastException; for example,
                // GetValue<long>(i32UserNo) fails because a boxed int cannot be unboxed as long.
                switch (i32Index)
                {
                    case (int)enValue.strPathApplication:
                        return (TValue)(Object)this.GetValue<string>(enValue.strPathApplication, BConverter.ConvertString<string>(strValueDefault[i32Index]));
                    case (int)enValue.i32UserNo:
                        return (TValue)(Object)this.GetValue<int>(enValue.i32UserNo, BConverter.ConvertString<int>(strValueDefault[i32Index]));
                    case (int)enValue.strProgNameDefault:
                        return (TValue)(Object)this.GetValue<string>(enValue.strProgNameDefault, BConverter.ConvertString<string>(strValueDefault[i32Index]));
                    case (int)enValue.strPathProgPCLastUsed:
                        return (TValue)(Object)this.GetValue<string>(enValue.strPathProgPCLastUsed, BConverter.ConvertString<string>(strValueDefault[i32Index]));
                    case (int)enValue.strPathProgIcon:
                        return (TValue)(Object)this.GetValue<string>(enValue.strPathProgIcon, BConverter.ConvertString<string>(strValueDefault[i32Index]));
                    case (int)enValue.i32FloatPrecision:
                        return (TValue)(Object)this.GetValue<int>(enValue.i32FloatPrecision, BConverter.ConvertString<int>(strValueDefault[i32Index]));
                    case (int)enValue.i32ProgamMaxCount:
                        return (TValue)(Object)this.GetValue<int>(enValue.i32ProgamMaxCount, BConverter.ConvertString<int>(strValueDefault[i32Index]));
                    case (int)enValue.i32StepsPerProgramMaxCount:
                        return (TValue)(Object)this.GetValue<int>(enValue.i32StepsPerProgramMaxCount, BConverter.ConvertString<int>(strValueDefault[i32Index]));
                    case (int)enValue.i16MODBusDeviceAddress:
                        // Although named as 16-bit, this value is read as int.
                        return (TValue)(Object)this.GetValue<int>(enValue.i16MODBusDeviceAddress, BConverter.ConvertString<int>(strValueDefault[i32Index]));
                    default:
                        break;
                }
                return default(TValue);
            }
        }
        /// <summary>
        /// Reads the element at "Option\&lt;name&gt;" and converts it to TValue.
        /// </summary>
        private TValue GetValue<TValue>(Enum enValueName, TValue DefaultValue)
        {
            // Null means the element does not exist in the file.
            string strVarValue = BXMLLowLevel.ReadString(strPathOptionXml, strXMLPathOption + "\\" + enValueName.ToString());
            //Wenn Variable nicht als XML-Element vorhanden ist
            if (strVarValue == null)
            {
                //dann erstellen
                this.SetValue(enValueName, DefaultValue);
                // A missing element is written with its default before returning, so the file
                // fills in missing entries over time.
                return DefaultValue;
            }
            else
                return BConverter.ConvertString<TValue>(strVarValue, DefaultValue);
        }

        /// <summary>
        /// Stores Value.ToString() under "Option\&lt;name&gt;"; a null value writes nothing.
        /// </summary>
        public void SetValue<TValue>(Enum enValueName, TValue Value)
        {
            if (Value == null)
                return;
            BXMLLowLevel.WriteValue(strPathOptionXml, strXMLPathOption + "\\" + enValueName.ToString(), Value.ToString());
        }
    }
}
