using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Binder.CustomControls;
using Binder.CustomControls.Logic;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    // Controls need the X display (DISPLAY=:99).
    public class DiagramTableControlTests : IDisposable
    {
        readonly Form form = new Form { Size = new Size(1000, 380) };
        readonly BObservableCollection<BinderRow> rows = new BObservableCollection<BinderRow>();
        readonly DiagramTableControl control;

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // set up as FormMain.InitializeDiagramTable and FormMain.Initialize do (temperature in Kelvin)
        public DiagramTableControlTests()
        {
            BinderRow.SetDefaultSharedValues(3600, 0, 0, Mode.Step);
            BinderRow.SetDefaultTolerances("T", 0f, 0f);
            BinderRow.SetDefaultValue("T", 298.15f);
            BinderRow.SetValueLimits("T", 233.15f, 453.15f);
            control = new DiagramTableControl();
            control.ValueName = "T";
            control.Configuration.SystemBoarder = new Pen(Color.Black);
            control.YIndexLowerLimit = 233.15f;
            control.YIndexUpperLimit = 453.15f;
            control.YIndexUpperBoarder = 453.15f;
            control.YIndexLowerBoarder = 233.15f;
            control.TimespanInView = 36000;
            control.Configuration.GraphColor = new Pen(Color.Red, 2);
            control.MaximumRows = 100;
            control.RampModeStartValue = 298.15f;
            control.Database = rows;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            rows.RaiseEvents = false;
            for (int i = 0; i < 3; i++)
            {
                rows.Add(new BinderRow());
                rows[i].Value["T"] = 273.15f + 50 * i;
                rows[i].Mode = i % 2;
            }
            rows.RaiseEvents = true;
            rows.ResetBindings();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            foreach (string name in new[] { "_defaultValue", "_defaultToleranceMin", "_defaultToleranceMax", "_valueMinLimits", "_valueMaxLimits" })
                ((System.Collections.IDictionary)typeof(BinderRow).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove("T");
        }

        [Fact]
        public void DrawsTheProgramLineInTheGraphColour()
        {
            // Mono's DrawToBitmap draws no child controls: draw the diagram's panel itself
            Control panel = (Control)Field(Field(control, "Diagram"), "diagramPanel");
            using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
                int red = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
                Assert.True(red > 100, red + " red pixels");
            }
        }

        [Fact]
        public void TableEditsAreClampedUndoableAndAddOrRemoveRows()
        {
            object table = Field(control, "Table");
            DataGridView grid = (DataGridView)Field(table, "doubleBufferedDataGrid1");
            MacroCommand command = null;
            control.NewCommandCreated += (s, e) => command = ((DiagramTableControl)s).DiagramTableMacroCommand;
            int valueChanges = 0;
            control.TableValueChanged += (s, e) => valueChanges++;

            grid["Value", 1].Value = "500";
            Assert.Equal(453.15f, rows[1].Value["T"]);
            Assert.Equal(1, valueChanges);
            command.Undo();
            Assert.Equal(323.15f, rows[1].Value["T"]);
            grid["Mode", 1].Value = "Step";
            Assert.Equal(Mode.Step, rows[1].Mode);
            grid["Time", 1].Value = "2:30";
            grid["Time", 1].Value = "x";
            Assert.Equal(9000, rows[1].Time);
            Assert.Equal("02:30:00", grid["Time", 1].Value);

            int added = -1, removed = -1;
            TableControl.CellLineAddEventDelegate onAdd = n => added = n;
            TableControl.CellLineRemoveEventDelegate onRemove = n => removed = n;
            TableControl.EventCellLineAdd += onAdd;
            TableControl.EventCellLineRemove += onRemove;
            try
            {
                grid.CurrentCell = grid[0, 1];
                ((ToolStripMenuItem)Field(table, "belowToolStripMenuItem")).PerformClick();
                Assert.Equal(4, rows.Count);
                Assert.Equal(2, added);
                command.Undo();
                Assert.Equal(3, rows.Count);

                grid.CurrentCell = grid[0, 1];
                BinderRow second = rows[1];
                ((ToolStripMenuItem)Field(table, "deleteToolStripMenuItem")).PerformClick();
                Assert.Equal(2, rows.Count);
                Assert.Equal(1, removed);
                command.Undo();
                Assert.Same(second, rows[1]);
            }
            finally
            {
                TableControl.EventCellLineAdd -= onAdd;
                TableControl.EventCellLineRemove -= onRemove;
            }
        }

        [Fact]
        public void DraggingAPointOrASegmentLineSetsValueOrTimeUndoable()
        {
            object diagram = Field(control, "Diagram");
            BGraphic graphic = (BGraphic)Field(diagram, "Diagram");
            Control panel = (Control)Field(diagram, "diagramPanel");
            control.ValueConverter = new TemperatureConverter(); // shown in °C, the diagram works in Kelvin
            MacroCommand command = null;
            control.GraphReleased += (s, e) => command = ((DiagramTableControl)s).DiagramTableMacroCommand;
            Action<string, float, float> mouse = (name, x, y) => typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
            float valuesPerPixel = (graphic.YIndexUpperBoarder - graphic.YIndexLowerBoarder) / graphic.HeightOfView;
            Func<float, float> yOf = value => graphic.Base.Y - (value - graphic.YIndexLowerBoarder) / valuesPerPixel;

            // point of row 2 (373.15 K) first to 300 K, then above the diagram: the upper border
            float x = graphic.GetXvalueByObjNr(1);
            mouse("OnMouseDown", x, yOf(373.15f));
            mouse("OnMouseMove", x, yOf(300f));
            Assert.InRange(rows[2].Value["T"], 299f, 301f);
            mouse("OnMouseMove", x, -20);
            mouse("OnMouseUp", x, -20);
            Assert.Equal(453.15f, rows[2].Value["T"]);
            command.Undo();
            Assert.Equal(373.15f, rows[2].Value["T"]);

            // end line of segment 1 half an hour to the right, then left of its start: one second
            mouse("OnMouseDown", x, yOf(240f));
            mouse("OnMouseMove", x + (x - graphic.GetXvalueByObjNr(0)) / 2, yOf(240f));
            Assert.InRange(rows[1].Time, 5390, 5410);
            mouse("OnMouseMove", 1, yOf(240f));
            mouse("OnMouseUp", 1, yOf(240f));
            Assert.Equal(1, rows[1].Time);
            command.Undo();
            Assert.Equal(3600, rows[1].Time);
        }

        [Fact]
        public void DiagramTakesASecondValueNameAndAGrowingDatabase()
        {
            DiagramControl diagram = (DiagramControl)Field(control, "Diagram");
            BGraphic graphic = (BGraphic)Field(diagram, "Diagram");
            diagram.ValueNames.Add("H");
            graphic.PrepareDraw(0);
            rows.Add(new BinderRow());
            graphic.PrepareDraw(0);
            Assert.Equal(graphic.GetXvalueByObjNr(3), graphic.CoordinateSystem.Width);
            Assert.True(graphic.CoordinateSystem.Width > 0);
        }

        [Fact]
        public void ScalerFitsItsAxesBeforeTheViewHasASize()
        {
            BScaler scaler = new BScaler();
            Assert.True(System.Threading.Tasks.Task.Run(() => { scaler.TimespanInView = 7200; scaler.YIndexUpperBoarder = 500; }).Wait(5000));
            // a view so wide that one second takes more than 120 pixels
            BScaler wide = new BScaler { WidthOfView = 8000 };
            Assert.True(System.Threading.Tasks.Task.Run(() => wide.TimespanInView = 60).Wait(5000));
            Assert.Equal(1, wide.SecondsPerIndex);
        }

        [Fact]
        public void MoveRowCommandLeavesTheListAloneForAnIndexAtItsCount()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList { "a", "b", "c" };
            MoveRowCommand move = new MoveRowCommand(list, 0, 2);
            move.Do();
            Assert.Equal(new object[] { "b", "c", "a" }, list.ToArray());
            move.Undo();
            new MoveRowCommand(list, 0, 3).Do();
            new MoveRowCommand(list, 3, 0).Undo();
            Assert.Equal(new object[] { "a", "b", "c" }, list.ToArray());
        }

        [Fact]
        public void ClearedRowsAndRemovedValuesAreNoLongerObserved()
        {
            BObservableCollection<BinderRow> list = new BObservableCollection<BinderRow> { new BinderRow() };
            BinderRow row = list[0];
            int changes = 0;
            list.BPropertyChanged += (s, e) => changes++;
            list.Clear();
            row.Time = 60;
            Assert.Equal(0, changes);
            row.Value.CollectionChanged += (s, e) => changes++;
            row.Value.Remove("T");
            Assert.Equal(1, changes);
        }

        [Fact]
        public void TableTakesTheDatabaseAgainAndPastesWholeLines()
        {
            object table = Field(control, "Table");
            DataGridView grid = (DataGridView)Field(table, "doubleBufferedDataGrid1");
            int columns = grid.Columns.Count;
            control.Database = rows;
            Assert.Equal(columns, grid.Columns.Count);

            grid.CurrentCell = grid["Time", 1];
            Clipboard.SetText("02:00:00\r\n");
            ((ToolStripMenuItem)Field(table, "insertToolStripMenuItem")).PerformClick();
            Assert.Equal(4, rows.Count);
            Assert.Equal(7200, rows[1].Time);

            grid.CurrentCell = grid["Repeats", 0];
            Clipboard.SetText("99999999999");
            Assert.ThrowsAny<Exception>(() => ((ToolStripMenuItem)Field(table, "pasteToolStripMenuItem")).PerformClick());
            Assert.True(rows.RaiseEvents);
        }

        [Fact]
        public void TemperatureConverterShowsFahrenheitAndKeepsKelvin()
        {
            DataGridView grid = (DataGridView)Field(Field(control, "Table"), "doubleBufferedDataGrid1");
            control.ValueConverter = new TemperatureConverter { UsedUnit = TemperatureConverter.Fahrenheit };

            Assert.Equal("32.00", grid["Value", 0].Value);
            grid["Value", 0].Value = "212";
            Assert.Equal(373.15, rows[0].Value["T"], 2);
            Assert.Equal("212.00", grid["Value", 0].Value);
            grid["Value", 0].Value = "1000";
            Assert.Equal(453.15f, rows[0].Value["T"]);
        }

        [Fact]
        public void AxisPromptsTakeOnlyValidInput()
        {
            using (SetTimeInViewPrompt prompt = new SetTimeInViewPrompt(36000))
            {
                prompt.Show();
                Application.DoEvents();
                ((MaskedTextBox)Field(prompt, "maskedTextBox1")).Text = "02:00:00";
                ((Button)Field(prompt, "buttonAccept")).PerformClick();
                Assert.Equal(DialogResult.OK, prompt.DialogResult);
                Assert.Equal(7200, prompt.TimeSpanInView);
            }
            using (SetYValueBoardersPrompt prompt = new SetYValueBoardersPrompt(233.15f, 453.15f))
            {
                prompt.Show();
                ((TextBox)Field(prompt, "textBoxLower")).Text = "300";
                ((TextBox)Field(prompt, "textBoxUpper")).Text = "250";
                ((Button)Field(prompt, "buttonAccept")).PerformClick();
                Assert.Equal(DialogResult.None, prompt.DialogResult);
                ((TextBox)Field(prompt, "textBoxUpper")).Text = "400";
                ((Button)Field(prompt, "buttonAccept")).PerformClick();
                Assert.Equal(DialogResult.OK, prompt.DialogResult);
                Assert.Equal(300f, prompt.LowerBoarder);
                Assert.Equal(400f, prompt.UpperBoarder);
            }
        }
    }
}
