#region
using System;
using System.Drawing;
using System.Windows.Forms;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.CustomControls.Logic;
using Binder.HelperClasses;
#endregion

namespace Binder.CustomControls
{
    public class DiagramControl : UserControl
    {
        private const int RampMode = Mode.Ramp;
        private const int StepMode = Mode.Step;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DoubleBufferedPanel yIndexPanel;
        private System.Windows.Forms.ContextMenuStrip DiagramSettingsStrip;
        private System.Windows.Forms.ToolStripMenuItem rampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stepmodeToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DoubleBufferedPanel xIndexPanel;
        private DoubleBufferedPanel diagramPanel;

        private BGraphic Diagram = new BGraphic();

        public DiagramControl()
            {
            InitializeComponent();

            diagramPanel.Layout += PanelSizeChanged;
            diagramPanel.MouseDown += DiagramMouseDown;
            diagramPanel.MouseMove += OnMouseMove;
            diagramPanel.MouseUp += OnMouseUp;
            diagramPanel.Paint += DiagramPaint;
            rampToolStripMenuItem.Click += RampModeSelected;
            stepmodeToolStripMenuItem.Click += StepModeSelected;
            xIndexPanel.Scroll += DiagramScroll;
            xIndexPanel.MouseDoubleClick += DoubleClickOnXIndex;
            xIndexPanel.Paint += XIndexPaint;
            yIndexPanel.Paint += YIndexPaint;
            yIndexPanel.MouseDoubleClick += DoubleClickOnYIndex;
            }

        public event EventHandler HoursInViewChanged;

        public event EventHandler GraphXValueChanged;

        public event EventHandler GraphYValueChanged;

        public event EventHandler DiagramScrolled;

        public event EventHandler ObjectCaptured;

        public event EventHandler SegmentModeChanged;

        public event EventHandler GraphReleased;

        public event EventHandler DiagramVisibleChanged;

        public MacroCommand DiagramMacroCommand { get; private set; }

        public int ActiveSegment
            {
            get
                {
                return Diagram.ActiveSegment;
                }
            private set
                {
                Diagram.ActiveSegment = value;
                }
            }

        public System.Collections.Generic.IList<string> ValueNames
            {
            get { return Diagram.GetValueNamesGlobal; }
            }

        public float YIndexUpperLimit
            {
            get
                {
                return Diagram.YIndexUpperLimit;
                }
            set
                {
                if (Diagram.YIndexUpperLimit != value)
                    {
                    Diagram.YIndexUpperLimit = value;
                    }
                }
            }

        public float YIndexLowerLimit
            {
            get
                {
                return Diagram.YIndexLowerLimit;
                }
            set
                {
                if (Diagram.YIndexLowerLimit != value)
                    {
                    Diagram.YIndexLowerLimit = value;
                    }
                }
            }

        public float YIndexUpperBoarder
            {
            get
                {
                return Diagram.YIndexUpperBoarder;
                }
            set
                {
                Diagram.YIndexUpperBoarder = value;
                }
            }

        public float YIndexLowerBoarder
            {
            get
                {
                return Diagram.YIndexLowerBoarder;
                }
            set
                {
                Diagram.YIndexLowerBoarder = value;
                }
            }

        public int TimespanInView
            {
            get
                {
                return Diagram.TimespanInView;
                }
            set
                {
                Diagram.TimespanInView = value;
                }
            }

        public IValueConverter ValueConverter
            {
            get
                {
                return Diagram.ValueConverter;
                }
            set
                {
                Diagram.ValueConverter = value;
                }
            }

        public DiagramConfig Configuration
            {
            get
                {
                return Diagram.Configuration;
                }
            set
                {
                Diagram.Configuration = value;
                }
            }

        public System.Collections.IList Database
            {
            get { return Diagram.GetSetDatabase; }
            set
                {
                ///Detach event handler from old Database
                if (Database != null && typeof(IBObservableCollection).IsAssignableFrom(Database.GetType()))
                    {
                    IBObservableCollection observableCollectionOld = (IBObservableCollection)Database;
                    observableCollectionOld.BPropertyChanged -= FitToDatabaseProperty;
                    observableCollectionOld.BCollectionChanged -= FitToDatabase;
                    }
                Diagram.GetSetDatabase = value;
                Refresh();
                ///Attach PropertyChanged EventHandler to new database
                if (Diagram.GetSetDatabase != null && typeof(IBObservableCollection).IsAssignableFrom(Diagram.GetSetDatabase.GetType()))
                    {
                    IBObservableCollection observableCollectionNew = (IBObservableCollection)Diagram.GetSetDatabase;
                    observableCollectionNew.BPropertyChanged += FitToDatabaseProperty;
                    observableCollectionNew.BCollectionChanged += FitToDatabase;
                    }
                }
            }

        public float RampModeStartValue
            {
            get
                {
                return Diagram.RampModeStartValue;
                }
            set
                {
                Diagram.RampModeStartValue = value;
                }
            }

        public int DiagramPanelWidth
            {
            get { return diagramPanel.Width; }
            }

        public float DiagramScrollPosition
            {
            get
                {
                return (float)xIndexPanel.AutoScrollPosition.X / xIndexPanel.AutoScrollMinSize.Width;
                }
            set
                {
                xIndexPanel.AutoScrollPosition = new Point((int)-(value * xIndexPanel.HorizontalScroll.Maximum),
                    xIndexPanel.VerticalScroll.Value);
                Refresh();
                }
            }

        public float DiagramScrollSize
            {
            get
                {
                return xIndexPanel.AutoScrollMinSize.Width;
                }
            set
                {
                xIndexPanel.AutoScrollMinSize = new Size((int)value, 0);
                }
            }

        public int FirstVisibleObject
            {
            get { return Diagram.FirstVisibleObject(-xIndexPanel.AutoScrollPosition.X - 1); }
            }

        public bool IsPointCaptured
            {
            get { return Diagram.IsPointCaptured; }
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            if (disposing && Database is IBObservableCollection)
                {
                // detach from the database that outlives this control
                ((IBObservableCollection)Database).BPropertyChanged -= FitToDatabaseProperty;
                ((IBObservableCollection)Database).BCollectionChanged -= FitToDatabase;
                }
            base.Dispose(disposing);
            }

        #region public Functions

        public void SetGraphColor(Color newGraphColor)
            {
            Configuration.GraphColor = new Pen(newGraphColor);
            Refresh();
            }

        public void MarkSegment(int sectionNr)
            {
            Diagram.MarkedSectionNumber = sectionNr;
            Refresh();
            }

        public void ScrollDiagramPanel(int NewFirstVisibleObject)
            {
            var visibleArea = (int)Diagram.GetXvalueByObjNr(NewFirstVisibleObject - 1);
            xIndexPanel.AutoScrollPosition = new Point(visibleArea, xIndexPanel.AutoScrollPosition.Y);
            Refresh();
            }

        public override void Refresh() /// overrides defaultControl.Refresh() to draw arrangements visible for user
            {
            Diagram.PrepareDraw(xIndexPanel.AutoScrollPosition.X);
            diagramPanel.Refresh();
            yIndexPanel.Refresh();
            xIndexPanel.Refresh();
            }

        #endregion

        #region Private Functions

        private void InitializeComponent()
            {
            components = new System.ComponentModel.Container();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            yIndexPanel = new DoubleBufferedPanel();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            diagramPanel = new DoubleBufferedPanel();
            DiagramSettingsStrip = new System.Windows.Forms.ContextMenuStrip(components);
            rampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            stepmodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            xIndexPanel = new DoubleBufferedPanel();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            DiagramSettingsStrip.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new System.Drawing.Point(0, 5);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(yIndexPanel);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new System.Drawing.Size(722, 338);
            splitContainer1.SplitterDistance = 45;
            splitContainer1.TabIndex = 2;
            // 
            // yIndexPanel
            // 
            yIndexPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            yIndexPanel.Location = new System.Drawing.Point(0, 0);
            yIndexPanel.Name = "yIndexPanel";
            yIndexPanel.Size = new System.Drawing.Size(45, 338);
            yIndexPanel.TabIndex = 0;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer2.IsSplitterFixed = true;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(diagramPanel);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(xIndexPanel);
            splitContainer2.Panel2MinSize = 45;
            splitContainer2.Size = new System.Drawing.Size(673, 338);
            splitContainer2.SplitterDistance = 286;
            splitContainer2.TabIndex = 1;
            // 
            // diagramPanel
            // 
            diagramPanel.ContextMenuStrip = DiagramSettingsStrip;
            diagramPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            diagramPanel.Location = new System.Drawing.Point(0, 0);
            diagramPanel.Name = "diagramPanel";
            diagramPanel.Size = new System.Drawing.Size(673, 286);
            diagramPanel.TabIndex = 0;
            // 
            // DiagramSettingsStrip
            // 
            DiagramSettingsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            rampToolStripMenuItem,
            stepmodeToolStripMenuItem});
            DiagramSettingsStrip.Name = "DiagramSettingsStrip";
            DiagramSettingsStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            DiagramSettingsStrip.Size = new System.Drawing.Size(140, 48);
            // 
            // rampToolStripMenuItem
            // 
            rampToolStripMenuItem.Name = "rampToolStripMenuItem";
            rampToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            rampToolStripMenuItem.Text = "Ramp Mode";
            // 
            // stepmodeToolStripMenuItem
            // 
            stepmodeToolStripMenuItem.Name = "stepmodeToolStripMenuItem";
            stepmodeToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            stepmodeToolStripMenuItem.Text = "Step Mode";
            // 
            // xIndexPanel
            // 
            xIndexPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            xIndexPanel.Location = new System.Drawing.Point(0, 0);
            xIndexPanel.MaximumSize = new System.Drawing.Size(0, 45);
            xIndexPanel.MinimumSize = new System.Drawing.Size(0, 45);
            xIndexPanel.Name = "xIndexPanel";
            xIndexPanel.Size = new System.Drawing.Size(673, 45);
            xIndexPanel.TabIndex = 0;
            // 
            // DiagramControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "DiagramControl";
            Size = new System.Drawing.Size(725, 343);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            DiagramSettingsStrip.ResumeLayout(false);
            ResumeLayout(false);

            }

        private void FitToDatabase(object Sender, BCollectionChangedEventArgs e)
            {
            if (e.Count == 0)
                DiagramSettingsStrip.Enabled = false;
            else
                DiagramSettingsStrip.Enabled = true;
            Refresh();
            }

        private void FitToDatabaseProperty(object Sender, BPropertyChangedEventArgs e)
            {
            Refresh();
            }

        private void DoubleClickOnXIndex(Object Sender, MouseEventArgs e)
            {
            var LeftClick = new Point(e.X - xIndexPanel.AutoScrollPosition.X, e.Y);

            if (Diagram.ClickOnXIndex(LeftClick))
                {
                using (var promptWindow = new SetTimeInViewPrompt(TimespanInView))
                    {
                    DialogResult dlgRes = promptWindow.ShowDialog();
                    switch (dlgRes)
                        {
                        case DialogResult.OK:
                            TimespanInView = promptWindow.TimeSpanInView;
                            Refresh();
                            OnHoursInViewChanged(EventArgs.Empty);
                            break;
                        case DialogResult.Cancel:
                            break;
                        }
                    }
                }
            }

        private void DoubleClickOnYIndex(Object Sender, MouseEventArgs e)
            {
            var LeftClick = new Point(e.X, e.Y);

            if (Diagram.ClickOnYIndex(LeftClick))
                {
                var upperBoarder = YIndexUpperBoarder;
                var lowerBoarder = YIndexLowerBoarder;

                if (ValueConverter != null)
                    {
                    upperBoarder = (float)ValueConverter.ConvertTo(upperBoarder);
                    lowerBoarder = (float)ValueConverter.ConvertTo(lowerBoarder);
                    }

                using (var promptWindow = new SetYValueBoardersPrompt(lowerBoarder, upperBoarder))
                    {
                    DialogResult dlgRes = promptWindow.ShowDialog();
                    switch (dlgRes)
                        {
                        case DialogResult.OK:
                            upperBoarder = promptWindow.UpperBoarder;
                            lowerBoarder = promptWindow.LowerBoarder;

                            if (ValueConverter != null)
                                {
                                upperBoarder = (float)ValueConverter.ConvertFrom(upperBoarder);
                                lowerBoarder = (float)ValueConverter.ConvertFrom(lowerBoarder);
                                }

                            YIndexLowerBoarder = lowerBoarder;
                            YIndexUpperBoarder = upperBoarder;
                            Refresh();
                            OnHoursInViewChanged(EventArgs.Empty);
                            break;
                        case DialogResult.Cancel:
                            break;
                        }
                    }
                }
            }

        private void DiagramMouseDown(object Sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Left)
                {
                var click = new PointF(e.X - xIndexPanel.AutoScrollPosition.X, e.Y);

                if (Diagram.GrabObject(click))
                    {
                    MarkSegment(ActiveSegment);
                    DiagramMacroCommand = new MacroCommand();
                    Cursor.Current = Cursors.Hand;
                    OnObjectCaptured(EventArgs.Empty);
                    }
                }
            }

        private void OnMouseMove(object objSender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Left)
                {
                var click = new Point(e.X - xIndexPanel.AutoScrollPosition.X, e.Y);
                if (Diagram.Capture)
                    {
                    if (DiagramMacroCommand.CommandList.Count > 1)
                        /// one General LHS is needed
                        DiagramMacroCommand.CommandList.RemoveAt(DiagramMacroCommand.CommandList.Count - 1);

                    if (!Diagram.IsPointCaptured)
                        {
                        Diagram.MoveLine(click.X, ActiveSegment);
                        DiagramMacroCommand.Add(Diagram.LastExecutedCommand);
                        OnGraphXValueChanged(EventArgs.Empty);
                        return;
                        }

                    if (Diagram.IsPointCaptured)
                        {
                        Diagram.MovePoint(click.Y, ActiveSegment);
                        DiagramMacroCommand.Add(Diagram.LastExecutedCommand);
                        OnGraphYValueChanged(EventArgs.Empty);
                        }
                    }
                }
            }

        private void OnMouseUp(object objSender, MouseEventArgs e)
            {
            if (Diagram.Capture)
                {
                Diagram.Capture = false;
                Cursor.Current = Cursors.Arrow;
                OnGraphReleased(EventArgs.Empty);
                }
            }

        private void DiagramPaint(Object sender, PaintEventArgs e)
            {
            diagramPanel.HorizontalScroll.Maximum = (int)Diagram.CoordinateSystem.Width + 50;
            e.Graphics.TranslateTransform(xIndexPanel.AutoScrollPosition.X, 0);
            Diagram.Draw(e.Graphics);
            }

        private void YIndexPaint(Object sender, PaintEventArgs e)
            {
            Diagram.DrawYIndex(e.Graphics);
            }

        private void XIndexPaint(Object sender, PaintEventArgs e)
            {
            xIndexPanel.AutoScrollMinSize = new Size((int)Diagram.CoordinateSystem.Width + 50, 0);
            e.Graphics.TranslateTransform(xIndexPanel.AutoScrollPosition.X, xIndexPanel.AutoScrollPosition.Y);
            Diagram.DrawXIndex(e.Graphics);
            }

        private void PanelSizeChanged(object sender, EventArgs e)
            {
            Diagram.WidthOfView = diagramPanel.Width;
            Diagram.HeightOfView = diagramPanel.Height;
            Diagram.MarkedSection = new RectangleF((int)Diagram.MarkedSection.X, Diagram.MarkedSection.Y,
                Diagram.MarkedSection.Width, Diagram.CoordinateSystem.Height - 1);

            Diagram.Base = new PointF(Diagram.CoordinateSystem.X,
                Diagram.CoordinateSystem.Y + Diagram.CoordinateSystem.Height);
            Refresh();
            }

        private void RampModeSelected(object sender, EventArgs e)
            {
            var point = diagramPanel.PointToClient(new Point(DiagramSettingsStrip.Left, DiagramSettingsStrip.Top));
            ActiveSegment = Diagram.ClickedSegment(point.X - xIndexPanel.AutoScrollPosition.X);
            Diagram.SetSegmentMode(ActiveSegment, RampMode);

            DiagramMacroCommand = new MacroCommand();
            DiagramMacroCommand.Add(Diagram.LastExecutedCommand);
            OnSegmentModeChanged(EventArgs.Empty);
            }

        private void StepModeSelected(object sender, EventArgs e)
            {
            var point = diagramPanel.PointToClient(new Point(DiagramSettingsStrip.Left, DiagramSettingsStrip.Top));
            ActiveSegment = Diagram.ClickedSegment(point.X - xIndexPanel.AutoScrollPosition.X);
            Diagram.SetSegmentMode(ActiveSegment, StepMode);

            DiagramMacroCommand = new MacroCommand();
            DiagramMacroCommand.Add(Diagram.LastExecutedCommand);
            OnSegmentModeChanged(EventArgs.Empty);
            }

        private void DiagramScroll(object sender, ScrollEventArgs e)
            {
            xIndexPanel.AutoScrollPosition = new Point(e.NewValue, xIndexPanel.AutoScrollPosition.Y);
            Refresh();
            OnDiagramScrolled(EventArgs.Empty);
            }

        #endregion

        #region EventInfraStructure

        protected virtual void OnDiagramScrolled(EventArgs e)
            {
            EventHandler tempHandler = DiagramScrolled;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnObjectCaptured(EventArgs e)
            {
            EventHandler tempHandler = ObjectCaptured;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnGraphXValueChanged(EventArgs e)
            {
            EventHandler tempHandler = GraphXValueChanged;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnGraphYValueChanged(EventArgs e)
            {
            EventHandler tempHandler = GraphYValueChanged;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnSegmentModeChanged(EventArgs e)
            {
            EventHandler tempHandler = SegmentModeChanged;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnDiagramVisibleChanged(EventArgs e)
            {
            EventHandler tempHandler = DiagramVisibleChanged;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnGraphReleased(EventArgs e)
            {
            EventHandler tempHandler = GraphReleased;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        protected virtual void OnHoursInViewChanged(EventArgs e)
            {
            EventHandler tempHandler = HoursInViewChanged;
            if (tempHandler != null)
                tempHandler(this, e);
            }

        #endregion
        }
    }
