using System; 
using System.Collections; 
using System.Collections.Generic; 
using System.ComponentModel; 
using System.Drawing; 
using System.Reflection; 
using System.Windows.Forms; 
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.LogFile;
using Binder.HelperClasses;


namespace Binder.CustomControls {
    public partial class TableControl : UserControl {
        
        /// <summary>
        /// Occurs when [cell marked].
        /// </summary>
        public event EventHandler CellMarked;
        
        /// <summary>
        /// Occurs when [table scroll].
        /// </summary>
        public event EventHandler TableScroll;
        
        /// <summary>
        /// Occurs when [binder row added].
        /// </summary>
        public event EventHandler BinderRowAdded;
        
        /// <summary>
        /// Occurs when [binder row removed].
        /// </summary>
        public event EventHandler BinderRowRemoved;
        
        /// <summary>
        /// Occurs when [new command created].
        /// </summary>
        public event EventHandler NewCommandCreated;
        
        /// <summary>
        /// Occurs when [table visible changed].
        /// </summary>
        public event EventHandler TableVisibleChanged;

        #region EventDelegates
        
        /// <summary>
        /// Delegate CellLineAddEventDelegate
        /// </summary>
        /// <param name="i32LineNo">The i32 line no.</param>
        public delegate void CellLineAddEventDelegate(int i32LineNo);

        /// <summary>
        /// The routine to Add a delegate
        /// </summary>
        public static event CellLineAddEventDelegate EventCellLineAdd;

        /// <summary>
        /// Throws the cell line add.
        /// </summary>
        /// <param name="i32LineNo">The i32 line no.</param>
        private void ThrowCellLineAdd(int i32LineNo)
        {
            if (i32LineNo < 0 || i32LineNo > 100)
                return;

            if (EventCellLineAdd != null)
                EventCellLineAdd(i32LineNo);

        }

        public delegate void CellLineRemoveEventDelegate(int i32LineNo);

        /// <summary>
        /// The routine to Add a delegate
        /// </summary>

        public static event CellLineRemoveEventDelegate EventCellLineRemove;
        
        /// <summary>
        /// Throws the cell line remove.
        /// </summary>
        /// <param name="i32LineNo">The i32 line no.</param>
        private void ThrowCellLineRemove(int i32LineNo)
        {
            if (i32LineNo < 0 || i32LineNo > 100)
                return;

            if (EventCellLineRemove != null)
                EventCellLineRemove(i32LineNo);

        }

        public delegate void CellLineCopyToClipboardEventDelegate(List<int> i32LineNo);

        /// <summary>
        /// The delegate can be plugged to other components
        /// </summary>
        public static event CellLineCopyToClipboardEventDelegate EventCellLineCopyToClipboard;
        
        /// <summary>
        /// Throws the cell line copy to clipboard.
        /// </summary>
        /// <param name="i32LineNo">The i32 line no.</param>
        private void ThrowCellLineCopyToClipboard(List<int> i32LineNo)
        {
            if (i32LineNo == null)
                return;
            if (i32LineNo.Count <= 0)
                return;
            for (int i = 0; i < i32LineNo.Count; i++)
            {
                if (i32LineNo[i] < 0 || i32LineNo[i] > 100)
                    return;
            }
            if (EventCellLineCopyToClipboard != null)
                EventCellLineCopyToClipboard(i32LineNo);

        }


        public delegate void CellLinePasteFromClipboardEventDelegate(int i32LineNo);

        /// <summary>
        /// The routine to Add a delegate
        /// </summary>

        public static event CellLinePasteFromClipboardEventDelegate EventCellLinePasteFromClipboard;
        
        /// <summary>
        /// Throws the cell line paste from clipboard.
        /// </summary>
        /// <param name="i32LineNo">The i32 line no.</param>
        private void ThrowCellLinePasteFromClipboard(int i32LineNo)
        {
            if (i32LineNo < 0 || i32LineNo > 100)
                return;

            if (EventCellLinePasteFromClipboard != null)
                EventCellLinePasteFromClipboard(i32LineNo);

        }

        public delegate void CellLineInsertFromClipboardEventDelegate(int i32LineNo);

        /// <summary>
        /// The routine to Add a delegate
        /// </summary>

        public static event CellLineInsertFromClipboardEventDelegate EventCellLineInsertFromClipboard;
        
        /// <summary>
        /// Throws the cell line insert from clipboard.
        /// </summary>
        /// <param name="i32LineNo">The i32 line no.</param>
        private void ThrowCellLineInsertFromClipboard(int i32LineNo)
        {
            if (i32LineNo < 0 || i32LineNo > 100)
                return;

            if (EventCellLineInsertFromClipboard != null)
                EventCellLineInsertFromClipboard(i32LineNo);

        }

        #endregion EventDelegates

        #region EventInvokers

        /// <summary>
        /// Called when [binder row added].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnBinderRowAdded(EventArgs e)
        {
            if (this.BinderRowAdded != null)
                this.BinderRowAdded(this, e);
        }

        /// <summary>
        /// Called when [table scroll].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnTableScroll(EventArgs e)
        {
            if (this.TableScroll != null)
                this.TableScroll(this, e);
        }

        /// <summary>
        /// Called when [table visible changed].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnTableVisibleChanged(EventArgs e)
        {
            if (this.TableVisibleChanged != null)
                this.TableVisibleChanged(this, e);
        }

        /// <summary>
        /// Called when [new command created].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnNewCommandCreated(EventArgs e)
        {
            if (this.NewCommandCreated != null)
                this.NewCommandCreated(this, e);
        }

        /// <summary>
        /// Called when [cell marked].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnCellMarked(EventArgs e)
        {
            if (this.CellMarked != null)
                this.CellMarked(this, e);
        }

        /// <summary>
        /// Called when [binder row removed].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnBinderRowRemoved(EventArgs e)
        {
            if (this.BinderRowRemoved != null)
                BinderRowRemoved(this, e);
        }
        #endregion EventInvokers

        private bool _eventsDisabled;

        private bool _activePasting;
        
        /// <summary>
        /// Gets or sets the name of the value.
        /// </summary>
        /// <value>The name of the value.</value>
        public string ValueName { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the program.
        /// </summary>
        /// <value>The name of the program.</value>
        private string ProgramName { get; set; }
        
        /// <summary>
        /// Gets the marked row.
        /// </summary>
        /// <value>The marked row.</value>
        public int MarkedRow { get; private set; }
        
        /// <summary>
        /// Gets the table macro command.
        /// </summary>
        /// <value>The table macro command.</value>
        public MacroCommand TableMacroCommand { get; private set; }
        
        /// <summary>
        /// Gets or sets the value converter.
        /// </summary>
        /// <value>The value converter.</value>
        public IValueConverter ValueConverter { get; set; }

        private IList _database;

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>The database.</value>
        public IList Database
        {
            get
            {
                return _database;
            }

            set
            {
                if (Database != null && typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
                {
                    IBObservableCollection collection = (IBObservableCollection)Database;
                    
                    collection.BCollectionChanged -= this.FitWholeTableToDatabase;
                    
                    collection.BPropertyChanged -= this.FitTableCellToProperty;
                }

                _database = value;

                InitializeColumns();

                if (typeof(IBObservableCollection).IsAssignableFrom(_database.GetType()))
                {
                    IBObservableCollection collection = (IBObservableCollection)_database;
                    
                    collection.BCollectionChanged += this.FitWholeTableToDatabase;
                    
                    collection.BPropertyChanged += this.FitTableCellToProperty;
                }

                doubleBufferedDataGrid1.RowCount = _database.Count;

            }
        }

        /// <summary>
        /// Gets or sets the first displayed scrolling row index.
        /// </summary>
        /// <value>The first displayed scrolling row index.</value>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public int FirstDisplayedScrollingRowIndex
        {
            get { return doubleBufferedDataGrid1.FirstDisplayedScrollingRowIndex; }
            
            set
            {
                if (value < doubleBufferedDataGrid1.RowCount)
                {
                    _eventsDisabled = true;
                    doubleBufferedDataGrid1.FirstDisplayedScrollingRowIndex = value;
                    _eventsDisabled = false;
                    
                }
                
                else
                    doubleBufferedDataGrid1.FirstDisplayedScrollingRowIndex = doubleBufferedDataGrid1.RowCount - 1;
            }
        }

        /// <summary>
        /// Gets or sets the maximum rows.
        /// </summary>
        /// <value>The maximum rows.</value>
        public int MaximumRows { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="TableControl"/> class.
        /// </summary>
        public TableControl()
        {
            InitializeComponent();

            // Subscribe for the display events.
            this.doubleBufferedDataGrid1.CellValueNeeded += new DataGridViewCellValueEventHandler(HandleCellValueNeeded);
            this.doubleBufferedDataGrid1.CellValuePushed += new DataGridViewCellValueEventHandler(HandleCellValueChanged);
            this.doubleBufferedDataGrid1.CellEnter += new DataGridViewCellEventHandler(HandleCellEnter);
            this.doubleBufferedDataGrid1.Scroll += new ScrollEventHandler(HandleDataGridScroll);
            this.doubleBufferedDataGrid1.CellPainting += new DataGridViewCellPaintingEventHandler(HandleCellPainting);
            this.doubleBufferedDataGrid1.CellBeginEdit += new DataGridViewCellCancelEventHandler(DisableHotkeys);
            this.doubleBufferedDataGrid1.CellEndEdit += new DataGridViewCellEventHandler(EnableHotkeys);

            this.copyToolStripMenuItem.Click += new EventHandler(copyToolStripMenuItem_Click);
            this.pasteToolStripMenuItem.Click += new EventHandler(pasteToolStripMenuItem_Click);

            tableVisibleMenu.VisibleChanged += new EventHandler(CheckAvailableOptions);

            this.doubleBufferedDataGrid1.DefaultCellStyle.SelectionBackColor = Color.LightGray;
            this.doubleBufferedDataGrid1.DefaultCellStyle.SelectionForeColor = Color.Black;

            ValueConverter = null;
            TableMacroCommand = new MacroCommand();
        }

        /// <summary>
        /// Disables the hotkeys.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DisableHotkeys(object sender, EventArgs e)
        {
            this.tableVisibleMenu.Enabled = false;

        }

        /// <summary>
        /// Enables the hotkeys.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void EnableHotkeys(object sender, EventArgs e)
        {
            tableVisibleMenu.Enabled = true;
        }

        /// <summary>
        /// Fits the whole table to database.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Binder.ZALRONORProgramEditorTime.Common.BCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void FitWholeTableToDatabase(object sender, BCollectionChangedEventArgs e)
        {
            _eventsDisabled = true;

            int firstDisplayedRow = 0;
            
            if (this.Visible)
                firstDisplayedRow = this.doubleBufferedDataGrid1.FirstDisplayedScrollingRowIndex;

            doubleBufferedDataGrid1.Rows.Clear();
            doubleBufferedDataGrid1.RowCount = _database.Count;

            if (_database.Count == 0) // handle table with no rows
                CallAddBinderRowCommand(0);
            
            if (this.Visible && firstDisplayedRow >= 0 && firstDisplayedRow < doubleBufferedDataGrid1.Rows.Count) 
                doubleBufferedDataGrid1.FirstDisplayedScrollingRowIndex = firstDisplayedRow;
            
            _eventsDisabled = false;

            doubleBufferedDataGrid1.Refresh();
        }

        /// <summary>
        /// Fits the table cell to property.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Binder.ZALRONORProgramEditorTime.Common.BPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void FitTableCellToProperty(object sender, BPropertyChangedEventArgs e)
        {
            doubleBufferedDataGrid1.Refresh();
        }

        /// <summary>
        /// Initializes the columns.
        /// </summary>
        private void InitializeColumns()
        {

            Type realType = _database.GetType().GetGenericArguments()[0];
            PropertyInfo[] properties = realType.GetProperties();

            this.doubleBufferedDataGrid1.Columns.Clear();
            
            List<DropDownMenuOption> selectedOptions;

            foreach (PropertyInfo p in properties)
            {
                selectedOptions = new List<DropDownMenuOption>();

                foreach (Attribute att in p.GetCustomAttributes(true))
                {
                    // only use declared options, use all declared options
                    if (att is DropDownMenuOption)
                        selectedOptions.Add((DropDownMenuOption)att);
                }

                if (selectedOptions.Count > 0)
                {
                    // create new combo box column
                    DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
                    cb.HeaderText = p.Name;
                    cb.Name = p.Name;
                    
                    foreach (DropDownMenuOption selectedStatement in selectedOptions)
                    {
                        cb.Items.Add(selectedStatement.DisplayText);
                    }
                    
                    this.doubleBufferedDataGrid1.Columns.Add(cb);
                }

                else
                {
                    DataGridViewColumn addCol = new DataGridViewTextBoxColumn();
                    addCol.Name = p.Name;
                    addCol.HeaderText = p.Name;

                    this.doubleBufferedDataGrid1.Columns.Add(addCol);

                        
                }
            }
        }


        /// <summary>
        /// Sets the name of the column.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="columnName">Name of the column.</param>
        public void SetColumnName(string propertyName, string columnName)
        {
            doubleBufferedDataGrid1.Columns[propertyName].HeaderText = columnName;
        }

        /// <summary>
        /// Marks the row.
        /// </summary>
        /// <param name="rowNumber">The row number.</param>
        public void MarkRow(int rowNumber)
        {
            _eventsDisabled = true;

            MarkedRow = rowNumber;

            if (rowNumber < doubleBufferedDataGrid1.RowCount)
                doubleBufferedDataGrid1.CurrentCell = doubleBufferedDataGrid1.Rows[rowNumber].Cells[0];

            _eventsDisabled = false;
        }

        /// <summary>
        /// Calls the table set element command.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="value">The value.</param>
        private void CallTableSetElementCommand(int segment, string columnName, object value)
        {
            try
            {
                SetElementCommand command = new SetElementCommand(_database, segment, ValueName, columnName, value, ValueConverter);
                command.Do();
                TableMacroCommand.Add(command);
            }
            catch (FormatException e)
            {
                BLogFile lf = new BLogFile();
                
                lf.LogEventsDirect2File(e);
            }
        }

        /// <summary>
        /// Calls the add binder row command.
        /// </summary>
        /// <param name="BinderRowNr">The binder row nr.</param>
        private void CallAddBinderRowCommand(int BinderRowNr)
        {
            if (Database.Count < MaximumRows)
            {
                AddRowCommand command = new AddRowCommand(_database, BinderRowNr);
                command.Do();
                TableMacroCommand.Add(command);
                
                ThrowCellLineAdd(BinderRowNr);
           }
        }

        /// <summary>
        /// Calls the remove binder row command.
        /// </summary>
        /// <param name="BinderRowNr">The binder row nr.</param>
        private void CallRemoveBinderRowCommand(int BinderRowNr)
        {
            RemoveBinderRowCommand command = new RemoveBinderRowCommand(_database, BinderRowNr);
            command.Do();
            TableMacroCommand.Add(command);
            
            ThrowCellLineRemove(BinderRowNr);
        }

        /// <summary>
        /// Handles the cell painting.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellPaintingEventArgs"/> instance containing the event data.</param>
        private void HandleCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == -1 && e.RowIndex > -1)
            {

                e.PaintBackground(e.CellBounds, true);

                using (SolidBrush foreColorBrush = new SolidBrush(Color.Black))
                {

                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;

                    e.Graphics.DrawString((e.RowIndex + 1).ToString(), e.CellStyle.Font, foreColorBrush, e.CellBounds, stringFormat);
                        
                }


                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the cell enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void HandleCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!_eventsDisabled)
            {
                MarkedRow = e.RowIndex;

                if (MarkedRow >= 0)
                    OnCellMarked(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the cell value needed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellValueEventArgs"/> instance containing the event data.</param>
        private void HandleCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (!_eventsDisabled)
            {
                DataGridView grid = (DataGridView)sender;

                GetElementCommand command = new GetElementCommand(_database, e.RowIndex, ValueName, grid.Columns[e.ColumnIndex].Name, ValueConverter);

                command.Do();

                e.Value = command.ResultValue;
            }
        }

        /// <summary>
        /// Handles the cell value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellValueEventArgs"/> instance containing the event data.</param>
        private void HandleCellValueChanged(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.Value != null && !_eventsDisabled)
            {
                DataGridView grid = (DataGridView)sender;

                if (!_activePasting)
                    TableMacroCommand = new MacroCommand();

                CallTableSetElementCommand(e.RowIndex, grid.Columns[e.ColumnIndex].Name, e.Value);

                if (!_activePasting)
                    OnNewCommandCreated(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the binder row added.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HandleBinderRowAdded(object sender, EventArgs e)
        {
            OnBinderRowAdded(EventArgs.Empty);
        }

        /// <summary>
        /// Handles the binder row removed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HandleBinderRowRemoved(object sender, EventArgs e)
        {
            OnBinderRowRemoved(EventArgs.Empty);
        }

        /// <summary>
        /// Handles the data grid scroll.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ScrollEventArgs"/> instance containing the event data.</param>
        private void HandleDataGridScroll(object sender, ScrollEventArgs e)
        {
            if (!_eventsDisabled && e.ScrollOrientation == ScrollOrientation.VerticalScroll)
                OnTableScroll(EventArgs.Empty);
        }

        /// <summary>
        /// Gets the selected rows.
        /// </summary>
        /// <returns>List{System.Int32}.</returns>
        private List<int> GetSelectedRows()
        {
            List<int> rowList = new List<int>();

            foreach (DataGridViewCell cell in this.doubleBufferedDataGrid1.SelectedCells)
            {
                if (!rowList.Contains(cell.RowIndex))
                    rowList.Add(cell.RowIndex);
            }

            rowList.Sort();

            return rowList;
        }

        /// <summary>
        /// Checks if add row is available.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        private bool CheckIfAddRowIsAvailable()
        {
            if (this.doubleBufferedDataGrid1.SelectedCells.Count > 0 && Database.Count < MaximumRows)
            {
                List<int> rowList = GetSelectedRows();

                for (int i = 0; i < (rowList.Count - 1); i++)
                {
                    if (rowList[i + 1] - rowList[i] != 1)
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if delete is available.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        private bool CheckIfDeleteIsAvailable()
        {
            if (this.doubleBufferedDataGrid1.SelectedCells.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Checks if paste is available.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        private bool CheckIfPasteIsAvailable()
        {
           if (this.doubleBufferedDataGrid1.SelectedCells.Count > 0 && Clipboard.GetDataObject() != null)
                return true;

           return false;
        }

        /// <summary>
        /// Adds the rows above marked locations.
        /// </summary>
        private void AddRowsAboveMarkedLocations()
        {
            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
                ((IBObservableCollection)Database).RaiseEvents = false;

            TableMacroCommand = new MacroCommand();

            List<int> rowList = GetSelectedRows();

            for (int i = 0; i < rowList.Count; i++)
            {
                CallAddBinderRowCommand(rowList[0]);
            }

            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
            {
                ((IBObservableCollection)Database).RaiseEvents = true;
                ((IBObservableCollection)Database).ResetBindings();
            }

            OnNewCommandCreated(EventArgs.Empty);

        }

        /// <summary>
        /// Adds the rows below marked locations.
        /// </summary>
        private void AddRowsBelowMarkedLocations()
        {
            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
                ((IBObservableCollection)Database).RaiseEvents = false;

            TableMacroCommand = new MacroCommand();

            List<int> rowList = GetSelectedRows();

            for (int i = 0; i < rowList.Count; i++)
            {
                CallAddBinderRowCommand(rowList[(rowList.Count - 1)] + 1);
            }

            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
            {
                ((IBObservableCollection)Database).RaiseEvents = true;
                ((IBObservableCollection)Database).ResetBindings();
            }

            OnNewCommandCreated(EventArgs.Empty);

        }

        /// <summary>
        /// Deletes the marked rows.
        /// </summary>
        private void DeleteMarkedRows()
        {
            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
                ((IBObservableCollection)Database).RaiseEvents = false;

            TableMacroCommand = new MacroCommand();

            List<int> rowList = GetSelectedRows();

            for (int i = rowList.Count - 1; i >= 0; i--)
            {
                CallRemoveBinderRowCommand(rowList[i]);
            }

            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
            {
                ((IBObservableCollection)Database).RaiseEvents = true;
                ((IBObservableCollection)Database).ResetBindings();
            }

            OnNewCommandCreated(EventArgs.Empty);
        }

        /// <summary>
        /// Copies to clipboard.
        /// </summary>
        private void CopyToClipboard()
        {
            DataObject content = this.doubleBufferedDataGrid1.GetClipboardContent();

            if (content != null)
            {
                Clipboard.SetDataObject(content);

                ThrowCellLineCopyToClipboard(GetSelectedRows());
            }

        }

        /// <summary>
        /// Pastes the clipboard value.
        /// </summary>
        /// <param name="insert">if set to <c>true</c> [insert].</param>
        private void PasteClipboardValue(bool insert)
        {
            _activePasting = true;

            if(typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
                ((IBObservableCollection)Database).RaiseEvents = false;

            try
            {
            TableMacroCommand = new MacroCommand();

            if (Clipboard.GetDataObject() == null)
                return;

            DataGridViewCell firstCell;
            DataGridViewCell cell;

            firstCell = GetStartCell(this.doubleBufferedDataGrid1);

            Dictionary<int, Dictionary<int, string>> clipboardValues = ClipBoardValues(Clipboard.GetText());

            int iRow = firstCell.RowIndex;

            //row used for Thrower
            int tRow = firstCell.RowIndex;
            int tCol;

            foreach (int row in clipboardValues.Keys)
            {
                tCol = firstCell.ColumnIndex;

                if (insert) CallAddBinderRowCommand(iRow);

                foreach (int col in clipboardValues[row].Keys)
                {
                    if (tCol <= this.doubleBufferedDataGrid1.Columns.Count - 1 && iRow <= this.doubleBufferedDataGrid1.Rows.Count - 1 && clipboardValues[row][col] != string.Empty)
                    {
                        cell = this.doubleBufferedDataGrid1[tCol, iRow];

                        cell.Value = clipboardValues[row][col];

                        
                    }
                    tCol++;
                }

                iRow++;

            }

            if (insert)
                ThrowCellLineInsertFromClipboard(tRow);

            else
                ThrowCellLinePasteFromClipboard(tRow);
            }
            finally
            {
            if (typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
            {
                ((IBObservableCollection)Database).RaiseEvents = true;
                ((IBObservableCollection)Database).ResetBindings();
            }

            _activePasting = false;
            }

            OnNewCommandCreated(EventArgs.Empty);
        }
    

        /// <summary>
        /// Gets the start cell.
        /// </summary>
        /// <param name="dgView">The dg view.</param>
        /// <returns>System.Windows.Forms.DataGridViewCell.</returns>
        private DataGridViewCell GetStartCell(DataGridView dgView)
        {
            if (dgView.SelectedCells.Count == 0)
                return null;

            int rowIndex = dgView.Rows.Count - 1;
            int colIndex = dgView.Columns.Count - 1;

            foreach (DataGridViewCell dgvCell in dgView.SelectedCells)
            {
                if (dgvCell.RowIndex < rowIndex)
                    rowIndex = dgvCell.RowIndex;

                if (dgvCell.ColumnIndex < colIndex)
                    colIndex = dgvCell.ColumnIndex;
            }

            return dgView[colIndex, rowIndex];


        }

        /// <summary>
        /// Clips the board values.
        /// </summary>
        /// <param name="clipboardValue">The clipboard value.</param>
        /// <returns>Dictionary{System.Int32, Dictionary{System.Int32, System.String}}.</returns>
        private Dictionary<int, Dictionary<int, string>> ClipBoardValues(string clipboardValue)
        {
            Dictionary<int, Dictionary<int, string>> copyValues = new Dictionary<int, Dictionary<int, string>>();

            string[] lines = clipboardValue.TrimEnd('\r', '\n').Split('\n');

            for (int i = 0; i <= lines.Length - 1; i++)
            {
                copyValues[i] = new Dictionary<int, string>();
                string[] lineContent = lines[i].Split('\t');
                
                if (lineContent.Length == 0)
                    copyValues[i][0] = string.Empty;
                
                else
                {
                    for (int j = 0; j <= lineContent.Length - 1; j++)
                    {
                        copyValues[i][j] = lineContent[j].Trim();
                    }
                }
            }

            return copyValues;
        }

        /// <summary>
        /// Handles the Click event of the pasteToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.doubleBufferedDataGrid1.SelectedCells.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No cells selected!", "Paste", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            PasteClipboardValue(false);
        }

        /// <summary>
        /// Handles the Click event of the insertToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void insertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.doubleBufferedDataGrid1.SelectedCells.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No cells selected!", "Insert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            PasteClipboardValue(true);
        }

        /// <summary>
        /// Handles the Click event of the copyToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();

        }

        /// <summary>
        /// Handles the Click event of the deleteToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.doubleBufferedDataGrid1.SelectedCells.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No cells selected!", "Delete", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DeleteMarkedRows();
            
        }

        /// <summary>
        /// Handles the Click event of the addAboveToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void addAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (this.doubleBufferedDataGrid1.SelectedCells.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No cells selected!", "Add Row", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AddRowsAboveMarkedLocations();
        }

        /// <summary>
        /// Handles the Click event of the belowToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void belowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.doubleBufferedDataGrid1.SelectedCells.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No cells selected!", "Add Row", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AddRowsBelowMarkedLocations();
        }

        /// <summary>
        /// Checks the available options.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CheckAvailableOptions(object sender, System.EventArgs e)
        {
            if (tableVisibleMenu.Visible)
            {
                
                addAboveToolStripMenuItem.Enabled = true;
                belowToolStripMenuItem.Enabled = true;
                
                if (!CheckIfAddRowIsAvailable())
                {
                    addAboveToolStripMenuItem.Enabled = false;
                    belowToolStripMenuItem.Enabled = false;
                }
            }
        }
    }
}
