using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Binder.ZALRONORProgramEditorTime.Common;

namespace Binder.CustomControls {

  /// <summary>
  /// Provides a combined control for editing of ramp and table parameter
  /// </summary>
  public class DiagramTableControl : UserControl {

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramTableControl"/> class.
    /// </summary>
    public DiagramTableControl() {
      InitializeComponent();

      Table.NewCommandCreated += HandleNewCommandCreated;
      Table.NewCommandCreated += HandleTableValueChanged;
      Table.CellMarked += OnCellMarked;
      Table.TableScroll += OnTableScroll;
      Table.BinderRowAdded += HandleBinderRowAdded;
      Table.BinderRowRemoved += HandleBinderRowDeleted;

      Diagram.GraphXValueChanged += OnDiagramXValueChanged;
      Diagram.GraphYValueChanged += OnDiagramYValueChanged;
      Diagram.ObjectCaptured += OnDiagramObjectCaptured;
      Diagram.DiagramScrolled += OnRampDiagramScrolled;
      Diagram.SegmentModeChanged += OnRampDiagramSegmentModeChanged;
      Diagram.GraphReleased += ForwardGraphReleased;
      Diagram.HoursInViewChanged += ForwardHoursInViewChanged;

      DiagramTableMacroCommand = new MacroCommand();

      Table.Select();
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the active segment.
    /// </summary>
    /// <value>The active segment.</value>
    public int ActiveSegment { get; set; }

    /// <summary>
    /// Gets or sets the removed segment.
    /// </summary>
    /// <value>The removed segment.</value>
    public int RemovedSegment { get; set; }

    /// <summary>
    /// Gets or sets the ramp mode start value.
    /// </summary>
    /// <value>The ramp mode start value.</value>
    public float RampModeStartValue { get { return Diagram.RampModeStartValue; } set { Diagram.RampModeStartValue = value; } }

    /// <summary>
    /// Gets or sets the maximum rows.
    /// </summary>
    /// <value>The maximum rows.</value>
    public int MaximumRows { get { return Table.MaximumRows; } set { Table.MaximumRows = value; } }

    /// <summary>
    /// Gets or sets the value converter used by the diagram and the table.
    /// </summary>
    /// <value>The value converter.</value>
    public IValueConverter ValueConverter {
      get { return Table.ValueConverter; }
      set { Table.ValueConverter = value; Diagram.ValueConverter = value; }
    }

    /// <summary>
    /// The current instance of the MacroCommand which keeps all commands done in the diagrams and tables.
    /// </summary>
    /// <value>The macro command of the diagram and table object pair.</value>
    public MacroCommand DiagramTableMacroCommand { get; private set; }

    /// <summary>
    /// Gets or sets the diagram scroll position.
    /// </summary>
    /// <value>The diagram scroll position.</value>
    public float DiagramScrollPosition {
      get { return Diagram.DiagramScrollPosition; }
      set {
        Diagram.DiagramScrollPosition = value;
        FirstDisplayedScrollingBinderRowIndex = Diagram.FirstVisibleObject;
      }
    }

    /// <summary>
    /// Gets or sets the diagram scroll size.
    /// </summary>
    /// <value>The diagram scroll size.</value>
    public float DiagramScrollSize { get { return Diagram.DiagramScrollSize; } set { Diagram.DiagramScrollSize = value; } }

    /// <summary>
    /// Gets or sets the diagram configuration.
    /// Configuration of the diagram consists of scrollbar configuration, timespan to show and
    /// the configurable colors for each of the individual drawn objects.
    /// </summary>
    /// <value>The configuration.</value>
    public DiagramConfig Configuration { get { return Diagram.Configuration; } set { Diagram.Configuration = value; } }

    /// <summary>
    /// Gets the width of the diagram panel.
    /// </summary>
    /// <value>The width of the diagram panel.</value>
    public int DiagramPanelWidth { get { return Diagram.DiagramPanelWidth; } }

    /// <summary>
    /// Gets or sets the index of the first displayed scrolling binder row.
    /// </summary>
    /// <value>The index of the first displayed scrolling binder row.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int FirstDisplayedScrollingBinderRowIndex { get { return Table.FirstDisplayedScrollingRowIndex; } set { Table.FirstDisplayedScrollingRowIndex = value; } }

    /// <summary>
    /// Gets or sets the Upper limit of y-Values.
    /// </summary>
    /// <value>The Y-Values upper limit.</value>
    public float YIndexUpperLimit {
      get { return Diagram.YIndexUpperLimit; }
      set { if (Diagram.YIndexUpperLimit != value) Diagram.YIndexUpperLimit = value; }
    }

    /// <summary>
    /// Gets or sets the Lower Limit of y-Values.
    /// </summary>
    /// <value>The Y-Values lower limit.</value>
    public float YIndexLowerLimit {
      get { return Diagram.YIndexLowerLimit; }
      set { if (Diagram.YIndexLowerLimit != value) Diagram.YIndexLowerLimit = value; }
    }

    /// <summary>
    /// Gets or sets the upper boarder.
    /// </summary>
    /// <value>The upper boarder.</value>
    public float YIndexUpperBoarder { get { return Diagram.YIndexUpperBoarder; } set { Diagram.YIndexUpperBoarder = value; } }

    /// <summary>
    /// Gets or sets the lower boarder.
    /// </summary>
    /// <value>The lower boarder.</value>
    public float YIndexLowerBoarder { get { return Diagram.YIndexLowerBoarder; } set { Diagram.YIndexLowerBoarder = value; } }

    public int TimespanInView {
      get { return Diagram.TimespanInView; }
      set { Diagram.TimespanInView = value; }
    }

    public IList Database {
      get { return Table.Database; }
      set {
        Table.Database = value;
        Diagram.Database = value;
      }
    }

    public string ValueName {
      get { return Table.ValueName; }
      set {
        Table.ValueName = value;
        Diagram.ValueNames.Add(value);
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Marks the section with the specified section number.
    /// </summary>
    /// <param name="sectionNr">The section number.</param>
    public void MarkSection(int sectionNr) {
      ActiveSegment = sectionNr;

      Diagram.MarkSegment(ActiveSegment);
      Table.MarkRow(ActiveSegment);
    }

    public override void Refresh() {
      base.Refresh();

      Diagram.Refresh();
      Table.Refresh();
    }

    public void SetGraphColor(Color newGraphColor) {
      Diagram.SetGraphColor(newGraphColor);
    }
    #endregion

    #region Private methods

    private void HandleBinderRowDeleted(object sender, EventArgs e) {
      OnSegmentRemoved(EventArgs.Empty);
    }


    private void HandleBinderRowAdded(object sender, EventArgs e) {
      OnSegmentAdded(EventArgs.Empty);
    }

    private void ForwardHoursInViewChanged(object sender, EventArgs e) {
      OnHoursInViewChanged(EventArgs.Empty);
    }

    private void ForwardGraphReleased(object sender, EventArgs e) {
      if (this.Diagram.DiagramMacroCommand != null)
        DiagramTableMacroCommand.Add(this.Diagram.DiagramMacroCommand);

      OnGraphReleased(EventArgs.Empty);
    }

    private void HandleTableValueChanged(object sender, EventArgs e) {
      OnTableValueChanged(EventArgs.Empty);
    }


    private void HandleNewCommandCreated(object sender, EventArgs e) {
      DiagramTableMacroCommand.Add(Table.TableMacroCommand);

      OnNewCommandCreated(EventArgs.Empty);

      DiagramTableMacroCommand = new MacroCommand();
    }

    private void OnDiagramXValueChanged(object sender, EventArgs e) {
      DiagramTableMacroCommand.Add(Diagram.DiagramMacroCommand);
      OnXValueChanged(EventArgs.Empty);
    }

    private void OnDiagramYValueChanged(object sender, EventArgs e) {
      DiagramTableMacroCommand.Add(Diagram.DiagramMacroCommand);

      OnYValueChanged(EventArgs.Empty);
    }

    private void OnRampDiagramSegmentModeChanged(object sender, EventArgs e) {
      DiagramTableMacroCommand = new MacroCommand();

      DiagramTableMacroCommand.Add(Diagram.DiagramMacroCommand);
      OnSegmentModeChanged(EventArgs.Empty);
    }

    private void OnCellMarked(object sender, EventArgs e) {
      DiagramTableMacroCommand = new MacroCommand();

      Diagram.MarkSegment(Table.MarkedRow);

      ActiveSegment = Table.MarkedRow;

      OnSegmentEdit(EventArgs.Empty);
    }

    private void OnDiagramObjectCaptured(object sender, EventArgs e) {
      ActiveSegment = Diagram.ActiveSegment;

      Table.MarkRow(ActiveSegment);

      DiagramTableMacroCommand = new MacroCommand();

      OnSegmentEdit(EventArgs.Empty);
    }

    private void OnTableScroll(object sender, EventArgs e) {
      Diagram.ScrollDiagramPanel(Table.FirstDisplayedScrollingRowIndex);

      OnScrolled(EventArgs.Empty);
    }

    private void OnRampDiagramScrolled(object sender, EventArgs e) {
      Table.FirstDisplayedScrollingRowIndex = Diagram.FirstVisibleObject;

      OnScrolled(EventArgs.Empty);
    }

    private void disableToolStripMenuItem_Click(object sender, EventArgs e) {
      Visible = false;
    }
    #endregion

    #region Event implementation

    #region X Value Changed
    /// <summary>Occurs when [x value changed].</summary>
    public event EventHandler XValueChanged;


    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>XValueChanged event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnXValueChanged(EventArgs e) {
      EventHandler eh = XValueChanged;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Y Value Changed
    /// <summary>Occurs when [y value changed].</summary>
    public event EventHandler YValueChanged;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>YValueChanged event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnYValueChanged(EventArgs e) {
      EventHandler eh = YValueChanged;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region New Command Created
    /// <summary>Occurs when [new command created].</summary>
    public event EventHandler NewCommandCreated;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>NewCommandCreated event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnNewCommandCreated(EventArgs e) {
      EventHandler eh = NewCommandCreated;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Table Value Changed
    /// <summary>Occurs when [table value changed].</summary>
    public event EventHandler TableValueChanged;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>TableValueChanged event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnTableValueChanged(EventArgs e) {
      EventHandler eh = TableValueChanged;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Segment Edit
    /// <summary>Occurs when [segment edit].</summary>
    public event EventHandler SegmentEdit;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>SegmentEdit event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnSegmentEdit(EventArgs e) {
      EventHandler eh = SegmentEdit;

      if (eh != null)
        eh(this, e);
    }
    #endregion

    #region Scrolled
    /// <summary>Occurs when [scrolled].</summary>
    public event EventHandler Scrolled;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>Scrolled event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnScrolled(EventArgs e) {
      EventHandler eh = Scrolled;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Segment Mode Changed
    /// <summary>Occurs when [segment mode changed].</summary>
    public event EventHandler SegmentModeChanged;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>SegmentModeChanged event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnSegmentModeChanged(EventArgs e) {
      EventHandler eh = SegmentModeChanged;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Graph Released
    /// <summary>Occurs when [graph released].</summary>
    public event EventHandler GraphReleased;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>GraphReleased event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnGraphReleased(EventArgs e) {
      EventHandler eh = GraphReleased;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Hours In View Changed
    /// <summary>Occurs when [hours in view changed].</summary>
    public event EventHandler HoursInViewChanged;

    ///<summary>
    ///Protected method, that allows to call the <paramref name="e"/>HoursInViewChanged event
    ///</summary>
    ///<param name="e"></param>
    protected virtual void OnHoursInViewChanged(EventArgs e) {
      EventHandler eh = HoursInViewChanged;

      if (eh != null) eh(this, e);
    }
    #endregion

    #region Segment Added
    /// <summary>Occurs when [segment added].</summary>
    public event EventHandler SegmentAdded;

    /// <summary>
    /// Fires an event that a binder row has been added
    /// </summary>
    /// <param name="e">EventArgs</param>
    protected virtual void OnSegmentAdded(EventArgs e) {
      EventHandler eh = SegmentAdded;

      if (eh != null)
        eh(this, e);
    }
    #endregion

    #region Segment Removed
    /// <summary>Occurs when [segment removed].</summary>
    public event EventHandler SegmentRemoved;

    /// <summary>
    /// Fires an event that a binder row has been deleted
    /// </summary>
    /// <param name="e">EventArgs</param>
    protected virtual void OnSegmentRemoved(EventArgs e) {
      EventHandler eh = SegmentRemoved;

      if (eh != null)
        eh(this, e);
    }
    #endregion

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private SplitContainer splitContainer1;
    private TableControl Table;
    private DiagramControl Diagram;


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      DiagramConfig configObj = new DiagramConfig();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.Diagram = new DiagramControl();
      this.Table = new TableControl();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.Diagram);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.Table);
      this.splitContainer1.Size = new System.Drawing.Size(992, 333);
      this.splitContainer1.SplitterDistance = 745;
      this.splitContainer1.TabIndex = 3;
      // 
      // Diagram
      // 
      this.Diagram.Configuration = configObj;
      this.Diagram.DiagramScrollPosition = 0F;
      this.Diagram.DiagramScrollSize = 50F;
      this.Diagram.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Diagram.Location = new System.Drawing.Point(0, 0);
      this.Diagram.Name = "Diagram";
      this.Diagram.Size = new System.Drawing.Size(745, 333);
      this.Diagram.TabIndex = 0;

      // 
      // Table
      // 
      this.Table.AutoScroll = true;
      this.Table.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Table.Location = new System.Drawing.Point(0, 0);
      this.Table.MaximumRows = 0;
      this.Table.Name = "Table";
      this.Table.Size = new System.Drawing.Size(243, 333);
      this.Table.TabIndex = 0;
      this.Table.ValueName = null;
      // 
      // DiagramTableControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainer1);
      this.Name = "DiagramTableControl";
      this.Size = new System.Drawing.Size(992, 333);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
