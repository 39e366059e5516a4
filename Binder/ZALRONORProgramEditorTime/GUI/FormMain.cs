/*
 * Runs the main editor window for a time program. The program is an ordered list of rows, each
 * with per-address setpoints, tolerances, a time, a target section, repeats and a mode. One
 * diagram-table control per chamber value shares these rows, and a parallel jagged array keeps 16
 * flags per row in step with them. At startup it asks for a device and reads that chamber's
 * values, either over the network when an IP is set or from a copy stored under the MAC address,
 * then builds one tab per value. Rows and flags are loaded from and saved to folders through the
 * row manager, or mapped to and from a program struct for transfer to the device. Table edits
 * become undoable commands; row add and remove events reshape the flag array, and undo or redo
 * replays the row commands so the flags follow their rows.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;
using Binder.ZALRONORProgramEditorTime.Logic;
using Binder.CustomControls;
using Binder.LogFile;
using Binder.Ini;
using Binder.Ini.LowLevel;
using Binder.Converter;
using Binder.List;
using Binder.DORRIRIO;
using Binder.DORRIRIO.Time;
using Binder.DORRIRIO.ProgIO;
using Binder.DORRIRIO.ProgIO.Common;
using Binder.MessageWindow;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    /// <summary>
    /// Main form. It owns the shared row collection, the flag array that runs parallel to it, the
    /// undo history and every diagram table. The constructor wires all events, and device selection
    /// starts once the form is shown.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// Stores the chamber data after the values have been read from a networked chamber.
        /// </summary>
        private readonly Logic.ChamberDataManager _chamberDataManager = new Logic.ChamberDataManager();
        /// <summary>
        /// Reads chamber-specific values from the chamber and announces the result through
        /// ReadFinished. It also loads and saves those values under the chamber's MAC address.
        /// </summary>
        private readonly Logic.ChamberSpecificValueManager _chamberSpecificValueManager = new Logic.ChamberSpecificValueManager();
        /// <summary>
        /// Supplies the editor options: standard time, ramp or step mode, number of initial rows,
        /// hours in view and the graph colour for each unit.
        /// </summary>
        private readonly Logic.IniManager _optionsManager = new Logic.IniManager();
        /// <summary>
        /// Holds the undo and redo history. It is cleared whenever a program is opened, attached,
        /// fetched or the editor is reinitialized, so old commands are never replayed against other
        /// rows.
        /// </summary>
        private readonly Logic.CommandManager _commandManager = new Logic.CommandManager();
        /// <summary>
        /// Loads and saves row folders, reads program names and checks whether a folder holds a
        /// program. Its transfer events drive the progress bar and the Chamber menu state.
        /// </summary>
        private readonly Logic.BinderRowManager _binderRowManager = new Logic.BinderRowManager();
        /// <summary>
        /// Holds one diagram table per ModbusAddress key. The key order of this dictionary is the
        /// list of value keys passed to every Load and Save, so keys must be unique.
        /// </summary>
        private readonly Dictionary<string, DiagramTableControl> _dictionaryDiagramTableControls = new Dictionary<string, DiagramTableControl>();
        private readonly Dictionary<string, string> _canIDByValuename = new Dictionary<string, string>();
        /// <summary>
        /// Row collection that every diagram table uses as its Database. Any change raised by it
        /// sets UnsavedChanges. Bulk changes switch RaiseEvents off and end with a single
        /// ResetBindings.
        /// </summary>
        private readonly BObservableCollection<BinderRow> _BinderRow = new BObservableCollection<BinderRow>();
        /// <summary>
        /// Table whose unit is temperature. It is the reference for scroll-size scaling when other
        /// tables become visible, and for the unit menu. If more than one temperature value exists,
        /// the last one registered is kept.
        /// </summary>
        private DiagramTableControl temperatureDiagramTable;
        /// <summary>
        /// Chamber description built during device selection. The Chamber menu and the Functions
        /// on/off dialog read it, so those handlers expect it to be set.
        /// </summary>
        private ChamberData _chamberData;

        /// <summary>
        /// Set by any change event of the row collection and by attach and flag edits. Save, SaveAs
        /// and the load paths clear it. When true, New, Open, Attach, Get, Send and closing first
        /// ask whether to save.
        /// </summary>
        private bool UnsavedChanges { get; set; }

        /// <summary>
        /// Holds one 16-element flag array per row. Index i belongs to row i of _BinderRow, so
        /// every row insert or removal must reshape this array the same way.
        /// </summary>
        private bool[][] gl_blTrack;
        /// <summary>
        /// Snapshot of every row's flags taken at copy time, indexed by the original row number,
        /// not by the position in the selection.
        /// </summary>
        private bool[][] gl_blTrack2Copy;
        /// <summary>
        /// Row numbers selected at copy time. Paste positions are computed relative to element 0.
        /// </summary>
        private int[] gl_i32TrackSelected;
        /// <summary>
        /// FIFO of flag arrays removed by row-remove events. PushToUndoStack and MoveTracks dequeue
        /// them in the same order that the removals happened.
        /// </summary>
        private readonly Queue<bool[]> gl_blTrackRemoved = new Queue<bool[]>();
        /// <summary>
        /// Maps each row-remove command to the flags its row had, so that undo or redo can restore
        /// those flags when it inserts the row again.
        /// </summary>
        private readonly Dictionary<Command, bool[]> gl_blTrackOfRemovedRow = new Dictionary<Command, bool[]>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripChamberLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripControllerLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.TabControl temperatureTabControl;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuEdit;
        private System.Windows.Forms.MenuItem menuChamber;
        private System.Windows.Forms.MenuItem menuGetProgram;
        private System.Windows.Forms.MenuItem menuSendProgram;
        private System.Windows.Forms.MenuItem menuDeleteProgram;
        private System.Windows.Forms.MenuItem menuFileNew;
        private System.Windows.Forms.MenuItem menuFileOpen;
        private System.Windows.Forms.MenuItem menuFileAttach;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuFileSave;
        private System.Windows.Forms.MenuItem menuFileSaveAs;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuFileExit;
        private System.Windows.Forms.MenuItem menuEditUndo;
        private System.Windows.Forms.MenuItem menuEditRedo;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menueFunctionOnOff;

        /// <summary>
        /// Folder used by Save. The setter enables the Save menu only for a non-empty path, so a
        /// fetched or new program must go through Save As first.
        /// </summary>
        private string LastUsedPath
        {
            get
            {
                return _lastUsedPath;
            }
            set
            {
                _lastUsedPath = value;

                menuFileSave.Enabled = true;

                if (string.IsNullOrEmpty(_lastUsedPath))
                {
                    menuFileSave.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Program name. The setter rebuilds the window title as "name - header - version", or
        /// "header - version" when the name is empty.
        /// </summary>
        private string ActualProgramName
        {
            get
            {
                return _actualProgramname;
            }
            set
            {
                _actualProgramname = value;

                if (_actualProgramname != String.Empty)
                {
                    this.Text = _actualProgramname + " - " + FormHeaders.MainForm + " - " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
                else
                {
                    this.Text = FormHeaders.MainForm + " - " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
            }
        }

        private string _actualProgramname = string.Empty;
        private string _lastUsedPath = string.Empty;

        #region Constructors...

        /// <summary>
        /// Constructor for the program.
        /// </summary>
        public FormMain()
        {
            // Creates the menu items and tab controls first, because the subscriptions below
            // attach handlers to them.
            InitializeComponent();
            this.Text = FormHeaders.MainForm + " - " + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Any edit raised by the collection marks the program as unsaved. Bulk loads switch
            // RaiseEvents off and clear the flag explicitly afterwards.
            _BinderRow.BPropertyChanged += HandleDatabasePropertyChanged;
            _BinderRow.BCollectionChanged += HandleDatabaseCollectionChanged;

            // The delete, copy and send completions share one handler, which only reports failure
            // and hides the progress bar.
            _binderRowManager.FileTransferProgressed += HandleFileTransferProgressed;
            _binderRowManager.DeleteProgramCompleted += HandleFileTransferCompleted;
            _binderRowManager.CopyProgramCompleted += HandleFileTransferCompleted;
            _binderRowManager.SendProgramCompleted += HandleFileTransferCompleted;
            _binderRowManager.GetProgramCompleted += HandleGetProgramCompleted;
            _binderRowManager.FTPManagerBusyChanged += HandleFTPManagerBusyChanged;
            _binderRowManager.ProgramListCreated += HandleProgramListCreated;

            // Device selection waits until the form has been shown, so the prompts appear over a
            // visible window. The closing handler can cancel the close.
            Shown += HandleStartup;
            FormClosing += HandleClosing;

            menuEditUndo.Click += HandleMenuItemUndoClicked;
            menuEditRedo.Click += HandleMenuItemRedoClicked;
            // Before the Edit menu opens, undo and redo are enabled according to what the command
            // manager holds.
            menuEdit.Popup += HandleEditStripMenuVisibleChanged;

            _chamberSpecificValueManager.ReadFinished += HandleStandardValuesRead;

            // Double-clicking the upper tab control opens the temperature unit choice.
            temperatureTabControl.DoubleClick += OpenTemperatureValueConverterMenu;

            // These events are reached through the TableControl type rather than an instance. Row
            // add, remove, copy and paste in the tables therefore update the form's flag array for
            // as long as the form exists.
            TableControl.EventCellLineAdd += new TableControl.CellLineAddEventDelegate(TableControl_EventCellLineAdd);
            TableControl.EventCellLineRemove += new TableControl.CellLineRemoveEventDelegate(TableControl_EventCellLineRemove);

            TableControl.EventCellLineCopyToClipboard += new TableControl.CellLineCopyToClipboardEventDelegate(TableControl_EventCellLineCopyToClipboard);
            TableControl.EventCellLineInsertFromClipboard += new TableControl.CellLineInsertFromClipboardEventDelegate(TableControl_EventCellLineInsertFromClipboard);
            TableControl.EventCellLinePasteFromClipboard += new TableControl.CellLinePasteFromClipboardEventDelegate(TableControl_EventCellLinePasteFromClipboard);
        }

        #endregion

        #region Private methods for working with programs...

        /// <summary>
        /// Opens / loads the selected bcp file and displays the program.
        /// </summary>
        /// <param name="folderPath">The selected folder path.</param>
        private void OpenProgram(string folderPath)
        {
            // Collects the value keys of the current tables in dictionary order. Load receives
            // them together with the folder.
            List<string> canIDs = new List<string>();

            foreach (string canID in _dictionaryDiagramTableControls.Keys)
            {
                canIDs.Add(canID);
            }
            #region SplitContainer..
            // Old rows are cleared, then notifications are switched off so that each added row
            // does not trigger its own refresh.
            _BinderRow.Clear();
            _BinderRow.RaiseEvents = false;

            // Load returns the rows and, through the out parameter, replaces the whole flag array
            // so it matches the new rows.
            foreach (BinderRow row in _binderRowManager.Load(folderPath, canIDs, out gl_blTrack))
            {
                _BinderRow.Add(row);
            }

            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();

            ActualProgramName = _binderRowManager.ReadProgramName(folderPath);

            // Undo history is dropped because the recorded commands refer to the rows that were
            // just replaced.
            _commandManager.Clear();
            UnsavedChanges = false;
            // Remembering the folder enables plain Save for this program.
            LastUsedPath = folderPath;

            #endregion;

        }

        /// <summary>
        /// Open and attach a new program to optaned dates
        /// </summary>
        /// <param name="folderPath">The selected folder path.</param>
        private void AttachProgram(string folderPath)
        {
            List<string> canIDs = new List<string>();

            foreach (string canID in _dictionaryDiagramTableControls.Keys)
            {
                canIDs.Add(canID);
            }
            #region SplitContainer..

            // Unlike OpenProgram, the existing rows are kept and the loaded rows are appended
            // after them.
            _BinderRow.RaiseEvents = false;

            bool[][] blTrackRead = null;

            foreach (BinderRow row in _binderRowManager.Load(folderPath, canIDs, out blTrackRead))
            {
                _BinderRow.Add(row);
            }

            // Appends the loaded flags after the current ones so flag indices still match row
            // indices. For example, 3 existing rows plus 2 loaded rows give flags 0–2 old and 3–4
            // new.
            gl_blTrack = AttachTrack(blTrackRead);

            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();

            _commandManager.Clear();
            // The combined program exists only in memory, so it counts as unsaved. LastUsedPath
            // keeps the earlier folder, so a later Save writes the combined rows there.
            UnsavedChanges = true;
            #endregion;

        }


        /// <summary>
        /// Saves the current program.
        /// </summary>
        private Boolean SaveAs()
        {
            // Asks for a folder and, if it already holds a program, whether to overwrite it. It
            // then asks for a name and saves. It returns true only after a save, so callers can
            // abort the pending action.
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = FolderBrowserDescriptions.Save;

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only a No answer aborts. Yes, or any other result from the prompt, continues
                    // to the name prompt.
                    if (_binderRowManager.programExists(folderBrowserDialog.SelectedPath))
                    {
                        using (YesNoPrompt prompt = new YesNoPrompt())
                        {
                            prompt.Text = FormHeaders.OverwritePrompt;
                            prompt.LabelText = PromptTexts.Overwrite;

                            DialogResult result = prompt.ShowDialog();

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    break;
                                case DialogResult.No:
                                    return false;
                            }
                        }
                    }


                    // The name prompt is prefilled with the deepest folder name. A folder ending
                    // in Prog1 suggests "Prog1".
                    using (EnterProgramnamePrompt ProgramnamePrompt = new EnterProgramnamePrompt(Binder.FileIO.BFileIO.GetPathDeepestPart(folderBrowserDialog.SelectedPath)))
                    {
                        DialogResult returnValue = ProgramnamePrompt.ShowDialog();

                        if (returnValue == DialogResult.OK)
                        {
                            // The name is set before saving, so the title already shows the chosen
                            // name and Save writes it into the folder.
                            ActualProgramName = ProgramnamePrompt.ProgramName;

                            List<string> canIDs = new List<string>();

                            foreach (string canID in _dictionaryDiagramTableControls.Keys)
                            {
                                canIDs.Add(canID);
                            }

                            _binderRowManager.Save(_BinderRow, folderBrowserDialog.SelectedPath, ActualProgramName, canIDs, gl_blTrack);

                            // Later plain saves go to this folder, and the Save menu becomes
                            // enabled.
                            LastUsedPath = folderBrowserDialog.SelectedPath;
                            UnsavedChanges = false;

                            return true;
                        }
                    }
                }
            }

            // Reached when the folder dialog or the name prompt is cancelled. OpenSavePrompt
            // passes this result on, which stops New, Open, closing and the rest.
            return false;
        }

        /// <summary>
        /// Saves the current program.
        /// </summary>
        private Boolean Save()
        {
            // Writes to LastUsedPath without asking. The Save menu is enabled only for a non-empty
            // path, and OpenSavePrompt checks the path before calling this. It always returns
            // true.
            List<string> canIDs = new List<string>();

            foreach (string canID in _dictionaryDiagramTableControls.Keys)
            {
                canIDs.Add(canID);
            }

            // Rows, value keys and flags are written together, so the flag array must match the
            // row count at this point.
            _binderRowManager.Save(_BinderRow, LastUsedPath, ActualProgramName, canIDs, gl_blTrack);

            UnsavedChanges = false;



            return true;
        }

        #endregion

        #region Private methods for handling new and opened instances...

        /// <summary>
        /// Prepares an empty program for the selected chamber. It reads the options, registers the
        /// row defaults and builds one table per setting, then creates the initial empty rows and
        /// their flag arrays. Both UnsavedChanges and the program path end up reset.
        /// </summary>
        private void Initialize(IEnumerable<ChamberSpecificValues> listSettings)
        {

            _optionsManager.InitializeProgramEditorTimeOptionsFile();
            _optionsManager.ReadCommonOptions();

            // The rows are cleared before the tables are built, because each table binds to this
            // collection.
            _BinderRow.Clear();

            foreach (ChamberSpecificValues settings in listSettings)
            {
                InitializeBinderRowClass(settings);
                // The graph colour comes from the options entry for the setting's unit.
                InitializeDiagramTable(settings, _optionsManager.ReadOptionsForUnit(settings.Unit).GraphColor);
            }

            _BinderRow.RaiseEvents = false;

            // Adds NumberOfObjects empty rows but stops at ProgramStructure.MaximumSegments. With
            // 5 objects and a larger maximum, 5 rows are added.
            for (int i = 0; i < _optionsManager.NumberOfObjects; i++)
            {
                if (i < ProgramStructure.MaximumSegments)
                {
                    _BinderRow.Add(new BinderRow());
                }
            }

            // One zeroed 16-flag array per object, built from NumberOfObjects.
            gl_blTrack = new bool[_optionsManager.NumberOfObjects][];
            for (int k = 0; k < gl_blTrack.Length; k++)
            {
                gl_blTrack[k] = new bool[16];
            }

            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();
            // Reset after setup, because the Clear above and the table setup may already have
            // raised change events.
            UnsavedChanges = false;

            ActualProgramName = string.Empty;
            LastUsedPath = string.Empty;
        }

        /// <summary>
        /// Sets static BinderRow defaults for one value key: its standard value, zero tolerances
        /// and its low and high limits. The shared time and mode defaults come from the options and
        /// are set again for each setting.
        /// </summary>
        private void InitializeBinderRowClass(ChamberSpecificValues settings)
        {
            BinderRow.SetDefaultSharedValues(_optionsManager.StandardTimeInSeconds, 0, 0, _optionsManager.RampOrStepMode);
            BinderRow.SetDefaultTolerances(settings.ModbusAddress, 0f, 0f);
            BinderRow.SetDefaultValue(settings.ModbusAddress, settings.StandardValue);
            BinderRow.SetValueLimits(settings.ModbusAddress, settings.LimitLow, settings.LimitHigh);
        }


        /// <summary>
        /// Builds one table bound to the shared rows and limited by the setting's limits and the
        /// segment maximum. It is placed on the upper tab control when the unit is temperature and
        /// on the lower one otherwise. The tab page name is the address, and its text is
        /// "DisplayName [symbol]".
        /// </summary>
        private void InitializeDiagramTable(ChamberSpecificValues settings, Color GraphColor)
        {
            DiagramTableControl diagramTable = new DiagramTableControl();
            // Subscribed first, so that no undo, scroll or marking event is missed once the table
            // is live.
            SubscribeDiagramTableEvents(diagramTable);
            diagramTable.ValueName = settings.ModbusAddress;
            diagramTable.Configuration.SystemBoarder = new Pen(Color.Black);
            diagramTable.YIndexLowerLimit = settings.LimitLow;
            diagramTable.YIndexUpperLimit = settings.LimitHigh;
            diagramTable.YIndexUpperBoarder = settings.LimitHigh;
            diagramTable.YIndexLowerBoarder = settings.LimitLow;

            diagramTable.TimespanInView = _optionsManager.HoursInView;
            diagramTable.Configuration.GraphColor = new Pen(GraphColor, 2);
            diagramTable.MaximumRows = ProgramStructure.MaximumSegments;
            diagramTable.RampModeStartValue = settings.StandardValue;
            // All tables share this single collection, so an edit in one table shows in every
            // other.
            diagramTable.Database = _BinderRow;

            

            diagramTable.Select();

            #region KeyDecider...
            // A temperature table also gets a converter and becomes the reference table.
            // Dictionary.Add throws if two settings share an address.
            if (settings.Unit == Units.Temperature.Identifier)
            {
                this.temperatureDiagramTable = diagramTable;
                diagramTable.ValueConverter = new TemperatureConverter();
                _dictionaryDiagramTableControls.Add(settings.ModbusAddress, diagramTable);

                TabPage temperaturePage = new TabPage();
                temperaturePage.Name = settings.ModbusAddress;
                temperaturePage.Text = settings.DisplayName + " [" + Units.GetUnitByIdentifier(settings.Unit).Symbol + "]";

                temperatureTabControl.Controls.Add(temperaturePage);
                temperaturePage.Controls.Add(_dictionaryDiagramTableControls[settings.ModbusAddress]);

                _dictionaryDiagramTableControls[settings.ModbusAddress].Dock = DockStyle.Fill;
            }
            else
            {
                _dictionaryDiagramTableControls.Add(settings.ModbusAddress, diagramTable);

                TabPage otherPage = new TabPage();
                otherPage.Name = settings.ModbusAddress;
                otherPage.Text = settings.DisplayName + " [" + Units.GetUnitByIdentifier(settings.Unit).Symbol + "]";

                tabControl1.Controls.Add(otherPage);
                otherPage.Controls.Add(_dictionaryDiagramTableControls[settings.ModbusAddress]);

                _dictionaryDiagramTableControls[settings.ModbusAddress].Dock = DockStyle.Fill;
            }
            #endregion;
        }

        /// <summary>
        /// Edits that create commands push them onto the undo history. SegmentEdit copies the
        /// active segment to the other tables, and the scroll, zoom and visibility events keep all
        /// views aligned.
        /// </summary>
        private void SubscribeDiagramTableEvents(DiagramTableControl diagramTable)
        {
            diagramTable.NewCommandCreated += PushToUndoStack;
            diagramTable.GraphReleased += PushToUndoStack;
            diagramTable.SegmentModeChanged += PushToUndoStack;
            diagramTable.SegmentEdit += MarkSegments;

            diagramTable.Scrolled += HandleDiagramScrolled;
            diagramTable.HoursInViewChanged += HandleHoursInViewChanged;
            diagramTable.VisibleChanged += HandleVisibleChanged;
        }

        /// <summary>
        /// Mirrors SubscribeDiagramTableEvents exactly. ReinitializeProgram calls it before
        /// disposing each table so the form no longer handles events from disposed controls.
        /// </summary>
        private void UnsubscribeDiagramTableEvents(DiagramTableControl diagramTable)
        {
            diagramTable.NewCommandCreated -= PushToUndoStack;
            diagramTable.GraphReleased -= PushToUndoStack;
            diagramTable.SegmentModeChanged -= PushToUndoStack;
            diagramTable.SegmentEdit -= MarkSegments;
            diagramTable.Scrolled -= HandleDiagramScrolled;
            diagramTable.HoursInViewChanged -= HandleHoursInViewChanged;
            diagramTable.VisibleChanged -= HandleVisibleChanged;
        }

        /// <summary>
        /// Runs device selection. If there is an error or no device is chosen, the application
        /// closes. Otherwise it fills _chamberData, updates the status labels and the Chamber menu,
        /// and loads the chamber values from the network or from the stored copy.
        /// </summary>
        private void OpenSelectMB2ChamberPrompt()
        {
            BMB2.stDORRIRIO stMB2Device = new BMB2().stMB2Init();

            // The return value is ignored; only the flags left in the struct decide what happens
            // next.
            MB2SelectNewDeviceAndGetConfig(ref stMB2Device);

            // Either an error or no new selection shows a message and ends the application.
            if ((stMB2Device.blError == true) | (stMB2Device.blNewSelected == false))
            {
                BMessageWindow bMessageWindow = new BMessageWindow();
                bMessageWindow.ShowWindowOKBottom("No unit selected. Closing program.");
                this.Close();
                Application.Exit();
                return;
            }

            _chamberData = new ChamberData();

            _chamberData.Chambertype        = stMB2Device.strChamberType;
			_chamberData.Comtype            = "DORRIRIO TCP/IP";
			_chamberData.Controllertype     = "DORRIRIO"; 
			_chamberData.COMPort 	        = stMB2Device.strCOMPort;
		    _chamberData.IP                 = stMB2Device.strIP;
            // MAC address and port are both derived from the COM port string by BMB2Time.
            _chamberData.MACAddress         = new BMB2Time().ConvertCOMPort2MAC(stMB2Device.strCOMPort);
            _chamberData.Port               = new BMB2Time().ConvertCOMPort2Port(stMB2Device.strCOMPort);
		    _chamberData.PathIni 	        = stMB2Device.strPathConfigIni;
            // Whether the device runs time programs is read from the TimeProgram section, key
            // Enable, of the device's config ini.
            _chamberData.ProgramController  = new BIniLowLevel().ReadValue(
                _chamberData.PathIni,
                "TimeProgram",
                "Enable").ToString();

            // Text is appended to the current label text. ReinitializeProgram resets both labels
            // to their prefixes before calling this again, so the text does not pile up.
            toolStripChamberLabel.Text = toolStripChamberLabel.Text + _chamberData.Chambertype;
            toolStripControllerLabel.Text = toolStripControllerLabel.Text + _chamberData.Controllertype;

            // Chamber transfers are offered only when an IP is known and the Enable value converts
            // to true.
            if (string.IsNullOrEmpty(_chamberData.IP) || BConverter.ConvertString<bool>(_chamberData.ProgramController, true) != true)
            {
                menuChamber.Enabled = false;
            }
            else
            {
                menuChamber.Enabled = true;
            }

            statusStrip1.Refresh();

            // With an IP, the values are read from the chamber; Initialize then runs later in
            // HandleStandardValuesRead, once ReadFinished is raised. Without an IP, the values
            // stored under the MAC address are used immediately.
            if (String.IsNullOrEmpty(_chamberData.IP) == false)
            {
                _chamberSpecificValueManager.ReadMB2ValuesFromChamber(_chamberData);
                this._chamberDataManager.Save(_chamberData);
                return;
            }

            Initialize(_chamberSpecificValueManager.Load(_chamberData.MACAddress));
        }

        /// <summary>
        /// Copies the chosen device into stMB2Device only when selection succeeded. It then reads
        /// the device's ini data, and falls back to reading the chamber type from the config ini.
        /// It returns true on error or cancellation; otherwise the ref struct is left as the
        /// caller's initial struct.
        /// </summary>
        private Boolean MB2SelectNewDeviceAndGetConfig(ref BMB2.stDORRIRIO stMB2Device)
        {
            BMB2.stDORRIRIO stMB2SelectedInit = new BMB2().stMB2Init();

            if (MB2SelectNewDevice(out stMB2SelectedInit) == true)
            {
                return true;
            }

            if (stMB2SelectedInit.blNewSelected == false)
            {
                return true;
            }

            //unverändertes stDORRIRIO auf die übergabe Variable
            stMB2Device = stMB2SelectedInit;

            // When ReadMODBusReadOutIniFile returns true, blNewSelected is cleared, so the caller
            // takes its no-selection branch.
            if (new BMB2().ReadMODBusReadOutIniFile(ref stMB2Device))
            {
                stMB2Device.blNewSelected = false;
                return true;
            }

            // The chamber type comes from the Common section of the device's config ini.
            stMB2Device.strChamberType = new BIniLowLevel().ReadValue(
                stMB2Device.strPathConfigIni,
                BMB2.enIniSection.Common.ToString(),
                BMB2.enIniKeyCommon.ChamberType.ToString());

            //returns true if error
            return stMB2Device.blError;
        }

        /// <summary>
        /// Shows the device dialog. It returns true when nothing usable was chosen: no new
        /// selection, an empty COM port, or the struct's error flag.
        /// </summary>
        private bool MB2SelectNewDevice(out BMB2.stDORRIRIO stMB2Selected)
        {
            stMB2Selected = new BMB2().SelectedDeviceDialogStart();

            if (stMB2Selected.blNewSelected == false)
            {
                return true;
            }

            if (String.IsNullOrEmpty(stMB2Selected.strCOMPort) == true)
            {
                return true;
            }

            //returns true if error
            return stMB2Selected.blError;
        }

        /// <summary>
        /// Removes all tables and tabs, clears undo, resets the status labels and restarts device
        /// selection. Callers have already settled unsaved changes, so the flag is cleared first.
        /// The rows themselves are cleared later by Initialize.
        /// </summary>
        private void ReinitializeProgram()
        {
            this.UnsavedChanges = false;

            foreach (string key in this._dictionaryDiagramTableControls.Keys)
            {
                UnsubscribeDiagramTableEvents(this._dictionaryDiagramTableControls[key]);
                this._dictionaryDiagramTableControls[key].Dispose();
            }

            this._dictionaryDiagramTableControls.Clear();

            this.tabControl1.TabPages.Clear();

            this.temperatureTabControl.TabPages.Clear();

            this._commandManager.Clear();

            toolStripChamberLabel.Text = "Chamber: ";
            toolStripControllerLabel.Text = "Controller: ";

            statusStrip1.Refresh();

            OpenSelectMB2ChamberPrompt();
        }

        #endregion

        #region Methods to handle events...

        private void HandleStartup(object sender, EventArgs e)
        {
            OpenSelectMB2ChamberPrompt();
        }

        /// <summary>
        /// Closing is cancelled when the save prompt is cancelled or the chosen save does not
        /// complete.
        /// </summary>
        private void HandleClosing(object sender, FormClosingEventArgs e)
        {
            if (UnsavedChanges == true && OpenSavePrompt() == false)
            {
                e.Cancel = true;
            }
        }

        private void HandleDatabasePropertyChanged(object sender, EventArgs e)
        {
            UnsavedChanges = true;
        }

        private void HandleDatabaseCollectionChanged(object sender, BCollectionChangedEventArgs e)
        {
            UnsavedChanges = true;
        }

        /// <summary>
        /// Runs when a table becomes visible, usually on a tab switch. It scales the table's scroll
        /// size to its own width and copies the temperature table's scroll position. For example, a
        /// reference size of 100 at width 500 gives 80 for a panel 400 wide.
        /// </summary>
        private void HandleVisibleChanged(object sender, EventArgs e)
        {
            DiagramTableControl diagramTableControl = (DiagramTableControl)sender;

            if (diagramTableControl.Visible == true && this.temperatureDiagramTable != null)
            {
                diagramTableControl.DiagramScrollSize = temperatureDiagramTable.DiagramScrollSize * ((float)diagramTableControl.DiagramPanelWidth / (float)temperatureDiagramTable.DiagramPanelWidth);
                diagramTableControl.DiagramScrollPosition = temperatureDiagramTable.DiagramScrollPosition;
            }
        }

        /// <summary>
        /// Copies the sender's scroll position to the other visible tables only; hidden tables
        /// catch up in HandleVisibleChanged when they are shown.
        /// </summary>
        private void HandleDiagramScrolled(object sender, EventArgs e)
        {
            DiagramTableControl senderControl = (DiagramTableControl)sender;

            foreach (DiagramTableControl diagramTableControl in _dictionaryDiagramTableControls.Values)
            {
                if (sender.Equals(diagramTableControl) == false && diagramTableControl.Visible == true)
                {
                    diagramTableControl.DiagramScrollPosition = senderControl.DiagramScrollPosition;
                }
            }
        }

        /// <summary>
        /// A zoom change is copied to every other table, hidden ones included, and each is redrawn.
        /// </summary>
        private void HandleHoursInViewChanged(object sender, EventArgs e)
        {
            DiagramTableControl senderControl = (DiagramTableControl)sender;

            foreach (DiagramTableControl diagramTableControl in _dictionaryDiagramTableControls.Values)
            {
                if (sender.Equals(diagramTableControl) == false)
                {
                    diagramTableControl.TimespanInView = senderControl.TimespanInView;
                    diagramTableControl.Refresh();
                }
            }
        }

        /// <summary>
        /// sets the ActiveSegment of other tables to the ActiveSegment of the sender
        /// </summary>
        private void MarkSegments(Object sender, EventArgs e)
        {
            DiagramTableControl senderControl = (DiagramTableControl)sender;

            foreach (DiagramTableControl diagramTableControl in _dictionaryDiagramTableControls.Values)
            {
                if (sender.Equals(diagramTableControl) == false)
                {
                    // The sender is skipped because it already shows its own active segment.
                    diagramTableControl.MarkSection(senderControl.ActiveSegment);
                }
            }
        }

        /// <summary>
        /// Notifications are off while the command manager reverts the change and MoveTracks
        /// reshapes the flags. The returned command is walked in undo order so each flag array
        /// follows its row.
        /// </summary>
        private void HandleMenuItemUndoClicked(object sender, EventArgs e)
        {
            _BinderRow.RaiseEvents = false;
            MoveTracks(_commandManager.Undo(), true);
            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();
        }

        /// <summary>
        /// Same as undo, but MoveTracks walks the returned command in forward order.
        /// </summary>
        private void HandleMenuItemRedoClicked(object sender, EventArgs e)
        {
            _BinderRow.RaiseEvents = false;
            MoveTracks(_commandManager.Redo(), false);
            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();
        }

        /// <summary>
        /// Runs on the Edit menu's Popup. While the menu is shown, undo and redo are enabled only
        /// when the command manager has something to revert or repeat.
        /// </summary>
        private void HandleEditStripMenuVisibleChanged(object sender, EventArgs e)
        {
            MenuItem contextMenu = (MenuItem)sender;

            if (contextMenu.Visible == true)
            {
                //Disable undo/redo when no command is present
                menuEditUndo.Enabled = _commandManager.UndoAvailable();
                menuEditRedo.Enabled = _commandManager.RedoAvailable();
            }
            else
            {
                //Enable if something gets updated
                menuEditUndo.Enabled = true;
                menuEditRedo.Enabled = true;
            }
        }


        /// <summary>
        /// Reads a program from the device into a struct and turns each step into a row plus its
        /// flag array. The result goes through the same replace path as a network load. A step
        /// count of zero is taken as a cancelled read and logged.
        /// </summary>
        private void menuGetProgram_Click(object sender, EventArgs e)
        {
            if (UnsavedChanges == true && OpenSavePrompt() == false)
            {
                return;
            }

            BMB2.stDORRIRIO stMB2OptionSelect = new BMB2().stMB2Init();
            stMB2OptionSelect.blNewSelected = true;
            stMB2OptionSelect.strChamberType = _chamberData.Chambertype;
            stMB2OptionSelect.strCOMPort = _chamberData.COMPort;
            stMB2OptionSelect.strPathConfigIni = _chamberData.PathIni;

            BMB2ProgIO.stMB2Prog stMB2progRead;
            stMB2progRead = new BMB2ProgIO.stMB2Prog();

            new BMB2().ProgGet(stMB2OptionSelect, false, out stMB2progRead);

            if (stMB2progRead.ui16ProgStepsCountGet <= 0)
            {
                new BLogFile().LogEventsDirect2File("Program Get canceled by user");
                return;
            }
            ActualProgramName = stMB2progRead.strProgName;

            // Builds the rows in a separate collection so the visible rows are replaced only once
            // the whole conversion is done.
            BObservableCollection<BinderRow> listRows = new BObservableCollection<BinderRow>();

            //Umrechnung von stMB2ProgStruct nach Binderrow
            if (stMB2progRead.ui16ProgStepsCountGet <= 0)
            {
                return;
            }

            // The flag array is replaced here, before the rows reach the collection, and is sized
            // to the device's step count.
            gl_blTrack = new bool[stMB2progRead.ui16ProgStepsCountGet][];

            int i, k;
            float flTime;

            for (i = 0; i < stMB2progRead.ui16ProgStepsCountGet; i++)
            {
                listRows.Add(new BinderRow());
                // The inner loop length comes from the first section, so every section is read
                // with that many address entries.
                for (k = 0; k < stMB2progRead.stSection[0].strMODBusAddressWriteSP.Length; k++)
                {
                    // The values and both tolerance dictionaries are keyed by the section's write
                    // address. A repeated address within one section would make Add throw.
                    listRows[i].Value.Add(stMB2progRead.stSection[i].strMODBusAddressWriteSP[k], stMB2progRead.stSection[i].flSetPoint[k]); //definiert jeden parameter mit subscript i und index k
                    listRows[i].ToleranceMin.Add(stMB2progRead.stSection[i].strMODBusAddressWriteSP[k], stMB2progRead.stSection[i].flTolMin[k]);
                    listRows[i].ToleranceMax.Add(stMB2progRead.stSection[i].strMODBusAddressWriteSP[k], stMB2progRead.stSection[i].flTolMax[k]);
                }

                // Section time is turned into seconds as a float and then rounded to an int. A
                // section time of 1 minute 30 seconds gives Time = 90.
                flTime = BConverter.ConvertDateTimeTicks2Sec(stMB2progRead.stSection[i].dt32SectionTime.Ticks);
                listRows[i].Time = BConverter.ConvertFloat2Int32(flTime, 0);
                listRows[i].Section = Convert.ToInt32(stMB2progRead.stSection[i].ui8TargetSection);

                // A stored 255 becomes Repeats = -1. Sending maps any negative value back to 0xFF,
                // so the round trip keeps the value.
                if (stMB2progRead.stSection[i].ui8RepeatCycles != 255)
                {
                    listRows[i].Repeats = Convert.ToInt32(stMB2progRead.stSection[i].ui8RepeatCycles);
                }
                else
                {
                    listRows[i].Repeats = -1;
                }
                // ui32Jump is stored in the row's Mode, and Send writes Mode back into ui32Jump.
                listRows[i].Mode = Convert.ToInt32(stMB2progRead.stSection[i].ui32Jump);

                // Each row takes the flag array of its own section.
                gl_blTrack[i] = stMB2progRead.stSection[i].blTracks;

            }

            // The rows and name are handed straight to the DORRIRIO handler, which replaces the
            // rows, clears undo and empties the program path.
            GetProgramCompletedEventArgs eventHandlerArgs = new GetProgramCompletedEventArgs();
            eventHandlerArgs.LoadedProgram = listRows;
            eventHandlerArgs.ProgramName = this.ActualProgramName;
            this.HandleGetProgramCompletedDORRIRIO(this, eventHandlerArgs);
        }

        /// <summary>
        /// Maps every row and its flags into a program struct and sends it to the device. Unsaved
        /// changes are offered for saving first. The flag array must have at least as many entries
        /// as there are rows, because section i takes gl_blTrack[i].
        /// </summary>
        private void menuSendProgram_Click(object sender, EventArgs e)
        {
            if (UnsavedChanges == true && OpenSavePrompt() == false)
            {
                return;
            }

            BMB2.stDORRIRIO stMB2OptionSelect = new BMB2().stMB2Init();
            stMB2OptionSelect.blNewSelected = true;
            stMB2OptionSelect.strChamberType = _chamberData.Chambertype;
            stMB2OptionSelect.strCOMPort = _chamberData.COMPort;
            stMB2OptionSelect.strPathConfigIni = _chamberData.PathIni;

            BMB2ProgIO.stMB2Prog stMB2progStruct;
            stMB2progStruct = new BMB2ProgIO.stMB2Prog();


            //unbedingt aktualisieren - sonst schreibt er nur die erste zeile
            stMB2progStruct.stSection = new BMB2ProgIO.stMB2ProgSection[this._BinderRow.Count];
            stMB2progStruct.strProgName = this.ActualProgramName;
            // The step count must match the section array. Convert.ToUInt16 throws above 65535
            // rows.
            stMB2progStruct.ui16ProgStepsCountGet = Convert.ToUInt16(this._BinderRow.Count);
            stMB2progStruct.enTypeOfProg = BMB2ProgIOCommon.enProgType.TimeSingleFile;

            int i = 0;
            int j;

            foreach (BinderRow row in this._BinderRow)
            {
                stMB2progStruct.stSection[i].ui8TargetSection = Convert.ToByte(row.Section);

                // Negative repeats are sent as 0xFF. Repeats = 3 sends 3 and Repeats = -1 sends
                // 255; values above 255 make Convert.ToByte throw.
                stMB2progStruct.stSection[i].ui8RepeatCycles = Convert.ToByte(row.Repeats < 0 ? 0xFF : row.Repeats);
                stMB2progStruct.stSection[i].ui32Jump = Convert.ToUInt32(row.Mode);
                // Time is encoded as an offset from DateTime's zero value; 90 seconds becomes
                // 00:01:30 on its first day.
                stMB2progStruct.stSection[i].dt32SectionTime = new DateTime().AddSeconds(row.Time);
                stMB2progStruct.stSection[i].blTracks = gl_blTrack[i];

                // Arrays are sized from each dictionary. The loop below reads both tolerance
                // dictionaries with every value key, so each key must exist in them.
                stMB2progStruct.stSection[i].strMODBusAddressWriteSP = new string[row.Value.Keys.Count];
                stMB2progStruct.stSection[i].flSetPoint = new float[row.Value.Count];
                stMB2progStruct.stSection[i].flTolMin = new float[row.ToleranceMin.Count];
                stMB2progStruct.stSection[i].flTolMax = new float[row.ToleranceMax.Count];

                j = 0;
                foreach (String key in row.Value.Keys)
                {
                    stMB2progStruct.stSection[i].strMODBusAddressWriteSP[j] = key;
                    stMB2progStruct.stSection[i].flSetPoint[j] = row.Value[key];
                    stMB2progStruct.stSection[i].flTolMin[j] = row.ToleranceMin[key];
                    stMB2progStruct.stSection[i].flTolMax[j] = row.ToleranceMax[key];
                    j++;
                }

                i++;
            }

            new BMB2().ProgSend(stMB2OptionSelect, false, stMB2progStruct, 0);
        }

        /// <summary>
        /// Deletes the program on the device only. The editor rows stay unchanged, so there is no
        /// save prompt.
        /// </summary>
        private void menuDeleteProgram_Click(object sender, EventArgs e)
        {
            BMB2.stDORRIRIO stMB2OptionSelect = new BMB2().stMB2Init();
            stMB2OptionSelect.blNewSelected = true;
            stMB2OptionSelect.strChamberType = _chamberData.Chambertype;
            stMB2OptionSelect.strCOMPort = _chamberData.COMPort;
            stMB2OptionSelect.strPathConfigIni = _chamberData.PathIni;

            new BMB2().ProgDelete(stMB2OptionSelect, false, 0);
        }

        /// <summary>
        /// Starts over from device selection, after unsaved changes are settled.
        /// </summary>
        private void menuFileNew_Click(object sender, EventArgs e)
        {
            if (this.UnsavedChanges == true && this.OpenSavePrompt() == false)
            {
                return;
            }

            ReinitializeProgram();
        }

        /// <summary>
        /// Opens a folder chosen by the user. A folder without a program shows an error, and the
        /// current rows stay as they are.
        /// </summary>
        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            if (this.UnsavedChanges == true && this.OpenSavePrompt() == false)
            {
                return;
            }

            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = FolderBrowserDescriptions.Open;
                folderBrowserDialog.ShowNewFolderButton = false;

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!_binderRowManager.programExists(folderBrowserDialog.SelectedPath))
                    {
                        MessageBox.Show(ErrorTexts.NoProgramFile);
                        return;
                    }
                    OpenProgram(folderBrowserDialog.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Appends the program in a chosen folder to the current rows. Folders without a program
        /// are rejected as in Open.
        /// </summary>
        private void menuFileAttach_Click(object sender, EventArgs e)
        {
            if (this.UnsavedChanges == true && this.OpenSavePrompt() == false)
            {
                return;
            }

            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.Description = FolderBrowserDescriptions.Attach;

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!_binderRowManager.programExists(folderBrowserDialog.SelectedPath))
                    {
                        MessageBox.Show(ErrorTexts.NoProgramFile);
                        return;
                    }
                    AttachProgram(folderBrowserDialog.SelectedPath);
                }
            }
        }

        private void menuFileSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void menuFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The busy change may be raised off the UI thread. It is re-invoked on the UI thread, and
        /// the Chamber menu stays disabled while the manager is busy.
        /// </summary>
        private void HandleFTPManagerBusyChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<EventArgs>(HandleFTPManagerBusyChanged), sender, e);
                return;
            }

            this.menuChamber.Enabled = !this._binderRowManager.IsBusy;
        }


        /// <summary>
        /// Handles the end of the network read started in OpenSelectMB2ChamberPrompt. On success
        /// the editor is built from the values and they are stored under the MAC address. On
        /// failure an error is shown and device selection starts again.
        /// </summary>
        private void HandleStandardValuesRead(object sender, ValueReadEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<ValueReadEventArgs>(HandleStandardValuesRead), sender, e);
                return;
            }

            if (e.isSuccesful == true)
            {
                Initialize(e.ListSettings);

                _chamberSpecificValueManager.Save(_chamberData.MACAddress, e.ListSettings);

                return;
            }

            MessageBox.Show(ErrorTexts.NetworkError);
            ReinitializeProgram();
        }


        /// <summary>
        /// Progress bar maximum is the open transaction count and its value is the finished count.
        /// Both are set on the UI thread.
        /// </summary>
        private void HandleFileTransferProgressed(Object sender, TransferProgressedEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<TransferProgressedEventArgs>(HandleFileTransferProgressed), sender, e);
                return;
            }

            toolStripProgressBar1.Visible = true;
            toolStripProgressBar1.Maximum = e.OpenTransactions;
            toolStripProgressBar1.Value = e.FinishedTransactions;
        }

        /// <summary>
        /// The transfer outcome is shown only on failure. The bar is hidden in both cases.
        /// </summary>
        private void HandleFileTransferCompleted(object sender, TransferCompletedEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<TransferCompletedEventArgs>(HandleFileTransferCompleted), sender, e);
                return;
            }

            if (e.isSuccesful == false)
            {
                MessageBox.Show(ErrorTexts.NetworkError);
            }

            toolStripProgressBar1.Visible = false;
        }

        /// <summary>
        /// A null list is treated as a network error.
        /// </summary>
        private void HandleProgramListCreated(object sender, ProgramListEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<ProgramListEventArgs>(HandleProgramListCreated), sender, e);
                return;
            }

            if (e.ListOfPrograms == null)
            {
                MessageBox.Show(ErrorTexts.NetworkError);
            }

            toolStripProgressBar1.Visible = false;
        }

        /// <summary>
        /// Replaces all rows with the fetched program on the UI thread. The flag array is left
        /// unchanged. Clearing LastUsedPath disables plain Save, so the next save prompt goes
        /// through Save As.
        /// </summary>
        private void HandleGetProgramCompleted(object sender, GetProgramCompletedEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<GetProgramCompletedEventArgs>(HandleGetProgramCompleted), sender, e);
                return;
            }

            if (e.LoadedProgram == null)
            {
                MessageBox.Show(ErrorTexts.NetworkError);
                toolStripProgressBar1.Visible = false;
                return;
            }

            _BinderRow.RaiseEvents = false;

            _BinderRow.Clear();

            foreach (var loadedProgram in e.LoadedProgram)
            {
                _BinderRow.Add(loadedProgram);
            }

            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();

            ActualProgramName = e.ProgramName;

            _commandManager.Clear();
            LastUsedPath = string.Empty;

            toolStripProgressBar1.Visible = false;
        }

        /// <summary>
        /// Same replacement as HandleGetProgramCompleted, used after a device read.
        /// menuGetProgram_Click has already rebuilt gl_blTrack for these rows.
        /// </summary>
        private void HandleGetProgramCompletedDORRIRIO(object sender, GetProgramCompletedEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler<GetProgramCompletedEventArgs>(HandleGetProgramCompleted), sender, e);
                return;
            }

            if (e.LoadedProgram == null)
            {
                MessageBox.Show(ErrorTexts.NetworkError);
                toolStripProgressBar1.Visible = false;
                return;
            }

            _BinderRow.RaiseEvents = false;

            _BinderRow.Clear();

            foreach (var loadedProgram in e.LoadedProgram)
            {
                _BinderRow.Add(loadedProgram);
            }

            _BinderRow.RaiseEvents = true;
            _BinderRow.ResetBindings();

            ActualProgramName = e.ProgramName;

            _commandManager.Clear();
            LastUsedPath = string.Empty;

            toolStripProgressBar1.Visible = false;
        }


        #endregion

        #region Helper methods...

        /// <summary>
        /// Lets the user pick the temperature unit. On OK the tab text is kept up to the first '['
        /// and the new unit is appended, so "X [A]" becomes "X [B]". The converter also switches.
        /// The table is redrawn whatever the result.
        /// </summary>
        private void OpenTemperatureValueConverterMenu(Object sender, EventArgs e)
        {
            using (SelectTemperatureUnitPrompt prompt = new SelectTemperatureUnitPrompt(temperatureDiagramTable.ValueConverter.UsedUnit))
            {
                DialogResult result = prompt.ShowDialog();

                switch (result)
                {
                    case DialogResult.OK:
                        TabControl tabControl = sender as TabControl;

                        tabControl.SelectedTab.Text = tabControl.SelectedTab.Text.Split('[')[0] + "[" + prompt.ChosenUnit + "]";
                        temperatureDiagramTable.ValueConverter.UsedUnit = prompt.ChosenUnit;
                        break;
                    case DialogResult.Cancel:
                        break;
                }
            }

            temperatureDiagramTable.Refresh();
        }

        /// <summary>
        /// Records the table's macro command for undo. Each row-remove command inside it, in
        /// execution order, takes the next flag array queued by TableControl_EventCellLineRemove.
        /// This needs exactly one queued entry per remove, or Dequeue throws.
        /// </summary>
        private void PushToUndoStack(object sender, EventArgs e)
        {
            DiagramTableControl senderControl = (DiagramTableControl)sender;
            _commandManager.Add(senderControl.DiagramTableMacroCommand);

            foreach (RemoveBinderRowCommand command in RowCommands(senderControl.DiagramTableMacroCommand, false).OfType<RemoveBinderRowCommand>())
                gl_blTrackOfRemovedRow[command] = gl_blTrackRemoved.Dequeue();
        }

        /// <summary>
        /// Die Spuren folgen den Zeilen, die Undo/Redo eines Befehls entfernt oder wieder einfügt
        /// </summary>
        private void MoveTracks(Command command, bool blUndo)
        {
            foreach (UndoableCommand rowCommand in RowCommands(command, blUndo))
            {
                // Both row command types carry the segment index of the row they affect.
                int i32LineNo = rowCommand is AddRowCommand ? ((AddRowCommand)rowCommand).Segment : ((RemoveBinderRowCommand)rowCommand).Segment;
                bool[] blTrack;

                // Undoing an add, or redoing a remove, takes the row out: the flags are cut and
                // stored under the command. Otherwise the row comes back: an empty flag array is
                // inserted and replaced by the stored flags if any. For example, undoing a macro
                // [Remove 2, Add 5] first cuts at 5, then reinserts at 2.
                if (rowCommand is AddRowCommand == blUndo)
                {
                    TableControl_EventCellLineRemove(i32LineNo);
                    gl_blTrackOfRemovedRow[rowCommand] = gl_blTrackRemoved.Dequeue();
                }
                else
                {
                    TableControl_EventCellLineAdd(i32LineNo);
                    if (gl_blTrackOfRemovedRow.TryGetValue(rowCommand, out blTrack))
                        gl_blTrack[i32LineNo] = blTrack;
                }
            }
        }

        /// <summary>
        /// Die Zeilenbefehle (AddRowCommand, RemoveBinderRowCommand) eines Befehls und seiner Makros, in der Reihenfolge von Do oder von Undo
        /// </summary>
        private static IEnumerable<UndoableCommand> RowCommands(Command command, bool blUndo)
        {
            MacroCommand macro = command as MacroCommand;
            if (macro == null)
                return (command is AddRowCommand || command is RemoveBinderRowCommand) ? new[] { (UndoableCommand)command } : new UndoableCommand[0];
            // Nested macros are flattened depth-first, in reverse for undo. The macro [A, [B, C]]
            // gives A, B, C in forward order and C, B, A for undo.
            return (blUndo ? Enumerable.Reverse(macro.CommandList) : macro.CommandList).SelectMany(item => RowCommands(item, blUndo));
        }

        /// <summary>
        /// Opens a dialog to save the program. Returns wether the method should continue or break.
        /// </summary>
        private bool OpenSavePrompt()
        {
            using (SaveFilePrompt prompt = new SaveFilePrompt())
            {
                DialogResult result = prompt.ShowDialog();

                switch (result)
                {
                    case DialogResult.OK:
                        if (!String.IsNullOrEmpty(this.LastUsedPath))
                        {
                            return this.Save();
                        }
                        else
                        {
                            return this.SaveAs();
                        }
                    case DialogResult.No:
                        return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Stores the selected row numbers and a copy of every row's flags, indexed by row number.
        /// A null or empty selection, or any exception during the copy, leaves the buffer null so
        /// paste does nothing.
        /// </summary>
        private void TableControl_EventCellLineCopyToClipboard(List<int> i32SelectedLines)
        {
            gl_i32TrackSelected = BList.ConvertListInt32ToInt32Array(i32SelectedLines);

            if (gl_i32TrackSelected != null && gl_i32TrackSelected.Length > 0)
            {
                gl_blTrack2Copy = new bool[gl_blTrack.Length][];
                try
                {
                    for (int i = 0; i < gl_blTrack2Copy.Length; i++)
                    {
                        gl_blTrack2Copy[i] = new bool[16];
                        Array.Copy(
                            gl_blTrack[i],
                            gl_blTrack2Copy[i],
                            gl_blTrack2Copy[i].Length);
                    }

                    return;
                }
                catch (Exception ex)
                {
                    new BLogFile().LogEventsDirect2File(ex);
                }
            }

            gl_blTrack2Copy = null;
        }

        /// <summary>
        /// Copies each selected row's flags to the same offset from the target row as it had from
        /// the first selected row. Copying rows 2 and 3 and inserting at 5 writes them to rows 5
        /// and 6. Destinations past the last row are skipped, and exceptions are logged.
        /// </summary>
        private void TableControl_EventCellLineInsertFromClipboard(Int32 i32SelectedLine)
        {
            if (i32SelectedLine < 0)
            {
                return;
            }

            if (CheckCopyPasteBufferEmpty == true)
            {
                return;
            }

            try
            {
                Int32 i32Difference = i32SelectedLine - this.gl_i32TrackSelected[0];

                for (int i = 0; i < gl_i32TrackSelected.Length; i++)
                {
                    int i32DestinationLine = this.gl_i32TrackSelected[i] + i32Difference;

                    if (i32DestinationLine < gl_blTrack.Length)
                    {
                        Array.Copy(
                            this.gl_blTrack2Copy[this.gl_i32TrackSelected[i]],
                            gl_blTrack[i32DestinationLine],
                            gl_blTrack2Copy[i].Length);
                    }
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEventsDirect2File(ex);
            }
        }

        /// <summary>
        /// Uses the same offset mapping as insert: each copied row lands at its old number plus the
        /// target minus the first selected row. Rows past the end are skipped.
        /// </summary>
        private void TableControl_EventCellLinePasteFromClipboard(Int32 i32SelectedLine)
        {
            if (i32SelectedLine < 0)
            {
                return;
            }

            if (CheckCopyPasteBufferEmpty == true)
            {
                return;
            }

            try
            {
                Int32 i32Difference = i32SelectedLine - this.gl_i32TrackSelected[0];

                for (int i = 0; i < gl_i32TrackSelected.Length; i++)
                {
                    int i32DestinationLine = this.gl_i32TrackSelected[i] + i32Difference;

                    if (i32DestinationLine < gl_blTrack.Length)
                    {
                        Array.Copy(
                            this.gl_blTrack2Copy[this.gl_i32TrackSelected[i]],
                            gl_blTrack[i32DestinationLine],
                            gl_blTrack2Copy[i].Length);
                    }
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEventsDirect2File(ex);
            }
        }


        /// <summary>
        /// Paste and insert use this to decide whether anything was copied: a null or zero-length
        /// snapshot counts as empty.
        /// </summary>
        private bool CheckCopyPasteBufferEmpty
        {
            get
            {
                if (this.gl_blTrack2Copy == null)
                {
                    return true;
                }

                if (this.gl_blTrack2Copy.Length <= 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Shows the flag editor for the current rows with the device's config ini. On OK the
        /// returned row arrays replace the current ones and the program is marked unsaved. A copy
        /// failure is logged and the flags stay as they were.
        /// </summary>
        private void menueFunctionOnOff_Click(object sender, EventArgs e)
        {
            FunctionOnOff functionOnOff = new FunctionOnOff(gl_blTrack, this._chamberData.PathIni);
            functionOnOff.ShowDialog();
            try
            {
                if (functionOnOff.GetOK == true)
                {
                    // This copies the references of the row arrays, as many as the current row
                    // count. A shorter returned array makes Array.Copy throw, which the catch
                    // below logs.
                    Array.Copy(
                        functionOnOff.GetTracks,
                        gl_blTrack,
                        gl_blTrack.Length
                        );
                    UnsavedChanges = true;
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEventsDirect2File(ex);
            }
        }


        /// <summary>
        /// Inserts an empty 16-flag array at the new row's index and shifts later rows down. With 4
        /// rows, adding at 1 gives [0, new, 1, 2, 3].
        /// </summary>
        void TableControl_EventCellLineAdd(int i32LineNo)
        {
            bool[][] blTrack = new bool[gl_blTrack.Length + 1][];

            for (int i = 0; i < i32LineNo; i++)
            {
                blTrack[i] = gl_blTrack[i];
            }

            blTrack[i32LineNo] = new bool[16];

            for (int i = i32LineNo + 1; i < blTrack.Length; i++)
            {
                blTrack[i] = gl_blTrack[i - 1];
            }

            CopyTrack2Global(blTrack);
        }

        /// <summary>
        /// Queues the removed row's flags first, for PushToUndoStack or MoveTracks, then closes the
        /// gap. With 4 rows, removing 1 gives [0, 2, 3].
        /// </summary>
        void TableControl_EventCellLineRemove(int i32LineNo)
        {
            gl_blTrackRemoved.Enqueue(gl_blTrack[i32LineNo]);
            bool[][] blTrack = new bool[gl_blTrack.Length - 1][];

            for (int i = 0; i < i32LineNo; i++)
            {
                blTrack[i] = gl_blTrack[i];
            }

            for (int i = i32LineNo; i < blTrack.Length; i++)
            {
                blTrack[i] = gl_blTrack[i + 1];
            }

            CopyTrack2Global(blTrack);
        }

        /// <summary>
        /// Replaces the global array with fresh 16-element copies of each row. Every source row
        /// needs at least 16 flags, or Array.Copy throws.
        /// </summary>
        void CopyTrack2Global(bool[][] blTrack)
        {
            gl_blTrack = new bool[blTrack.Length][];

            for (int i = 0; i < gl_blTrack.Length; i++)
            {
                gl_blTrack[i] = new bool[16];

                Array.Copy(
                    blTrack[i],
                    gl_blTrack[i],
                    16);
            }
        }

        /// <summary>
        /// Joins the current flags and the loaded flags, with the current ones first. When either
        /// side is null, the other is returned as it is. With 3 current and 2 loaded, a 5-entry
        /// array results.
        /// </summary>
        private bool[][] AttachTrack(bool[][] blTrackRead)
        {
            if (blTrackRead == null)
            {
                return gl_blTrack;
            }
            if (gl_blTrack == null)
            {
                return blTrackRead;
            }

            int i32TrackLength = 0;

            if (gl_blTrack != null)
            {
                i32TrackLength = gl_blTrack.Length;
            }
            if (blTrackRead != null)
            {
                i32TrackLength += blTrackRead.Length;
            }

            bool[][] blTrack = new bool[i32TrackLength][];

            int i32StartGlobal = 0;

            if (gl_blTrack != null)
            {
                i32StartGlobal = gl_blTrack.Length;

                for (int i = 0; i < gl_blTrack.Length; i++)
                {
                    blTrack[i] = gl_blTrack[i];
                }
            }

            if (blTrackRead != null)
            {
                for (int i = 0; i < blTrackRead.Length; i++)
                {
                    blTrack[i + i32StartGlobal] = blTrackRead[i];
                }
            }

            return blTrack;
        }

        #endregion

        /// <summary>
        /// Disposes the designer's components container, then the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The upper split panel holds the temperature tabs and the lower one
        /// holds all other tabs. The File, Edit and Chamber menus are set up with their shortcuts.
        /// Undo and redo handlers are attached in the constructor, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.temperatureTabControl = new System.Windows.Forms.TabControl();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripChamberLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripControllerLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuFileNew = new System.Windows.Forms.MenuItem();
            this.menuFileOpen = new System.Windows.Forms.MenuItem();
            this.menuFileAttach = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuFileSave = new System.Windows.Forms.MenuItem();
            this.menuFileSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuEditUndo = new System.Windows.Forms.MenuItem();
            this.menuEditRedo = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menueFunctionOnOff = new System.Windows.Forms.MenuItem();
            this.menuChamber = new System.Windows.Forms.MenuItem();
            this.menuGetProgram = new System.Windows.Forms.MenuItem();
            this.menuSendProgram = new System.Windows.Forms.MenuItem();
            this.menuDeleteProgram = new System.Windows.Forms.MenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(760, 261);
            this.tabControl1.TabIndex = 9;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(12, 6);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.temperatureTabControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(760, 510);
            this.splitContainer1.SplitterDistance = 245;
            this.splitContainer1.TabIndex = 11;
            // 
            // temperatureTabControl
            // 
            this.temperatureTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.temperatureTabControl.Location = new System.Drawing.Point(0, 0);
            this.temperatureTabControl.Name = "temperatureTabControl";
            this.temperatureTabControl.SelectedIndex = 0;
            this.temperatureTabControl.Size = new System.Drawing.Size(760, 245);
            this.temperatureTabControl.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripChamberLabel,
            this.toolStripControllerLabel,
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 540);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(784, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripChamberLabel
            // 
            this.toolStripChamberLabel.Name = "toolStripChamberLabel";
            this.toolStripChamberLabel.Size = new System.Drawing.Size(62, 17);
            this.toolStripChamberLabel.Text = "Chamber: ";
            // 
            // toolStripControllerLabel
            // 
            this.toolStripControllerLabel.Name = "toolStripControllerLabel";
            this.toolStripControllerLabel.Size = new System.Drawing.Size(66, 17);
            this.toolStripControllerLabel.Text = "Controller: ";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(641, 17);
            this.toolStripStatusLabel1.Spring = true;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Visible = false;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuChamber});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFileNew,
            this.menuFileOpen,
            this.menuFileAttach,
            this.menuItem16,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.menuItem17,
            this.menuFileExit});
            this.menuFile.Text = "File";
            // 
            // menuFileNew
            // 
            this.menuFileNew.Index = 0;
            this.menuFileNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuFileNew.Text = "New";
            this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Index = 1;
            this.menuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuFileOpen.Text = "Open";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileAttach
            // 
            this.menuFileAttach.Index = 2;
            this.menuFileAttach.Text = "Attach";
            this.menuFileAttach.Click += new System.EventHandler(this.menuFileAttach_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 3;
            this.menuItem16.Text = "-";
            // 
            // menuFileSave
            // 
            this.menuFileSave.Index = 4;
            this.menuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuFileSave.Text = "Save";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // menuFileSaveAs
            // 
            this.menuFileSaveAs.Index = 5;
            this.menuFileSaveAs.Text = "Save As..";
            this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 6;
            this.menuItem17.Text = "-";
            // 
            // menuFileExit
            // 
            this.menuFileExit.Index = 7;
            this.menuFileExit.Text = "Exit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 1;
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuEditUndo,
            this.menuEditRedo,
            this.menuItem1,
            this.menueFunctionOnOff});
            this.menuEdit.Text = "Edit";
            // 
            // menuEditUndo
            // 
            this.menuEditUndo.Index = 0;
            this.menuEditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.menuEditUndo.Text = "Undo";
            // 
            // menuEditRedo
            // 
            this.menuEditRedo.Index = 1;
            this.menuEditRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.menuEditRedo.Text = "Redo";
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // menueFunctionOnOff
            // 
            this.menueFunctionOnOff.Index = 3;
            this.menueFunctionOnOff.Text = "Functions on/off";
            this.menueFunctionOnOff.Click += new System.EventHandler(this.menueFunctionOnOff_Click);
            // 
            // menuChamber
            // 
            this.menuChamber.Index = 2;
            this.menuChamber.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuGetProgram,
            this.menuSendProgram,
            this.menuDeleteProgram});
            this.menuChamber.Text = "Chamber";
            // 
            // menuGetProgram
            // 
            this.menuGetProgram.Index = 0;
            this.menuGetProgram.Text = "Get Program";
            this.menuGetProgram.Click += new System.EventHandler(this.menuGetProgram_Click);
            // 
            // menuSendProgram
            // 
            this.menuSendProgram.Index = 1;
            this.menuSendProgram.Text = "Send Program";
            this.menuSendProgram.Click += new System.EventHandler(this.menuSendProgram_Click);
            // 
            // menuDeleteProgram
            // 
            this.menuDeleteProgram.Index = 2;
            this.menuDeleteProgram.Text = "Delete Program";
            this.menuDeleteProgram.Click += new System.EventHandler(this.menuDeleteProgram_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormMain";
            this.Text = "Form1";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
