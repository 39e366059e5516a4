/*
 * Stores and loads the per-chamber value settings (display name, default, limits, unit and Modbus
 * address). Save and Load go through the local chambers folder, keeping one ini file per MAC
 * address and one section per Modbus address. Both copy properties by reflection, so every public
 * property of ChamberSpecificValues becomes one ini key. ReadMB2ValuesFromChamber instead reads
 * value definitions from the chamber's own ini file on a background thread. It hands the finished
 * list to subscribers through ReadFinished. Both paths share the single optionsRepository created
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using Binder.ZALRONORProgramEditorTime.DataAccess;
using System.Threading;
using Binder.Enums;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// This class manages the values of one chamber, and handles updating these values
    /// </summary>
    public class ChamberSpecificValueManager
    {
        private const string ProgramIni = "Program";

        /// <summary>
        /// Serves both the local chamber files (Save/Load) and the chamber ini reads
        /// (BuildSettings).
        /// </summary>
        IOptionsRepository optionsRepository;
        /// <summary>
        /// Matches section names such as "0x1A2B": "0x" followed by exactly four letters or digits.
        /// Any letter passes, so "0xZZZZ" matches as well.
        /// </summary>
        readonly System.Text.RegularExpressions.Regex CANIDstructure = 
            new System.Text.RegularExpressions.Regex("^0x[a-zA-Z0-9]{4}$");

        #region Construction

        /// <summary>
        /// Constructor, creates the repositories used to access the values.
        /// </summary>
        public ChamberSpecificValueManager()
        {
            optionsRepository = new OptionsIniRepository();
            _chamberAccess = new FTPRepository();
        }
        #endregion


        /// <summary>
        /// Raised on the worker thread started by ReadMB2ValuesFromChamber, not on the caller's
        /// thread, so handlers that touch UI must marshal back themselves.
        /// </summary>
        public event EventHandler<ValueReadEventArgs> ReadFinished;

        #region Methods

        #region Common Methods

        /// <summary>
        /// Saves all the values in the list into the chamber file on the harddrive.
        /// </summary>
        public void Save(string macAddress, IEnumerable<ChamberSpecificValues> settingsCollection)
        {
            // Each setting becomes one section, named by its ModbusAddress, inside the file named
            // by macAddress. Every other public property is written with the property name as key
            // and its ToString() text as value.
            foreach (ChamberSpecificValues setting in settingsCollection)
            {
                foreach (System.Reflection.PropertyInfo prop in setting.GetType().GetProperties())
                {
                    // ModbusAddress is skipped because it already names the section; Load restores
                    // it from the section name.
                    if ( prop.Name != "ModbusAddress" )
                        {
                        optionsRepository.WriteSetting(LocalPaths.ChambersFolder, macAddress, setting.ModbusAddress, prop.Name, prop.GetValue(setting, null).ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds a collection of ChamberSpecificValues for a given chamber
        /// </summary>
        /// <param name="MACAddress"></param>
        /// <returns></returns>
        public IEnumerable<ChamberSpecificValues> Load(string MACAddress)
        {
            List<ChamberSpecificValues> result = new List<ChamberSpecificValues>();

            // A null or empty MAC address returns an empty list without reading anything.
            if (! String.IsNullOrEmpty(MACAddress))
            {
                ChamberSpecificValues target;
                foreach (string ModbusValue in optionsRepository.ListAllSectionsOfFile(LocalPaths.ChambersFolder, MACAddress))
                {
                    // Make sure only the 0xXXXX sections are matched, not the whole ini file
                    if (CANIDstructure.IsMatch(ModbusValue))
                    {
                        target = new ChamberSpecificValues();

                        // Mirrors Save, looking up each property name as a key in the matched
                        // section.
                        foreach (System.Reflection.PropertyInfo prop in typeof(ChamberSpecificValues).GetProperties())
                        {
                            // set Modbusaddress separately
                            if (prop.Name == "ModbusAddress")
                            {
                                prop.SetValue(target, ModbusValue, null);
                            }
                            else
                            {
                                try
                                {
                                    // Convert.ChangeType turns the stored text into the property's
                                    // type, for example "12.5" into a float. A missing or
                                    // unparsable entry throws, which is swallowed, so only that
                                    // property keeps its default while the rest still load.
                                    prop.SetValue(target, Convert.ChangeType(optionsRepository.ReadSetting(LocalPaths.ChambersFolder, MACAddress, ModbusValue, prop.Name), prop.PropertyType), null);
                                }
                                catch { }   // Do nothing -> Values have been entered by hand and might be wrong. Since we cannot tell which Value is the correct one, just leave it.
                            }
                        }
                        result.Add(target);
                    }
                }
            }
            return result;
        }

        #endregion

        #region Chamber specific

        IChamberAccessRepository _chamberAccess;
        Thread _workerThread;
        /// <summary>
        /// Reads values from the chamber's ini file on a worker thread.
        /// The results will be passed with the ReadFinished event.
        /// </summary>
        public void ReadMB2ValuesFromChamber(ChamberData chamber)
        {
            // Each call starts a new thread and replaces the reference in _workerThread. The
            // method returns at once, and results arrive only through ReadFinished.
            _workerThread = new Thread(() => ReadMB2ChamberValuesWork(chamber));
            _workerThread.Start();
        }

        private void ReadMB2ChamberValuesWork(ChamberData chamber)
        {
            List<ChamberSpecificValues> ListCollection = new List<ChamberSpecificValues>();

            // Each entry of the TimeProgram section names another section of the same file, which
            // BuildSettings reads field by field.
            foreach (string ModbusValue in optionsRepository.ReadCompleteSection(chamber.PathIni, "TimeProgram"))
            {
                ListCollection.Add(BuildSettings(ModbusValue, chamber.PathIni));                    
            }

            OnReadFinished(new ValueReadEventArgs(){isSuccesful = true, ListSettings = ListCollection});
        }

        /// <summary>
        /// Helper to build the settings of one value from the chamber's ini file.
        /// </summary>
        private ChamberSpecificValues BuildSettings(string ModbusValue, string PathIni)
        {
            // The MODBusWriteSP key of the value's section becomes the address that Save and Load
            // later use as the section name.
            string modbusAddress = optionsRepository.ReadMB2Setting(PathIni, ModbusValue, "MODBusWriteSP");

            string displayName = optionsRepository.ReadMB2Setting(PathIni, ModbusValue, "ValueTextEN");

            float StdValue;
            // Parsing uses the invariant culture, so "12.5" parses but "12,5" does not. A failed
            // TryParse leaves 0, so a missing default or limit becomes 0 rather than an error.
            Single.TryParse(optionsRepository.ReadMB2Setting(PathIni, ModbusValue, "ValueDefault"), NumberStyles.Float, CultureInfo.InvariantCulture, out StdValue);

            float tmpLowLimit;
            Single.TryParse(optionsRepository.ReadMB2Setting(PathIni, ModbusValue, "LimitLow"), NumberStyles.Float, CultureInfo.InvariantCulture, out tmpLowLimit);

            float tmphighLimit;
            Single.TryParse(optionsRepository.ReadMB2Setting(PathIni, ModbusValue, "LimitHigh"), NumberStyles.Float, CultureInfo.InvariantCulture, out tmphighLimit);

            int UnitType;
            string UnitTypeString = optionsRepository.ReadMB2Setting(PathIni, ModbusValue, "UnitType");
            if (Enums.BEnums.ValueByName(typeof(Converter.Units.BConverterUnits.enUnitCANID), UnitTypeString, out UnitType))
            {
                UnitType = Convert.ToInt32(Converter.Units.BConverterUnits.enUnitCANID.UKN);
            }
            
            ChamberSpecificValues result = new ChamberSpecificValues()
            {
                ModbusAddress = modbusAddress,
                DisplayName = displayName,
                StandardValue = StdValue,
                LimitLow = tmpLowLimit,
                LimitHigh = tmphighLimit,
                Unit = UnitType
            };
            return result;
        }

        /// <summary>
        /// Turns a CAN ID into a folder path. For "ID0x12345678" the text after the marker is
        /// "12345678", giving main directory "12300000", sub directory "12345600" and the result
        /// "/CANIDH_INI/12300000/12345600/". Input without the marker returns an empty string.
        /// </summary>
        private string BuildCanIDIniPath(string canID)
        {
            string retVal = string.Empty;

            const string CANIDIdentifier = @"ID0x";

            string tmpString = string.Empty;

            if (canID.Contains(CANIDIdentifier))
            {
                tmpString = canID.Remove(canID.IndexOf(CANIDIdentifier), CANIDIdentifier.Length);
            }

            if (tmpString != string.Empty)
            {
                // Needs at least seven characters after the marker, because these Substring calls
                // read up to seven and throw on shorter text.
                string MainDir = tmpString.Substring(0, 3) + @"00000";       // 00m00000
                string SubDir = tmpString.Substring(0, 6) + @"00";           // 00mmmm00
                string IntimateDir = tmpString.Substring(0, 7) + @"0.ini";  // 00mmmmm0.ini

                retVal = @"/CANIDH_INI/" + MainDir + "/" + SubDir + "/";
            }

            return retVal;
        }

        private void OnReadFinished(ValueReadEventArgs e)
        {
            // With no subscribers the read result is simply dropped.
            if (ReadFinished != null)
            {
                ReadFinished(this, e);
            }
        }
        #endregion


        #endregion
    }

    /// <summary>
    /// Carries the result of a chamber read. isSuccesful starts false and is set true by the read
    /// worker when it finishes.
    /// </summary>
    public class ValueReadEventArgs : EventArgs
    {
        public bool isSuccesful = false;
        public List<ChamberSpecificValues> ListSettings;
    }
}
