/*
 * Reads program settings for a device from an INI configuration and writes such a configuration to
 * a file named after the device's MAC. The parameter count and the write addresses come from
 * numbered AV keys in a program section. Each key's value names another section that holds that
 * parameter's values.
 */
using System;
using Binder.Ini.LowLevel;
using Binder.Converter;
using Binder.FileIO;
using Binder.FileIO.TextFile;

namespace Binder.DORRIRIO.ReadConfig.FileIO
{
    public class BMB2ReadConfigFileIO
    {
        //A)
        //Create DLL event generator
        public delegate void MessageEventDelegate(string strMessage);
        public static event MessageEventDelegate EventMessage;

        private void ThrowEventMessage(string strMessage)
        {
            //Sends message to delegate for any send reason
            if (EventMessage != null) EventMessage(strMessage);
        }




        /// <summary>
        /// Counts consecutive keys AV0, AV1 and so on in the WeekProgram section until one is
        /// missing or empty, up to i32SetPointCountMax. A gap stops the count, so AV0 and AV2
        /// without AV1 gives 1. The section is WeekProgram whatever the program type.
        /// </summary>
        public int GetParameterCountFromIni(string strPathConfigIni)
        {
            int i32ParameterCount = 0;
            for (int i = 0; i < ProgIO.BMB2ProgIO.i32SetPointCountMax; i++)
            {
                string strIniKeyProg = BMB2.enIniKeyProg.AV + i.ToString();
                string strValue=BConverter.ConvertString<string>(new BIniLowLevel().ReadValue(strPathConfigIni,BMB2.enIniSection.WeekProgram.ToString(), strIniKeyProg),"");
                if (String.IsNullOrEmpty(strValue))
                {
                    break;
                }
                i32ParameterCount++;
            }
            return i32ParameterCount;
        }

        private const string strFileType = ".ini";
        /// <summary>
        /// Evaluates to "MAC-".
        /// </summary>
        public static readonly string strMACMarker = "MAC:".Replace(":", "-");
        /// <summary>
        /// Path of the config file
        /// Format: Config\MAC-{MAC}.ini
        /// </summary>
        public string WriteToConfigFile(string strFileText,string strCOMPort)
        {
            if(String.IsNullOrEmpty(strFileText) || String.IsNullOrEmpty(strCOMPort))
            return null;

            strCOMPort=strCOMPort.Trim();
            // strCOMPort must contain "MAC:"; otherwise IndexOf gives -1 and Substring throws
            // ArgumentOutOfRangeException. Everything from the marker to the end is kept, e.g.
            // "IP:a Port:b MAC:c" becomes "MAC-c" and the file Config\MAC-c.ini under the
            // executable's folder.
            int i32Idx = strCOMPort.IndexOf("MAC:");
            string strMACIp = strCOMPort.Substring(i32Idx, strCOMPort.Length - i32Idx);
            strMACIp = strMACIp.Replace("MAC:",strMACMarker);

            string strFileName = BFileIO.PathCombine(new string[] { BFileIO.GetExePath, "Config", strMACIp + strFileType });
            // A true result from WriteTextFile yields null; the path is returned only when
            // WriteTextFile reports false.
            if (new BFileIOTextFile().WriteTextFile(strFileName,strFileText,false,false)) return null;

            return strFileName;
        }


        /// <summary>
        /// Returns null for a non-positive count or a missing file. For each index, AVi in the time
        /// or week program section names another section, and that section's MODBusWriteSP value
        /// becomes element i.
        /// </summary>
        public string[] GetMODBusAddressWriteSPFromIni(string strPathConfigIni,bool blWeekProgram, int i32ParameterCount)
        {
            if (!(i32ParameterCount > 0)) return null;
            if (!new BFileIO().CheckIfFileExists(strPathConfigIni)) return null;

            string[] strMODBusAddressWriteSP = new string[i32ParameterCount];

            string strSection=BMB2.enIniSection.TimeProgram.ToString();
            if(blWeekProgram)
                strSection=BMB2.enIniSection.WeekProgram.ToString();

            for (int i = 0; i < i32ParameterCount; i++)
            {
                string strAddresse = new BIniLowLevel().ReadValue(strPathConfigIni, strSection, BMB2.enIniKeyProg.AV.ToString() + i.ToString());
                strMODBusAddressWriteSP[i] = new BIniLowLevel().ReadValue(strPathConfigIni, strAddresse, BMB2.enIniKeyValue.MODBusWriteSP.ToString());
            }
            return strMODBusAddressWriteSP;
        }
    }
}
