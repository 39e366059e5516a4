/*
 * Keeps the model behind an editable program diagram: a bound list of records, one marker point
 * per record for each value name, and one vertical line per record shared by all value names.
 * Setting the database finds, by reflection, the record properties marked with the Mode, Value and
 * Time attributes. PrepareDraw must run before Draw: it syncs point and line counts to the record
 * count and recomputes every anchor from the record data through BScaler. Mouse edits go
 * GrabObject, then MovePoint or MoveLine, then ReleaseObject, and each write back runs a
 * SetElementCommand that is kept in LastExecutedCommand. Values cross the commands as table text
 * and are converted with each property's TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.LogFile;
using System.Reflection;
using System.Collections;
using System.ComponentModel;


namespace Binder.CustomControls.Logic
{
    public class BGraphic
    {
        // private point list strucuture: <valuename,<list<points>, ***><valuename2,<list<points>, ***>, ... <valueNameN,<list<points>, ***>
        private Dictionary<String, List<BGraphPoint>> _gl_dictionaryPointList = new Dictionary<String, List<BGraphPoint>>();          
        /// <summary>
        /// Line i's Anchor.X is the right end of segment i, so segment i runs from line i-1 (or the
        /// left edge for i = 0) to line i.
        /// </summary>
        private List<BGraphLine> _gl_listLines = new List<BGraphLine>();
        /// <summary>
        /// Each name here gets its own point list in FitPositionsToDataBase.
        /// </summary>
        private List <String> _gl_valueNames = new List<string>();
        private BScaler _scaler;
        private IList _gl_database;

        /// <summary>
        /// The setter only logs and drops the value, so writes must go straight to the field; the
        /// same holds for GetListLines.
        /// </summary>
        private Dictionary<String, List<BGraphPoint>> GetDictionaryPointList { set { new BLogFile().LogEventsDirect2File("class BGraphic; GetDictionaryPointList set is used but has to be written gobal directly"); } get { return _gl_dictionaryPointList; } }
        private List<BGraphLine> GetListLines { set { new BLogFile().LogEventsDirect2File("class BGraphic; GetListLines set is used but has to be written gobal directly"); } get { return _gl_listLines; } }
        /// <summary>
        /// Holds the command run by the latest MovePoint, MoveLine or SetSegmentMode, so the caller
        /// can take it after the edit.
        /// </summary>
        public UndoableCommand LastExecutedCommand { get; private set; }
        public String ValueNameOfGrabbedObject { get; private set; }
        public float RampModeStartValue { get; set; }

        /// <summary>
        /// These properties pass through to the BScaler, which does every conversion between
        /// values, times and panel coordinates.
        /// </summary>
        public IValueConverter ValueConverter
        {
            get { return this._scaler.ValueConverter; }
            set { this._scaler.ValueConverter = value; }
        }

        public float YIndexUpperLimit
        {
            get
            {
                return this._scaler.YIndexUpperLimit;
            }

            set
            {
                // The scaler is written only when the value actually changes.
                if (this._scaler.YIndexUpperLimit != value)
                {
                    this._scaler.YIndexUpperLimit = value;
                }
            }
        }

        public float YIndexLowerLimit
        {
            get
            {
                return this._scaler.YIndexLowerLimit;
            }

            set
            {
                if (this._scaler.YIndexLowerLimit != value)
                {
                    this._scaler.YIndexLowerLimit = value;
                }
            }
        }

        public float YIndexUpperBoarder
        {
            get { return this._scaler.YIndexUpperBoarder; }
            set { this._scaler.YIndexUpperBoarder = value; }
        }

        public float YIndexLowerBoarder
        {
            get { return this._scaler.YIndexLowerBoarder; }
            set { this._scaler.YIndexLowerBoarder = value; }
        }

        public float WidthOfView
        {
            get { return this._scaler.WidthOfView; }
            set { this._scaler.WidthOfView = value; }
        }

        public float HeightOfView
        {
            get { return this._scaler.HeightOfView; }
            set { this._scaler.HeightOfView = value; }
        }

        public int TimespanInView
        {
            get
            {
                return this._scaler.TimespanInView;
            }

            set
            {
                this._scaler.TimespanInView = value;
            }
        }

        public PointF Base
        {
            get { return this._scaler.Base; }
            set { this._scaler.Base = value; }
        }
        public RectangleF CoordinateSystem
        {
            get { return this._scaler.CoordinateSystem; }
            set { this._scaler.CoordinateSystem = value; }
        }

        /// <summary>
        /// Filled light gray behind the graph; PrepareDraw rebuilds it from MarkedSectionNumber.
        /// </summary>
        public RectangleF MarkedSection { get; set; }
        public int MarkedSectionNumber { get; set; }

        /// <summary>
        /// Found in the GetSetDatabase setter; their names address the record fields in every get
        /// and set command.
        /// </summary>
        private PropertyInfo ModeProperty;
        private PropertyInfo ValueProperty;
        private PropertyInfo TimeProperty;

        public IList<String> GetValueNamesGlobal
        {
            get { return _gl_valueNames;}
            // The cast needs a List<String>; any other IList implementation throws
            // InvalidCastException.
            private set { _gl_valueNames = (List<String>)value; }
        }

        public IList GetSetDatabase
        {
            get { return this._gl_database; }
            set
            {
                this._gl_database = value;
                // The list's runtime type must be generic, such as List<T>; a non-generic list
                // gives an empty argument array and this index throws.
                Type t = this._gl_database.GetType().GetGenericArguments()[0];
                // If several properties carry the same attribute, the last one found wins; an
                // attribute that is absent leaves the earlier PropertyInfo in place.
                foreach (PropertyInfo p in t.GetProperties())
                {
                    if (Attribute.IsDefined(p, typeof(Mode)))
                    {
                        this.ModeProperty = p;
                    }
                    if (Attribute.IsDefined(p, typeof(Value)))
                    {
                        this.ValueProperty = p;
                    }
                    if (Attribute.IsDefined(p, typeof(Time)))
                    {
                        this.TimeProperty = p;
                    }
                }
            }
        }

        public DiagramConfig Configuration
        {
            get { return this._scaler.Configuration; }
            set { this._scaler.Configuration = value; }
        }

        /// <summary>
        /// ActiveSegment is the record index of the grabbed item, IsPointCaptured tells a point
        /// from a line, and Capture stays true from GrabObject until ReleaseObject.
        /// </summary>
        public int ActiveSegment { get; set; }
        public bool IsPointCaptured { get; set; }
        public bool Capture { get; set; }

        public BGraphic()
        {
            this._scaler = new BScaler();
            RampModeStartValue = 0;
        }

        /// <summary>
        /// Returns the index of the first line right of the scroll position, e.g. anchors 50, 120,
        /// 200 with scroll 100 give 1; no match also gives 0.
        /// </summary>
        public int FirstVisibleObject(int scrollPosition)
        {
            for (int i = 0; i < GetListLines.Count; i++ )
            {
                 if (GetListLines[i].Anchor.X > scrollPosition)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Order matters: lines get their length, then counts and anchors follow the records, then
        /// the marked section reads the new line anchors, and the X axis is fitted to the last
        /// line.
        /// </summary>
        public void PrepareDraw(int scrollPosition)
        {
            if (this.GetSetDatabase != null)
            {
                FitLines();
                FitPositionsToDataBase();
                FitMarkedSegment();
                // With no lines the index is -1, which GetXvalueByObjNr maps to the left edge.
                this._scaler.FitXAxisToMaxValue(this.GetXvalueByObjNr(this.GetListLines.Count - 1));
                this._scaler.PrepareDraw(scrollPosition);
            }

        }

        public void DrawYIndex(Graphics g)
        {
            this._scaler.DrawYIndex(g);
        }

        public void DrawXIndex(Graphics g)
        {
            this._scaler.DrawXIndex(g);
        }

        private void DrawDiagramBorder (ref Graphics g)
        {
            g.DrawRectangle(this.Configuration.SystemBoarder, _scaler.CoordinateSystem.X, _scaler.CoordinateSystem.Y,
    _scaler.CoordinateSystem.Width, _scaler.CoordinateSystem.Height); //Umrandung
        }

        /// <summary>
        /// Painted back to front, so the border is drawn last over everything; the point lists must
        /// already be sized by PrepareDraw.
        /// </summary>
        public void Draw(Graphics g)
        {
            g.FillRectangle(Brushes.White, _scaler.CoordinateSystem); //weißer Hintergrund
            g.FillRectangle(Brushes.LightGray, MarkedSection);
            this._scaler.DrawHorizontalLines(g);
            foreach (BGraphLine l in GetListLines)
            {
                l.Draw(g);
            }
            this.DrawProgramLine(ref g, this.GetDictionaryPointList.Values);
            this.DrawDiagramBorder(ref g);
        }

        /// <summary>
        /// For each value name, joins point i to point i+1 in the style given by record i's mode;
        /// with fewer than two records nothing is drawn, not even the points. It returns false in
        /// every case.
        /// </summary>
        private bool DrawProgramLine(ref Graphics g, Dictionary<string, List<BGraphPoint>>.ValueCollection vcValues)
        {
            foreach (List<BGraphPoint> l in vcValues)
            {
                if (this.GetSetDatabase.Count > 1)
                {
                    for (int i = 0; i < this.GetSetDatabase.Count; i++)
                    {
                        GetElementCommand gemCommand = new GetElementCommand(this.GetSetDatabase, i, String.Empty, this.ModeProperty.Name, null);
                        gemCommand.Do();
                        if (i < this.GetSetDatabase.Count - 1)
                        {
                            // The mode arrives as table text and is converted to a number before
                            // it is matched to the Mode constants.
                            switch (Convert.ToInt32(TypeConverterOf(this.ModeProperty).ConvertFrom(gemCommand.ResultValue)))
                            {
                                case Mode.Ramp://ramp
                                    g.DrawLine(this.Configuration.GraphColor, l[i].Anchor, l[i + 1].Anchor);
                                    break;
                                case Mode.Step://step
                                    // A step keeps the level of point i up to the next X, then
                                    // jumps; from (10,80) to (60,40) the corner is (60,80).
                                    PointF corner = new PointF(l[i+1].Anchor.X, l[i].Anchor.Y);
                                    g.DrawLine(this.Configuration.GraphColor, l[i].Anchor, corner);
                                    g.DrawLine(this.Configuration.GraphColor, corner, l[i + 1].Anchor);
                                    break;
                                default:  
                                    new BLogFile().LogEventsDirect2File("class: BGraphic; Method:DrawProgramLine = Unkown Mode");
                                    // An unknown mode is logged and the record is skipped,
                                    // including the point-drawing pass below for that record.
                                    continue;
                            }
                        }
                        else
                        {
                            // The last record has no successor, so its level is drawn as a cyan
                            // line to an X equal to the coordinate system's width.
                            g.DrawLine(Pens.Cyan, l[i].Anchor, new PointF(this._scaler.CoordinateSystem.Width, l[i].Anchor.Y));
                        }
                        foreach (BGraphPoint p in l)
                        {
                            p.Draw(g);
                        }
                    }
                }
            }
            return false;
        }

        public bool ClickOnYIndex(Point mousePoint)
        {
            if (this._scaler.YIndexClicked(mousePoint))
            {
                return true;
            }
            return false;
        }

        public bool ClickOnXIndex(Point mousePoint)
        {
            if (this._scaler.XIndexClicked(mousePoint))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Points are tested before lines, across all value names and from the last record back, so
        /// where items overlap the later one is grabbed. Counts come from the database, so point
        /// and line lists must already match it.
        /// </summary>
        public bool GrabObject(PointF MousePoint)
        {
            foreach (String ValueName in this.GetDictionaryPointList.Keys)
            {
                for (int i = this.GetSetDatabase.Count - 1; i >= 0; i--)
                {
                    if (this.GetDictionaryPointList[ValueName][i].Contains(MousePoint))
                    {
                        this.Capture = true;
                        this.IsPointCaptured = true;
                        this.ValueNameOfGrabbedObject = ValueName;
                        this.ActiveSegment = i;
                        return true;
                    }
                }
            }
            // Capture is still true here only if the previous grab was not released, and then
            // lines are not tested.
            if (!this.Capture)
            {
                for (int i = this.GetSetDatabase.Count - 1; i >= 0; i--)
                {
                    if (GetListLines[i].Contains(MousePoint))
                    {
                        this.Capture = true;
                        this.IsPointCaptured = false;
                        this.ActiveSegment = i;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a new value for the grabbed point; the X test uses one pixel left of the point,
        /// so the mouse Y decides. Out of the area the value is clamped, below the lower border to
        /// YIndexLowerBoarder and above the upper one to YIndexUpperBoarder.
        /// </summary>
        public void MovePoint(float pointPositionInPanel, int segment)
        {
            float leftBorder = this.GetDictionaryPointList[this.ValueNameOfGrabbedObject][segment].Anchor.X - 1;
            if (leftBorder < 0)
            {
                leftBorder = 0;
            }
            if (this._scaler.CoordinateSystem.Contains(new PointF(leftBorder, pointPositionInPanel)))
            {
                this.CallSetYValueCommand(segment, ValueNameOfGrabbedObject, this._scaler.ConvertYCoordinateToValue(pointPositionInPanel));
                return;
            }

            if (this._scaler.ConvertYCoordinateToValue(pointPositionInPanel) < this.YIndexLowerBoarder)
            {
                this.CallSetYValueCommand(segment, ValueNameOfGrabbedObject, this.YIndexLowerBoarder);
                return;
            }

            if (this._scaler.ConvertYCoordinateToValue(pointPositionInPanel) > this.YIndexUpperBoarder)
            {
                this.CallSetYValueCommand(segment, ValueNameOfGrabbedObject, this.YIndexUpperBoarder);
                return;
            }
        }

        /// <summary>
        /// The segment's time is the distance from the previous line to the mouse, e.g. previous
        /// line at 100 and mouse at 160 give the time for 60 pixels. At or left of the previous
        /// line the time is 0, so a line cannot pass its predecessor.
        /// </summary>
        public void MoveLine(float linePositionInPanel, int segment)
        {
            if (linePositionInPanel > this.GetXvalueByObjNr(segment - 1))
            {
                this.CallSetTimeCommand(segment, this._scaler.ConvertSegmentLengthToTime(linePositionInPanel - this.GetXvalueByObjNr(segment - 1)));
                return;
            }
            this.CallSetTimeCommand(segment, 0);
        }

        public void SetSegmentMode(int segment, int mode)
        {
            this.CallSetModeCommand(segment, mode);
        }

        /// <summary>
        /// Only Capture is cleared; the grabbed name, segment and point flag keep their last
        /// values.
        /// </summary>
        public void ReleaseObject()
        {
            this.Capture = false;
            return;
        }

        /// <summary>
        /// Counts the lines left of the click, which is the index of the segment holding it;
        /// anchors 50, 120, 200 and a click at 130 give 2, and a click past the last line gives the
        /// record count.
        /// </summary>
        public int ClickedSegment(int clickXPosition)
        {
            int tempSegment = 0;
            for (int i = 0; i < this.GetSetDatabase.Count; i++)
            {

                if (clickXPosition > this.GetXvalueByObjNr(i))
                {
                    tempSegment++;
                }
            }
            return tempSegment;
        }

        /// <summary>
        /// Index -1 maps to the left edge and any index past the last line maps to the right edge,
        /// so callers can pass i - 1 or Count without range checks.
        /// </summary>
        public float GetXvalueByObjNr(int objNr)
        {
            if (objNr < this.GetListLines.Count && objNr >=0 )
            {
                return this.GetListLines[objNr].Anchor.X;
            } else if (objNr < 0 )
            {
                return this._scaler.CoordinateSystem.X;
            } else
            {
                return this._scaler.CoordinateSystem.X + this._scaler.CoordinateSystem.Width;
            }
        }

        /// <summary>
        /// Mode and time belong to the whole record, so they use an empty value name, while the Y
        /// value is written for one value name.
        /// </summary>
        private void CallSetModeCommand(int segment, object value)
        {
            var setModeCommand = new SetElementCommand(this._gl_database, segment, String.Empty, this.ModeProperty.Name, value, null);
            setModeCommand.Do();
            this.LastExecutedCommand = setModeCommand;
        }

        private void CallSetTimeCommand(int segment, object value)
        {
            // The time is turned into text by the property's converter, the form the table
            // commands carry.
            var setTimeCommand = new SetElementCommand(this._gl_database, segment, String.Empty, this.TimeProperty.Name, TypeConverterOf(this.TimeProperty).ConvertToString(value), null);
            setTimeCommand.Do();
            this.LastExecutedCommand = setTimeCommand;
        }

        private void CallSetYValueCommand(int segment, string valueName, object value)
        {
            var setYValueCommand = new SetElementCommand(this._gl_database, segment, valueName, this.ValueProperty.Name, value, null);
            setYValueCommand.Do();
            this.LastExecutedCommand = setYValueCommand;
        }

        // die Commands liefern den Text der Tabelle, das Diagramm rechnet in Zahlen
        private TypeConverter TypeConverterOf(PropertyInfo property)
        {
            // Looks the converter up through TypeDescriptor on the declaring type, so a
            // TypeConverter attribute on the property or its type is used.
            return TypeDescriptor.GetProperties(property.DeclaringType)[property.Name].Converter;
        }

        /// <summary>
        /// Reads record index's time text, converts it to an int and scales it to a pixel length;
        /// with no database or no records the length is 0.
        /// </summary>
        private float DataTimeToSegmentLength(int index)
        {
            if (this.GetSetDatabase != null && this.GetSetDatabase.Count > 0)
            {
                GetElementCommand TimeGEC = new GetElementCommand(this.GetSetDatabase, index, String.Empty, this.TimeProperty.Name, null);
                TimeGEC.Do();
                return this._scaler.ConvertTimeToSegmentLength(Convert.ToInt32(TypeConverterOf(this.TimeProperty).ConvertFrom(TimeGEC.ResultValue)));
            }
            return 0;
        }

        /// <summary>
        /// Reads the value of one value name in record index and maps it to a panel Y.
        /// </summary>
        private float ValueToYCoordinate(String ValueName, int index)
        {
            GetElementCommand ValueGEC = new GetElementCommand(this.GetSetDatabase, index, ValueName, this.ValueProperty.Name, null);
            ValueGEC.Do();
            return this._scaler.ConvertValueToYCoordinate(Convert.ToSingle(TypeConverterOf(this.ValueProperty).ConvertFrom(ValueGEC.ResultValue)));
        }

        /// <summary>
        /// Every line spans the full coordinate system height; the int cast drops any fraction.
        /// </summary>
        private void FitLines()
        {
            for (int i = 0; i < this.GetListLines.Count; i++)
            {
                this._gl_listLines[i].LineLength = (int)this._scaler.CoordinateSystem.Height;
            }
        }

        /// <summary>
        /// True when center lies between the borders, both ends included.
        /// </summary>
        private bool TestBorders(float center, float leftBorder, float rightBorder)
        {
            if (leftBorder <= center && center <= rightBorder)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each value name, grows or trims its point list to the record count, then places
        /// every point and line. Lines are shared, so they are only added or removed while their
        /// count still differs from the records.
        /// </summary>
        private void FitPositionsToDataBase()
        {
            foreach (String ValueName in GetValueNamesGlobal)
            {
                if (!this.GetDictionaryPointList.ContainsKey(ValueName))  //neue Werte werden erzeugt
                {
                    _gl_dictionaryPointList[ValueName] = new List <BGraphPoint>();
                }
                if (this.GetDictionaryPointList[ValueName].Count != this.GetSetDatabase.Count) //verschiedene Sätze sind aktiv und Anzahl passt nicht zur gesetzten Datenbank
                {
                    if (this.GetDictionaryPointList[ValueName].Count < this.GetSetDatabase.Count)
                    {
                        int recentCount = this.GetSetDatabase.Count - this.GetDictionaryPointList[ValueName].Count;

                        for (int j = 0; j < recentCount; j++)
                        {
                            Pen recentColor = Pens.DarkGray;
                            // New points start at the origin with a 15 by 11 hit box; the loop
                            // below places them.
                            this._gl_dictionaryPointList[ValueName].Add(new BGraphPoint(recentColor, new RectangleF(0,0,15,11)));
                            if (this._gl_listLines.Count < this.GetSetDatabase.Count) //die Linien gibt es nur einmal für alle Werte
                            {
                                this._gl_listLines.Add(new BGraphLine(Pens.DarkGray, new PointF(0, this._scaler.CoordinateSystem.Y), (int)this._scaler.CoordinateSystem.Height));
                            }
                        }
                    } 
                    else if (this.GetDictionaryPointList[ValueName].Count > this.GetSetDatabase.Count )
                    {
                        int recentCount = this.GetDictionaryPointList[ValueName].Count - this.GetSetDatabase.Count;
                        int lastIndex = this.GetDictionaryPointList[ValueName].Count - 1;

                        for (int j = 0; j < recentCount; j++)
                        {
                            // Points are removed from the end; the same index trims the shared
                            // lines while they outnumber the records.
                            this._gl_dictionaryPointList[ValueName].RemoveAt(lastIndex);
                            if (this._gl_listLines.Count > this.GetSetDatabase.Count)
                            {
                                this._gl_listLines.RemoveAt(lastIndex);
                            }
                            lastIndex--;
                        }
                    }
                }
                if (GetSetDatabase.Count > 0)
                {
                    //Positionswerte werden geprüft und ggf. korrigiert
                    for (int i = 0; i < this.GetSetDatabase.Count; i++)
                    {
                        // Point i sits at the start of its segment, line i-1's X, at the height of
                        // its value. Line i lies one time length further, and because it reads
                        // line i-1 set just before, X values add up: with left edge 40 and lengths
                        // 30 and 50, lines land at 70 and 120 and points at 40 and 70.
                        this._gl_dictionaryPointList[ValueName][i].Anchor = new PointF(this.GetXvalueByObjNr(i-1), this.ValueToYCoordinate(ValueName, i));
                        this._gl_listLines[i].Anchor = new PointF(this.GetXvalueByObjNr(i-1) + this.DataTimeToSegmentLength(i), this.GetListLines[i].Anchor.Y);
                    }
                }
            }
        }

        private void SetAnchorInXLinesAndCapturePoints()
        {
        }

        private void FitMarkedSegment()
        {
            //if the first segment is moved
            if (this.MarkedSectionNumber == 0)
            {
                this.MarkedSection = new RectangleF(this._scaler.CoordinateSystem.X + 1, 
                    this._scaler.CoordinateSystem.Y + 1, this.DataTimeToSegmentLength(0), 
                    this._scaler.CoordinateSystem.Height - 1);
                return;
            } 
            //if "normally" a point between to objects in m_gl_listLines is clicked
            else if ( this.MarkedSectionNumber <  this.GetListLines.Count)
            {
                this.MarkedSection = new RectangleF(this.GetListLines[this.MarkedSectionNumber-1].Anchor.X,
                    this.MarkedSection.Y, 
                    this.GetListLines[this.MarkedSectionNumber].Anchor.X - 
                        this.GetListLines[this.MarkedSectionNumber - 1].Anchor.X,
                    this.MarkedSection.Height);
                 return;
            }
            //if a segment behind the last point ist clicked, freeze into a segment before the last point
            this.MarkedSectionNumber -= 1;
            this.FitMarkedSegment();
        }
    }
}
