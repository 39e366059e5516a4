/*
 * Maps a time-versus-value diagram between screen pixels and data: the horizontal axis holds
 * seconds, and the vertical axis holds values between a lower and an upper border. Setting
 * WidthOfView or TimespanInView recomputes the time tick spacing, and setting either border or
 * HeightOfView recomputes the value tick spacing; both fitters pick a step that keeps ticks a
 * readable number of pixels apart. PrepareDraw then rebuilds the tick lists from those scales, and
 * the drawing and click-test methods only read those lists, so PrepareDraw must run after every
 * scale change. An optional ValueConverter lets the value labels show converted numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.DORRIRIO.Time.DefaultValues;

namespace Binder.CustomControls.Logic
{
    public class BScaler
    {
        #region Fields
        #region Indexes and orientation
        /// <summary>
        /// Tick marks rebuilt by RefactorXIndex and RefactorYIndex; the draw and click methods walk
        /// them as they were last built.
        /// </summary>
        private List<BXIndex> _listXIndex = new List<BXIndex>();
        private List<BYIndex> _listYIndex = new List<BYIndex>();
        #endregion Indexes and orientation
        #region View
        private float _widthOfView; 
        /// <summary>
        /// Visible time span in seconds; the TimespanInView setter keeps it at 60 or more.
        /// </summary>
        private int _timeSpanInView = BMB2TimeDefaultValues.ci32TimeSpanInView;
        #endregion View
        #region Scale and units
        /// <summary>
        /// Compared with ValueConverter.UsedUnit in RefactorYIndex to decide whether the value
        /// scale must be refit; it is not assigned anywhere in this class.
        /// </summary>
        private string _usedUnit = "";
        private float _yIndexLowerBoarder;
        private float _yIndexUpperBoarder = BMB2TimeDefaultValues.cflYIndexUpperBoarder;
        /// <summary>
        /// When the two limits are equal, the border setters treat the borders as unlimited;
        /// otherwise each border is held inside the limits.
        /// </summary>
        private float _yIndexLowerLimit;
        private float _yIndexUpperLimit;
        #endregion Scale and units
        #region Configuration
        public DiagramConfig Configuration { get; set; } 
        #endregion Configuration
        #endregion Fields




        #region Properties

        #region Boarders and Base
        public PointF Base { get; set; }
        public RectangleF CoordinateSystem { get; set; }
        #endregion Boarders and Base
        #region Index values      
        /// <summary>
        /// Seconds between neighbouring time ticks, chosen by FitXIndexesToHoursInView.
        /// </summary>
        public int SecondsPerIndex { get; private set; }
        /// <summary>
        /// Value step between neighbouring value ticks, chosen by FitYIndexesToBoarders as 10 times
        /// a power of two.
        /// </summary>
        public float YUnitPerIndex { get; private set; }
        #endregion Index values
        #region Scales and distance to X,YUnit
        /// <summary>
        /// Stays 0 until FitXIndexesToHoursInView runs, which happens only through the WidthOfView
        /// and TimespanInView setters; both time conversions depend on it.
        /// </summary>
        public float PixelPerSecond { get; private set; }
        /// <summary>
        /// Value units per vertical pixel: (upper border - lower border) / HeightOfView.
        /// </summary>
        public float ValuePerPixel { get; private set; }

        public float XPixelPerIndex { get; private set; }
        public float YPixelPerIndex { get; private set; }
        #endregion Scales and distance to X,YUnit
        #region Scales and Units
        
        #region Y-Axis
        public float YIndexUpperLimit
        {
            get { return _yIndexUpperLimit; }
            set
            {
                if (_yIndexUpperLimit != value)
                {
                    _yIndexUpperLimit = value;
                }
            }
        }

        public float YIndexLowerLimit
        {
            get { return _yIndexLowerLimit; }
            set
            {
                if (_yIndexLowerLimit != value)
                {
                    _yIndexLowerLimit = value;
                }
            }
        }

        /// <summary>
        /// Values not above the lower border are ignored; accepted values are capped at the upper
        /// limit when limits are active, then the value scale is refit. Example: limits 0..100 and
        /// lower border 10: setting 150 stores 100, and setting 5 changes nothing.
        /// </summary>
        public float YIndexUpperBoarder
        {
            get { return _yIndexUpperBoarder; }
            set
            {
                if (value > _yIndexLowerBoarder)
                {
                    #region Out of Boarders
                    if (_yIndexLowerLimit != _yIndexUpperLimit)
                    {
                        if (value > _yIndexUpperLimit) { _yIndexUpperBoarder = _yIndexUpperLimit; }
                        else { _yIndexUpperBoarder = value; }
                    }
                    else { _yIndexUpperBoarder = value; }
                    #endregion Oud of Boarders
                    FitYIndexesToBoarders();
                }
            }
        }
        /// <summary>
        /// Mirrors the upper border: values not below the upper border are ignored, and accepted
        /// values are raised to the lower limit when limits are active.
        /// </summary>
        public float YIndexLowerBoarder
        {
            get { return _yIndexLowerBoarder; }
            set
            {
                if (value < _yIndexUpperBoarder)
                {
                    #region Out of Boarders
                    if (_yIndexLowerLimit != _yIndexUpperLimit)
                    {
                        if (value < _yIndexLowerLimit) { _yIndexLowerBoarder = _yIndexLowerLimit; }
                        else { _yIndexLowerBoarder = value; }
                    }
                    else { _yIndexLowerBoarder = value; }
                    #endregion Oud of Boarders
                    FitYIndexesToBoarders();
                }
            }
        }
        #endregion Y-Axis

        #region X-Axis
        public float WidthOfView
        {
            get { return _widthOfView; }
            set
            {
                // Zero or negative widths are ignored, which keeps XPixelPerIndex positive for the
                // fitting loops.
                if (_widthOfView != value && value>0 )
                {
                    _widthOfView = value;
                    FitXIndexesToHoursInView();

                }
            }
        }

        /// <summary>
        /// Backed by CoordinateSystem.Height, so changing it also changes the pixel range that
        /// ValuePerPixel is derived from.
        /// </summary>
        public float HeightOfView
        {
            get { return CoordinateSystem.Height; }
            set
            {
                if (CoordinateSystem.Height - 1 != value)
                {
                    // The rectangle is stored with a height one less than the value given; setting
                    // 200 stores 199.
                    CoordinateSystem = new RectangleF(
                        CoordinateSystem.X,
                        CoordinateSystem.Y,
                        CoordinateSystem.Width,
                        value - 1);
                    FitYIndexesToBoarders();
                }
            }
        }

        public int TimespanInView
        {
            get { return _timeSpanInView; }
            set
            {
                if (_timeSpanInView != value)
                {
                   
                    #region Div by zero
                    // Spans under one minute become 60 seconds, so the hours-on-screen divisor in
                    // FitXIndexesToHoursInView is never zero; 30 becomes 60.
                    if (value >= 60) { _timeSpanInView = value; }
                    else { _timeSpanInView = 60; }
                    #endregion Div by zero

                    FitXIndexesToHoursInView();



                }
            }
        }


        #endregion X-Axis
        #endregion Scales and Units
        #region Configuration
        public ZALRONORProgramEditorTime.Common.IValueConverter ValueConverter { get; set; } 
        #endregion Configuration
        #endregion Properties


        public BScaler()
        {
            Configuration = new DiagramConfig();
            ValueConverter = null;
        }

        #region Converter
        #region Coordinate <-> Value
        /// <summary>
        /// Truncates toward zero to whole seconds; 250 px at 0.5 px/s gives 500.
        /// </summary>
        public int ConvertSegmentLengthToTime(float Segmentlength)
        {
            return (int)(Segmentlength / PixelPerSecond);
        }
        public float ConvertTimeToSegmentLength(float time)
        {
            return time * PixelPerSecond;
        }
        /// <summary>
        /// Screen y grows downward, so the distance above Base.Y is negated before scaling.
        /// Example: Base.Y 300, coordinate 200, ValuePerPixel 0.5 and lower border 10 give 100 *
        /// 0.5 + 10 = 60; ConvertValueToYCoordinate maps 60 back to 200.
        /// </summary>
        public float ConvertYCoordinateToValue(float coordinate)
        {
            float yCoordinateOnScale = -1 * (coordinate - Base.Y);
            float valueInYIndexes = yCoordinateOnScale * ValuePerPixel;
            return valueInYIndexes + YIndexLowerBoarder;
        }
        public float ConvertValueToYCoordinate(float value)
        {
            float yCoordinateOnScale = (value - YIndexLowerBoarder) / ValuePerPixel;
            return Base.Y - yCoordinateOnScale;
        } 
        #endregion Coordinate <-> Value
        #endregion Converter

        #region UI Clicks
        /// <summary>
        /// True as soon as any value tick from the last PrepareDraw contains the point.
        /// </summary>
        public bool YIndexClicked(Point mousePoint)
        {
            foreach (var index in _listYIndex)
            {
                if (index.Contains(mousePoint)) { return true; }
            }
            return false;
        }
        public bool XIndexClicked(Point mousePoint)
        {
            foreach (var index in _listXIndex)
            {
                if (index.Contains(mousePoint)) { return true; }
            }
            return false;
        } 
        #endregion UI Clicks

        #region Drawing
        public void DrawYIndex(Graphics g)
        {
            foreach (var item in _listYIndex)
            {
                item.Draw(g);
            }
        }
        public void DrawXIndex(Graphics g)
        {
            foreach (var item in _listXIndex)
            {
                item.Draw(g);
            }
        }
        /// <summary>
        /// Draws one gray line per value tick across the full coordinate-system width, at the
        /// tick's anchor height.
        /// </summary>
        public void DrawHorizontalLines(Graphics g)
        {
            foreach (var item in _listYIndex)
            {
                g.DrawLine(new Pen(Color.Gray, 0.5f),
                    new PointF(CoordinateSystem.X, item.Anchor.Y),
                    new PointF(CoordinateSystem.X + CoordinateSystem.Width, item.Anchor.Y));
            }
        }
        #endregion Drawing
        #region Refactoring
        /// <summary>
        /// Only the width changes; the tick lists stay as they are until the next PrepareDraw.
        /// </summary>
        public void FitXAxisToMaxValue(float maxXValue)
        {
            CoordinateSystem = new RectangleF(CoordinateSystem.X, CoordinateSystem.Y, maxXValue, CoordinateSystem.Height);
        }  

        /// <summary>
        /// Rebuilds both tick lists from the current scales; scrollPosition only decides which time
        /// ticks are kept.
        /// </summary>
        public void PrepareDraw(int scrollPosition)
        {
            RefactorYIndex();
            RefactorXIndex(scrollPosition);          
        }


        #region Beginning
        private void FitYIndexesToBoarders()
        {
            // Example: borders 0..100 over 200 px give 0.5 per pixel. A step of 10 is then 20 px,
            // which is under 22, so it doubles once to 20 units at 40 px.
            ValuePerPixel = (YIndexUpperBoarder - YIndexLowerBoarder) / HeightOfView;
            YUnitPerIndex = 10;
           

            // With a converter, the pixel spacing comes from the converted span of one step
            // measured from zero instead of from the raw step.
            if (ValueConverter != null)
            {
                YPixelPerIndex =
                     ((float)ValueConverter.ConvertFrom(YUnitPerIndex) - (float)ValueConverter.ConvertFrom(0f))
                    / (ValuePerPixel);
            }
            else
            {
                YPixelPerIndex = (YUnitPerIndex) / (ValuePerPixel);
            }

            #region Starting fitting
            // Halving and then doubling lands the spacing between 22 and 44 px; a spacing of 0 or
            // below skips the second loop.
            while (YPixelPerIndex > 44)
            {
                YPixelPerIndex /= 2;
                YUnitPerIndex /= 2;
            }
            while (YPixelPerIndex > 0 && YPixelPerIndex < 22)
            {
                YPixelPerIndex *= 2;
                YUnitPerIndex *= 2;
            }
            #endregion Starting fitting
        }

        private void FitXIndexesToHoursInView()
        {
            // Starts from one tick per hour. Example: 1200 px showing 3600 s gives 1200 px per
            // tick.
            SecondsPerIndex = 3600;
            float hoursOnScreen = ((float)TimespanInView / 3600);
            float _xpixelPerIndex = WidthOfView / hoursOnScreen;
            XPixelPerIndex = _xpixelPerIndex;
            PixelPerSecond = (_xpixelPerIndex / 3600);
            #region Try to slice scale [hour] in 1'
            // Splits the step by its smallest divisor until ticks are at most 120 px apart;
            // continuing the example, 3600 s halves four times to 225 s at 75 px. The inner loop
            // always ends, because a step above 1 is at least divisible by itself.
            while (XPixelPerIndex > 120 && SecondsPerIndex > 1)
            {
                #region Get a good divider
                int divider = 2;
                while (true)
                {
                    if ((SecondsPerIndex % divider) == 0)
                    {// We have found a good divider
                        XPixelPerIndex /= divider;
                        SecondsPerIndex /= divider;
                        break;
                    }
                    divider++;
                } 
                #endregion Get a good divider
            }
            // Widens sparse ticks to at least 60 px; 600 px over 86400 s starts at 25 px and
            // doubles twice to 14400 s at 100 px.
            while (XPixelPerIndex > 0 && XPixelPerIndex < 60)
            {
                XPixelPerIndex *= 2;
                SecondsPerIndex *= 2;
            }
            #endregion Try to slice scale [hour] in 1'
        }
        #endregion Beginning

        /// <summary>
        /// True when the pixel position lies right of the coordinate-system width; positions to the
        /// left are not tested.
        /// </summary>
        private bool XCoordinateIsOutOfSystem(int xPositionInSystem)
        {
            if (xPositionInSystem > CoordinateSystem.Width)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the value lies below the lower border, or more than one pixel height's worth
        /// of values above it.
        /// </summary>
        private bool YCoordinateIsOutOfSystem(float value)
        {
            if (value - YIndexLowerBoarder >
                (CoordinateSystem.Height * ValuePerPixel) ||
                value < YIndexLowerBoarder)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats a count of seconds as text through IntTimeConverter for the time tick labels.
        /// </summary>
        private string MaskTime(float time)
        {
            IntTimeConverter converter = new IntTimeConverter();
            return (string)converter.ConvertTo(time, typeof(string));
        }

        /// <summary>
        /// Returns the offset that moves the first value tick onto a multiple of YUnitPerIndex,
        /// working in converted units when a converter is set. The remainder is rounded to the
        /// nearer multiple: lower border 13 with step 10 gives -3 (ticks at 20, 30 and so on), and
        /// 17 gives +3 (ticks from 30). The negative branch adds one step so the remainder is
        /// positive: -13 gives 7, hence +3 and a first tick at 0.
        /// </summary>
        private float CalculateLowerIndexCorrector()
        {
            float IndexLowerBoarder = YIndexLowerBoarder;
            if (ValueConverter != null) { IndexLowerBoarder = (float)ValueConverter.ConvertTo(YIndexLowerBoarder); }
            if (IndexLowerBoarder % YUnitPerIndex != 0)
            {
                float factor = 0;
                if (IndexLowerBoarder > 0)
                {
                    factor = IndexLowerBoarder - (int)(IndexLowerBoarder / YUnitPerIndex) * YUnitPerIndex;
                }
                else
                {
                    factor = IndexLowerBoarder - (int)(IndexLowerBoarder / YUnitPerIndex) * YUnitPerIndex + YUnitPerIndex;
                }
                if (factor / YUnitPerIndex <= 0.5)
                {
                    return (-factor);
                }
                else
                {
                    return (YUnitPerIndex - factor);
                }
            }
            return 0;
        }

        private void RefactorYIndex()
        {
            #region ThresholdSync
            if ((ValueConverter!=null) && ValueConverter.UsedUnit != _usedUnit)
            {
                FitYIndexesToBoarders();
            } 
            #endregion ThresholdSync
            // Dividing this correction by ValuePerPixel turns it into the pixel offset used below.
            float corr = this.CalculateLowerIndexCorrector();
            float indexLowerBoarder = this.YIndexLowerBoarder;
            float indexUpperBoarder = this.YIndexUpperBoarder;
            bool refactoriert = true;
            #region ConverterRelevant
            if (ValueConverter != null)
            {
                indexLowerBoarder = (float)ValueConverter.ConvertTo(YIndexLowerBoarder);
                indexUpperBoarder = (float)ValueConverter.ConvertTo(YIndexUpperBoarder);
            } 
            #endregion ConverterRelevant
            // The bottom tick sits on Base.Y and shows the lower border itself, independent of the
            // step grid.
            _listYIndex.Clear();
            _listYIndex.Add(
                new BYIndex(
                    Pens.Black,
                    new PointF(
                        44,
                        Base.Y),
                        indexLowerBoarder));


            int l = 1;
            // The body runs before the test, so at least one intermediate tick is always added.
            // The loop stops once the next tick would come within half a step of the upper border,
            // which keeps it clear of the top label.
            while (refactoriert)
            {
                _listYIndex.Add(
                    new BYIndex(
                        Pens.Black,
                        new PointF(
                            44,
                            Base.Y - YPixelPerIndex * l - (corr) / ValuePerPixel),
                            YUnitPerIndex * l + indexLowerBoarder + (corr)));

                l++;
                refactoriert =
                    (YUnitPerIndex * l + indexLowerBoarder + (corr) <= indexUpperBoarder - YUnitPerIndex / 2f);
            }
            // The top tick is pinned at y 0 and carries the upper border value.
            _listYIndex.Add(
                new BYIndex(
                    Pens.Black,
                    new PointF(
                        44,
                        0),
                        indexUpperBoarder));
        }

        /// <summary>
        /// Anchors are stored without scrolling; scrollPosition only filters which ticks are kept.
        /// </summary>
        private void RefactorXIndex(int scrollPosition)
        {
            
            _listXIndex.Clear();
            int index = 0;
            // Builds enough ticks to cover the coordinate-system width; 1000 px at 75 px per tick
            // gives indexes 0 to 13.
            while (index <= Math.Round(CoordinateSystem.Width / XPixelPerIndex, 0))
            {
                PointF anchor = Base;
                #region WrapThreshold
                float wrap = anchor.X + XPixelPerIndex * index + scrollPosition;
                // Keeps ticks whose scrolled position is inside the view or up to 120 px left of
                // it. Example: with Base.X 50, spacing 75 and scroll -300, index 2 at -100 is kept
                // and index 1 at -175 is dropped.
                if (wrap >= -120 && wrap <= WidthOfView)
                {
                    #endregion WrapThreshold
                    // The label shows the tick's elapsed time, SecondsPerIndex × index seconds.
                    _listXIndex.Add(
                        new BXIndex(
                            Pens.Black,
                            new PointF(Base.X + XPixelPerIndex * index, 0),
                            MaskTime(SecondsPerIndex * index)));
                }
                index++;
            }
        }
        #endregion Refactoring
    }
}
