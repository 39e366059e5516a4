using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Binder.CustomControls;
using Binder.fDORRIRIO.DeviceSelect;
using Binder.fDORRIRIO.ProgNoAsk;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;
using Binder.ZALRONORProgramEditorTime.GUI;
using Binder.ZALRONORProgramEditorTime.Logic;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    // FormMain as Program.Main makes it, on the X display (DISPLAY=:99); its Shown handler (the device dialog) is left out,
    // the chamber's values are handed to Initialize as the start does; dialogs are answered as in ControllerLinkTests.
    public class FormMainTests : IClassFixture<ControllerStub>, IDisposable
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string[] LineEvents = { "Add", "Remove", "CopyToClipboard", "InsertFromClipboard", "PasteFromClipboard" };
        readonly ControllerStub stub;
        readonly FormMain form = new FormMain();

        public FormMainTests(ControllerStub stub)
        {
            this.stub = stub;
            form.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "HandleStartup");
            form.Show();
            Set("_chamberData", new ChamberData { Chambertype = "KMF", COMPort = stub.Device, PathIni = ControllerStub.Ini });
            Call("Initialize", (object)new[] {
                new ChamberSpecificValues { ModbusAddress = "0x1100", DisplayName = "Temperature", StandardValue = 293.15f, LimitLow = 233.15f, LimitHigh = 453.15f, Unit = Units.Temperature.Identifier },
                new ChamberSpecificValues { ModbusAddress = "0x1102", DisplayName = "Humidity", StandardValue = 50f, LimitLow = 10f, LimitHigh = 98f, Unit = Units.HumidityRelative.Identifier } });
            Application.DoEvents();
        }

        public void Dispose()
        {
            // TableControl's line events are static: the next tests' tables must not reach this form
            foreach (string name in LineEvents)
            {
                EventInfo e = typeof(TableControl).GetEvent("EventCellLine" + name);
                e.RemoveEventHandler(null, Delegate.CreateDelegate(e.EventHandlerType, form, "TableControl_EventCellLine" + name));
            }
            if (!form.IsDisposed) Set("UnsavedChanges", false);
            form.Dispose();
        }

        object Call(string name, params object[] args) { return typeof(FormMain).GetMethod(name, Any).Invoke(form, args); }
        void Click(string menuHandler) { Call(menuHandler, null, EventArgs.Empty); }
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        T Get<T>(string name) { PropertyInfo p = typeof(FormMain).GetProperty(name, Any); return p != null ? (T)p.GetValue(form) : Field<T>(form, name); }
        void Set(string name, object value)
        {
            PropertyInfo p = typeof(FormMain).GetProperty(name, Any);
            if (p != null) p.SetValue(form, value); else typeof(FormMain).GetField(name, Any).SetValue(form, value);
        }
        BObservableCollection<BinderRow> Rows { get { return Get<BObservableCollection<BinderRow>>("_BinderRow"); } }
        bool[][] Tracks { get { return Get<bool[][]>("gl_blTrack"); } }
        object Table(string address) { return Field<object>(Get<Dictionary<string, DiagramTableControl>>("_dictionaryDiagramTableControls")[address], "Table"); }
        DataGridView Grid(string address) { return Field<DataGridView>(Table(address), "doubleBufferedDataGrid1"); }
        void TableMenu(string address, string item, int row)
        {
            Grid(address).CurrentCell = Grid(address)[0, row];
            Field<ToolStripMenuItem>(Table(address), item).PerformClick();
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mb2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static void OnDialog<T>(Action<T> act) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                Application.Idle -= idle;
                act(dialog);
            };
            Application.Idle += idle;
        }

        static void Press(Form dialog, string button) { ((Button)dialog.Controls.Find(button, true)[0]).PerformClick(); }

        static void ProgramNumber(int number)
        {
            OnDialog<BfMB2ProgNoAsk>(f => { ((NumericUpDown)f.Controls.Find("nudProgNo", true)[0]).Value = number; Press(f, "btOK"); });
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(done());
        }

        [Fact]
        public void NewAsksToSaveThenChoosesTheChamberAgainAndStartsADefaultProgram()
        {
            TabControl temperature = Get<TabControl>("temperatureTabControl"), others = Get<TabControl>("tabControl1");
            Rows[0].Value["0x1100"] = 300f;
            OnDialog<SaveFilePrompt>(f => Press(f, "buttonDiscard"));
            for (int i = 0; i < 2; i++) // the second time the config is read again, as by New after the start
            {
                OnDialog<BfMB2DeviceSelect>(f =>
                {
                    f.Controls.Find("tbIP", true)[0].Text = "127.0.0.1";
                    f.Controls.Find("tbPort", true)[0].Text = stub.Port.ToString();
                    f.Controls.Find("tbMAC", true)[0].Text = ControllerStub.MAC;
                    Press(f, "btOK");
                });
                Click("menuFileNew_Click");
                WaitFor(() => temperature.TabPages.Count == 1);
            }

            Assert.Equal(new[] { "Temperature [°C]", "Humidity [%rH]" }, new[] { temperature.TabPages[0].Text, others.TabPages[0].Text });
            Assert.All(Rows, r => Assert.Equal(293.15f, r.Value["0x1100"]));
            Assert.Equal(new[] { Rows.Count, Rows.Count }, new[] { Tracks.Length, Grid("0x1100").RowCount });
            Assert.False(Get<bool>("UnsavedChanges"));
            Assert.Equal("Chamber: KMF", Get<ToolStripStatusLabel>("toolStripChamberLabel").Text);
        }

        [Fact]
        public void SaveWritesToTheLastFolderAndOpenBringsRowsTracksAndNameBack()
        {
            string folder = NewFolder();
            Rows[1].Value["0x1100"] = 333.15f;
            Rows[2].Time = 90;
            Tracks[1][4] = true;
            Set("LastUsedPath", folder);
            Set("ActualProgramName", "Form test");
            Assert.True((bool)Call("Save"));
            Assert.False(Get<bool>("UnsavedChanges"));

            int count = Rows.Count;
            Rows[1].Value["0x1100"] = 253.15f;
            Rows.RemoveAt(count - 1);
            Tracks[1][4] = false;
            Set("ActualProgramName", "");
            Call("OpenProgram", folder);

            Assert.Equal(count, Rows.Count);
            Assert.Equal(new object[] { 333.15f, 90, true }, new object[] { Rows[1].Value["0x1100"], Rows[2].Time, Tracks[1][4] });
            Assert.StartsWith("Form test - MB2 Program Editor", form.Text);
            Assert.False(Get<bool>("UnsavedChanges"));
        }

        [Fact]
        public void AttachAppendsTheRowsAndTracksOfAnotherProgram()
        {
            string folder = NewFolder();
            var rows = new BObservableCollection<BinderRow> { new BinderRow { Time = 60 }, new BinderRow { Time = 120 } };
            bool[][] tracks = { new bool[16], new bool[16] };
            tracks[1][15] = true;
            new BinderRowManager().Save(rows, folder, "Attached", new[] { "0x1100", "0x1102" }, tracks);
            Tracks[0][0] = true;
            int count = Rows.Count;

            Call("AttachProgram", folder);

            Assert.Equal(new[] { 3600, 60, 120 }, Rows.Skip(count - 1).Select(r => r.Time));
            Assert.Equal(count + 2, Tracks.Length);
            Assert.True(Tracks[0][0] && Tracks[count + 1][15]);
            Assert.True(Get<bool>("UnsavedChanges"));
        }

        [Fact]
        public void ClosingWithUnsavedChangesStaysOnCancelAndSavesOnSave()
        {
            string folder = NewFolder();
            Rows[0].Time = 60;
            OnDialog<SaveFilePrompt>(f => Press(f, "buttonCancel"));
            form.Close();
            Assert.False(form.IsDisposed);

            Set("LastUsedPath", folder);
            OnDialog<SaveFilePrompt>(f => Press(f, "buttonSave"));
            form.Close();
            Assert.True(form.IsDisposed);
            bool[][] tracks;
            Assert.Equal(60, new BinderRowManager().Load(folder, new[] { "0x1100", "0x1102" }, out tracks)[0].Time);
        }

        [Fact]
        public void UndoAndRedoTakeBackAndRepeatTableEdits()
        {
            int count = Rows.Count;
            Grid("0x1100")["Value", 1].Value = "50";
            TableMenu("0x1102", "belowToolStripMenuItem", 2);
            Assert.Equal(new object[] { 323.15, count + 1 }, new object[] { Math.Round(Rows[1].Value["0x1100"], 2), Rows.Count });

            Click("HandleMenuItemUndoClicked");
            Assert.Equal(count, Rows.Count);
            Click("HandleMenuItemUndoClicked");
            Assert.Equal(293.15f, Rows[1].Value["0x1100"]);
            Click("HandleMenuItemRedoClicked");
            Assert.Equal(323.15, Rows[1].Value["0x1100"], 2);
        }

        [Fact]
        public void UndoAndRedoOfRowsMoveTheirTracksAlong()
        {
            int count = Rows.Count;
            Tracks[0][0] = Tracks[1][15] = true;
            TableMenu("0x1100", "deleteToolStripMenuItem", 0);
            TableMenu("0x1100", "addAboveToolStripMenuItem", 0);
            Tracks[0][3] = true;

            Click("HandleMenuItemUndoClicked");
            Click("HandleMenuItemUndoClicked");
            Assert.Equal(new object[] { count, true, true }, new object[] { Tracks.Length, Tracks[0][0], Tracks[1][15] });
            Click("HandleMenuItemRedoClicked");
            Click("HandleMenuItemRedoClicked");
            Assert.Equal(new object[] { count, true, true }, new object[] { Tracks.Length, Tracks[0][3], Tracks[1][15] });
            Set("LastUsedPath", NewFolder());
            Assert.True((bool)Call("Save"));
        }

        [Fact]
        public void FunctionsOnOffSetsTheSegmentsTracksOnOkOnly()
        {
            OnDialog<FunctionOnOff>(f => { ((DataGridView)f.Controls.Find("dataGridView1", true)[0])[3, 1].Value = true; Press(f, "buttonAccept"); });
            Click("menueFunctionOnOff_Click");
            OnDialog<FunctionOnOff>(f => { ((DataGridView)f.Controls.Find("dataGridView1", true)[0])[5, 2].Value = true; Press(f, "buttonCancel"); });
            Click("menueFunctionOnOff_Click");

            Assert.Equal(new[] { true, false }, new[] { Tracks[1][3], Tracks[2][5] });
            Assert.True(Get<bool>("UnsavedChanges"));
        }

        [Fact]
        public void ProgramSentToTheChamberComesBackAndIsDeleted()
        {
            Rows[0].Value["0x1100"] = 313.15f;
            Rows[1].Value["0x1102"] = 85.5f;
            Rows[2].Repeats = -1;
            Rows[2].Mode = 1;
            Tracks[1][4] = true;
            Set("ActualProgramName", "Form test");
            Set("UnsavedChanges", false);
            ProgramNumber(4);
            Click("menuSendProgram_Click");
            Assert.Equal(-1, Rows[2].Repeats);

            Action change = () => { Rows[0].Value["0x1100"] = 253.15f; Tracks[1][4] = false; Set("ActualProgramName", "Other"); Set("UnsavedChanges", false); };
            change();
            Grid("0x1100")["Value", 1].Value = "50";
            Set("LastUsedPath", NewFolder());
            Set("UnsavedChanges", false);
            ProgramNumber(4);
            Click("menuGetProgram_Click");
            Assert.Equal(new object[] { 313.15f, 85.5f, -1, 1, true }, new object[] { Rows[0].Value["0x1100"], Rows[1].Value["0x1102"], Rows[2].Repeats, Rows[2].Mode, Tracks[1][4] });
            Assert.StartsWith("Form test - ", form.Text);
            // the got program is a new one: no undo into the old rows, no silent Save over the old folder
            Assert.Equal(new object[] { false, "" }, new object[] { Get<CommandManager>("_commandManager").UndoAvailable(), Get<string>("LastUsedPath") });

            ProgramNumber(4);
            Click("menuDeleteProgram_Click");
            change();
            ProgramNumber(4);
            Click("menuGetProgram_Click"); // the slot is empty: the program in the window stays
            Assert.Equal(new object[] { 253.15f, false }, new object[] { Rows[0].Value["0x1100"], Tracks[1][4] });
            Assert.StartsWith("Other - ", form.Text);
        }

        [Fact]
        public void ProgramSentWithoutANameComesBack()
        {
            Rows[0].Time = 60;
            Set("UnsavedChanges", false);
            ProgramNumber(5);
            Click("menuSendProgram_Click");
            Rows[0].Time = 120;
            Set("UnsavedChanges", false);
            ProgramNumber(5);
            Click("menuGetProgram_Click");
            Assert.Equal(60, Rows[0].Time);
        }

        [Fact]
        public void TemperatureUnitChosenOnTheTabIsShownInTabAndTableAndKeptInKelvin()
        {
            TabControl tabs = Get<TabControl>("temperatureTabControl");
            OnDialog<SelectTemperatureUnitPrompt>(f => { ((RadioButton)f.Controls.Find("radioFahrenheit", true)[0]).Checked = true; Press(f, "buttonAccept"); });
            Call("OpenTemperatureValueConverterMenu", tabs, EventArgs.Empty);

            Assert.Equal("Temperature [°F]", tabs.SelectedTab.Text);
            Assert.Equal("68.00", Grid("0x1100")["Value", 0].Value);
            Grid("0x1100")["Value", 0].Value = "212";
            Assert.Equal(373.15, Rows[0].Value["0x1100"], 2);
        }

        [Fact]
        public void RowsAddedRemovedAndPastedInTheTableCarryTheirTracks()
        {
            int count = Rows.Count;
            Tracks[1][2] = true;
            TableMenu("0x1100", "addAboveToolStripMenuItem", 1);
            Assert.Equal(new object[] { count + 1, count + 1, false, true }, new object[] { Rows.Count, Tracks.Length, Tracks[1][2], Tracks[2][2] });
            TableMenu("0x1102", "deleteToolStripMenuItem", 0);
            Assert.Equal(new object[] { count, count, true }, new object[] { Rows.Count, Tracks.Length, Tracks[1][2] });

            TableMenu("0x1100", "copyToolStripMenuItem", 1);
            TableMenu("0x1100", "pasteToolStripMenuItem", 3);
            Assert.True(Tracks[3][2]);
            TableMenu("0x1100", "insertToolStripMenuItem", 2);
            Assert.Equal(new object[] { count + 1, count + 1, true, false, true }, new object[] { Rows.Count, Tracks.Length, Tracks[2][2], Tracks[3][2], Tracks[4][2] });
        }
    }
}
