/*
 * Looks up MODBus register addresses by name in a tab-separated text file. GetAddress turns an
 * enum value into its name and passes it to ReadAddressFromFile. That method rereads the whole
 * file on every call and returns the hex text from the matching line. GetAddress then converts
 * that text to an int.
 */
using System;
using Binder.FileIO;
using Binder.LogFile;
using Binder.Arrays;
using Binder.Converter;

namespace Binder.DORRIRIO.MODBusAddress
{
    public class BMB2MODBusAddress
    {
        /// <summary>
        /// Built once, when the type is first used, from BFileIO.GetExePath and the fixed file
        /// name.
        /// </summary>
        public readonly static string strPathMODBusAddress = BFileIO.PathCombine(BFileIO.GetExePath, "DORRIRIO_MODBusAddress.txt");


        public enum enMODBusAddress
        {
            ControlWord, Errorcode, SectionCount, ProgramNo, ChangeableProg, ProgramType, SecurityCheck, ProgramHistoryJump,
            Section1_SP1, Section1_TolMin1, Section1_TolMax1, Section1_SectionTime, Section1_ControlTrack, Section1_RepeatCycleAndTargetSectionNo, Section1_WeekDay, Section1_Jump,
            ProgName, NoteForProgramStart, canOutAddress1
        }

        public int GetAddress(System.Enum enAddressName)
        {
            string strAddress = ReadAddressFromFile(Enum.GetName(typeof(enMODBusAddress), enAddressName));
            return BConverter.ConvertHexString2Int32(strAddress, -1);
        }

        /// <summary>
        /// Liest aus der Adressen-Datei die Adresse aus und liefert diese zurück.
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        private string ReadAddressFromFile(string strName)
        {
            string[] strarrFile = new BFileIO().TextFile2StringArray(strPathMODBusAddress, true);
            if (strarrFile == null) return null;
            if (!(strarrFile.Length > 0)) return null;
            int i;
            // An empty trim-character array makes TrimStart strip leading white space, so indented
            // lines still match by their name prefix.
            for (i = 0; i < strarrFile.Length; i++) strarrFile[i] = strarrFile[i].TrimStart(new char[] { });

            int iIndex = BArrays.FindStringInStringArrayStartsWith(strarrFile, strName);
            if (iIndex < 0) return null;
            try
            {
                string[] strarrName = strarrFile[iIndex].Split('\t');
                // enTabValue.HexAddress is 1, so a line holding the name, a tab, the address and
                // further fields yields its second field. A line without a tab throws
                // IndexOutOfRangeException, and the catch returns null.
                return strarrName[Convert.ToInt32(enTabValue.HexAddress)];
            }
            catch { return null; }
        }



        /// <summary>
        /// Column order of one line of the address file; only HexAddress is read here.
        /// </summary>
        private enum enTabValue { ValueName, HexAddress, VarType, ReadWrite, InfoText }
    }
}
