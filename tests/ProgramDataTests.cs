using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Binder.Ini.LowLevel;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;
using Binder.ZALRONORProgramEditorTime.Logic;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    public class ProgramDataTests
    {
        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mb2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static BinderRow Row(int time, float temperature, float humidity, int section, int repeats, int mode)
        {
            BinderRow row = new BinderRow { Time = time, Section = section, Repeats = repeats, Mode = mode };
            row.Value.Add("0x1100", temperature); row.ToleranceMin.Add("0x1100", -1.5f); row.ToleranceMax.Add("0x1100", 2.25f);
            row.Value.Add("0x1102", humidity); row.ToleranceMin.Add("0x1102", -5f); row.ToleranceMax.Add("0x1102", 5f);
            return row;
        }

        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void SavedProgramFolderOpensWithTheSameRowsAndTracks(string culture)
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try { SaveAndOpen(); }
            finally { Thread.CurrentThread.CurrentCulture = before; }
        }

        static void SaveAndOpen()
        {
            string folder = NewFolder();
            string[] valueNames = { "0x1100", "0x1102" };
            var rows = new BObservableCollection<BinderRow> { Row(3600, 293.15f, 50f, 0, -1, 0), Row(90, 333.15f, 85.5f, 1, 0, 1), Row(7200, 1253.15f, 10f, 2, 3, 0) };
            bool[][] tracks = { new bool[16], new bool[16], new bool[16] };
            tracks[0][0] = tracks[1][15] = tracks[2][7] = true;

            BinderRowManager manager = new BinderRowManager();
            Assert.False(manager.programExists(folder));
            manager.Save(rows, folder, "Climate test", valueNames, tracks);

            Assert.True(manager.programExists(folder));
            Assert.Equal("Climate test", manager.ReadProgramName(folder));
            bool[][] loadedTracks;
            var loaded = manager.Load(folder, valueNames, out loadedTracks);

            Assert.Equal(3, loaded.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                Assert.Equal(new object[] { rows[i].Time, rows[i].Section, rows[i].Repeats, rows[i].Mode }, new object[] { loaded[i].Time, loaded[i].Section, loaded[i].Repeats, loaded[i].Mode });
                foreach (string name in valueNames)
                {
                    Assert.Equal(rows[i].Value[name], loaded[i].Value[name], 2);
                    Assert.Equal(rows[i].ToleranceMin[name], loaded[i].ToleranceMin[name], 2);
                    Assert.Equal(rows[i].ToleranceMax[name], loaded[i].ToleranceMax[name], 2);
                }
                Assert.Equal(tracks[i], loadedTracks[i]);
            }
            Assert.True(File.Exists(Path.Combine(folder, "0x1100.tpg")) && File.Exists(Path.Combine(folder, "0x1126.tpg")));
            new Binder.ZALRONORProgramEditorTime.DataAccess.BFileIOProgramRepository().DeleteProgram(folder, valueNames);
            Assert.False(Directory.Exists(folder)); // the track file goes with the program, then the empty folder
        }

        [Fact]
        public void OptionsFileIsWrittenWithDefaultsAndReadBack()
        {
            string ini = Path.Combine(LocalPaths.ExecutionFolder, "MB2ProgramEditorTime.ini");
            File.Delete(ini);
            IniManager manager = new IniManager();
            manager.InitializeProgramEditorTimeOptionsFile();
            Assert.True(File.Exists(ini));

            manager.ReadCommonOptions();
            Assert.Equal(new[] { 10, 3600, 36000, 0 }, new[] { manager.NumberOfObjects, manager.StandardTimeInSeconds, manager.HoursInView, manager.RampOrStepMode });
            DiagramTableData temperature = manager.ReadOptionsForUnit((int)Binder.Converter.Units.BConverterUnits.enUnitCANID.Temperature);

            new BIniLowLevel().WriteValue(ini, "Config", "NumberOfSegments", "4");
            new BIniLowLevel().WriteValue(ini, "Config", "StdMode", "not a number");
            manager.ReadCommonOptions();
            Assert.Equal(4, manager.NumberOfObjects);
            Assert.Equal(0, manager.RampOrStepMode);
            Assert.Equal(Units.Temperature.Graphcolor, temperature.GraphColor);
            File.Delete(ini);
        }

        [Fact]
        public void ChamberValuesAreBuiltFromTheConfigIniAndCachedByMac()
        {
            string configIni = Path.Combine(NewFolder(), "MAC-00-80-A3-00-00-01.ini");
            File.WriteAllText(configIni, "[Common]\r\nChamberType=KMF\r\n[TimeProgram]\r\nEnable=1\r\nAV0=Value1\r\nAV1=Value2\r\n"
                + "[Value1]\r\nMODBusWriteSP=0x1100\r\nValueTextEN=Temperature\r\nValueDefault=293.15\r\nLimitLow=233.15\r\nLimitHigh=453.15\r\nUnitType=Temperature\r\n"
                + "[Value2]\r\nMODBusWriteSP=0x1102\r\nValueTextEN=Humidity\r\nValueDefault=50\r\nLimitLow=10\r\nLimitHigh=98\r\nUnitType=NoSuchUnit\r\n");
            ChamberData chamber = new ChamberData { IP = "127.000.000.001", Port = "10001", MACAddress = "00-80-A3-00-00-01", Chambertype = "KMF", Controllertype = "DORRIRIO", Comtype = "DORRIRIO TCP/IP", ProgramController = "1", COMPort = "IP:127.000.000.001 Port:10001 MAC:00-80-A3-00-00-01", PathIni = configIni };

            ChamberSpecificValueManager values = new ChamberSpecificValueManager();
            ValueReadEventArgs read = null;
            ManualResetEvent done = new ManualResetEvent(false);
            values.ReadFinished += (s, e) => { read = e; done.Set(); };
            values.ReadMB2ValuesFromChamber(chamber);
            Assert.True(done.WaitOne(5000));
            Assert.True(read.isSuccesful);
            Assert.Equal(new[] { "0x1100 Temperature 293.15 233.15 453.15 1", "0x1102 Humidity 50 10 98 " + (int)Binder.Converter.Units.BConverterUnits.enUnitCANID.UKN },
                read.ListSettings.Select(v => string.Join(" ", v.ModbusAddress, v.DisplayName, v.StandardValue, v.LimitLow, v.LimitHigh, v.Unit)));

            values.Save(chamber.MACAddress, read.ListSettings);
            Assert.Equal(read.ListSettings.Select(v => v.ModbusAddress + v.DisplayName + v.LimitHigh + v.Unit),
                values.Load(chamber.MACAddress).Select(v => v.ModbusAddress + v.DisplayName + v.LimitHigh + v.Unit));

            ChamberDataManager chambers = new ChamberDataManager();
            chambers.Save(chamber);
            ChamberData cached = chambers.Load().OfType<ChamberData>().Single(c => c.MACAddress == chamber.MACAddress);
            Assert.Equal(new[] { chamber.Chambertype, chamber.Controllertype, chamber.Comtype, chamber.ProgramController }, new[] { cached.Chambertype, cached.Controllertype, cached.Comtype, cached.ProgramController });

            // another chamber's file that cannot be read (held open by someone) costs only that chamber
            string other = Path.Combine(LocalPaths.ChambersFolder, "00-80-A3-00-00-02.ini");
            File.WriteAllText(other, "[ChamberData]\r\nChambertype=KMF\r\n");
            using (new FileStream(other, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.Contains(chambers.Load().OfType<ChamberData>(), c => c.MACAddress == chamber.MACAddress);
            File.Delete(other);
        }

        [Fact]
        public void DictionaryTakesANullValue()
        {
            BObservableDictionary<string, string> names = new BObservableDictionary<string, string>();
            names["a"] = null;
            names["a"] = "x";
            names["a"] = null;
            Assert.Null(names["a"]);
        }

        [Fact]
        public void RowKeepsValuesInsideTheirLimitsAndTolerancesInside99999()
        {
            BinderRow.SetValueLimits("0x9000", 233.15f, 453.15f);
            BinderRow row = new BinderRow();
            row.Value.Add("0x9000", 300f); row.ToleranceMin.Add("0x9000", 0f); row.ToleranceMax.Add("0x9000", 0f);

            row.Value["0x9000"] = 500f;
            Assert.Equal(453.15f, row.Value["0x9000"]);
            row.Value["0x9000"] = 100f;
            Assert.Equal(233.15f, row.Value["0x9000"]);
            row.ToleranceMin["0x9000"] = -123456f;
            row.ToleranceMax["0x9000"] = 123456f;
            Assert.Equal(new[] { -99999f, 99999f }, new[] { row.ToleranceMin["0x9000"], row.ToleranceMax["0x9000"] });
        }
    }
}
