/*
 * Keeps the editor's general options in an ini file in the execution folder.
 * InitializeProgramEditorTimeOptionsFile creates that file with default values only when it is
 * missing: a Config section plus one section per unit found by reflection on Units.
 * ReadCommonOptions then loads the Config values into the backing fields behind the read-only
 * properties, replacing any unreadable entry with a built-in default. ReadOptionsForUnit reads one
 * unit's section into a DiagramTableData, falling back to fixed bounds and the unit's own colour.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;

using Binder.ZALRONORProgramEditorTime.DataAccess;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class IniManager
    {
        /// <summary>
        /// Base name of the settings file. It holds a "Config" section and one section per unit
        /// symbol.
        /// </summary>
        private const string ZALRONORProgramEditorTimeIni = "MB2ProgramEditorTime";

        #region Properties

        /// <summary>
        /// Backing fields hold the defaults until ReadCommonOptions overwrites them directly
        /// through its out parameters.
        /// </summary>
        private int _numberOfObjects = 10;
        public int NumberOfObjects
        {
            get
            {
                return _numberOfObjects;
            }
            private set
            {
                _numberOfObjects = value;
            }
        }

        private int _standardTimeInSeconds = 3600;
        public int StandardTimeInSeconds
        {
            get
            {
                return _standardTimeInSeconds;
            }
            private set
            {
                _standardTimeInSeconds = value;
            }
        }

        private int _mode;
        public int RampOrStepMode
        {
            get
            {
                return _mode;
            }
            private set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// Backs HoursInView. ReadCommonOptions replaces it with the stored StdTimeSpanInView
        /// value.
        /// </summary>
        private int _stdTimeSpanInView = 10;
        public int HoursInView
        {
            get
            {
                return _stdTimeSpanInView;
            }
            private set
            {
                _stdTimeSpanInView = value;
            }
        }
        #endregion

        IOptionsRepository iniRepository;

        public IniManager()
        {
            iniRepository = new OptionsIniRepository();
        }

        /// <summary>
        /// Initializes the configuration file.
        /// Checks if the settings file exists, if not it will be created
        /// </summary>
        public void InitializeProgramEditorTimeOptionsFile()
        {
            // An existing file is left untouched so edited values survive; the defaults below are
            // written only into a newly created file.
            if (!iniRepository.CheckIfSettingsFileExists(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni))
            {
                iniRepository.CreateNewSettingsFile(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni);

                // standard values
                iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "NumberOfSegments", 10.ToString());
                iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "StdTimeInSeconds", 3600.ToString());
                iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "StdTimeSpanInView", 36000.ToString());
                iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "StdMode", Common.Mode.Step.ToString());

                // Scans the public static properties declared on Units. Each one whose value
                // implements iUnit gets a section named by its Symbol, holding its colour name and
                // its minT/maxT range.
                foreach (PropertyInfo property in typeof(Units).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (typeof(iUnit).IsAssignableFrom(property.GetValue(typeof(Units), null).GetType()))
                    {
                        iUnit unit = property.GetValue(typeof(Units), null) as iUnit;
                        iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, unit.Symbol, "Graphcolor", unit.Graphcolor.Name);
                        iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, unit.Symbol, "minT", unit.MinT.ToString());
                        iniRepository.WriteSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, unit.Symbol, "maxT", unit.MaxT.ToString());
                    }
                }

            }
        }

        /// <summary>
        /// Writes all the common options from the ini file into the program
        /// </summary>
        public void ReadCommonOptions()
        {
            // TryParse writes straight into the backing field and sets 0 on failure, which this
            // branch replaces with the default. For example, "abc" or a missing file yields 10.
            if (!int.TryParse(iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "NumberOfSegments"), out _numberOfObjects))
            {
                _numberOfObjects = 10;
            }

            if (!int.TryParse(iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "StdTimeInSeconds"), out _standardTimeInSeconds))
            {
                _standardTimeInSeconds = 3600;
            }

            // Initialize stores StdMode as Common.Mode.Step.ToString(), and it is read back here
            // as an int.
            if (!int.TryParse(iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "StdMode"), out _mode))
            {
                _mode = Common.Mode.Step;
            }

            if (!int.TryParse(iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, "Config", "StdTimeSpanInView"), out _stdTimeSpanInView))
            {
                _stdTimeSpanInView = (36000); // 10h in seconds
            }
        }

        /// <summary>
        /// Reads the specific unit configuration from the ini file
        /// </summary>
        public DiagramTableData ReadOptionsForUnit(int unitIdentifier)
        {
            // The unit's Symbol selects the section, the same key that Initialize wrote.
            iUnit unit = Units.GetUnitByIdentifier(unitIdentifier);

            float min;
            // Parsing without a culture uses the current culture, matching the plain ToString()
            // used when the value was written.
            if (!float.TryParse(iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, unit.Symbol, "minT"), out min))
            {
                // Missing or unparsable bounds widen to -99999 and 99999.
                min = -99999;
            }

            float max;
            if (!float.TryParse(iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, unit.Symbol, "maxT"), out max))
            {
                max = 99999;
            }

            Color color;
            string iniColor = iniRepository.ReadSetting(LocalPaths.ExecutionFolder, ZALRONORProgramEditorTimeIni, unit.Symbol, "Graphcolor");
            if (!String.IsNullOrEmpty(iniColor))
            {
                // Colours are stored by name, such as "Red". An unknown name gives a colour with
                // IsKnownColor false, so the unit's built-in colour is used instead.
                color = Color.FromName(iniColor);
                if (!color.IsKnownColor)
                {
                    color = unit.Graphcolor;
                }
            }
            else
            {
                color = unit.Graphcolor;
            }

            return new DiagramTableData(min, max, color);
        }

    }
}
