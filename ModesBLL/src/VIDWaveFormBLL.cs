/*
 * Builds the video waveform display and report content for a task. InitializeSettings creates the
 * settings, markers and measures property objects that the Get...BLL overrides return.
 * InitializeComponents then assembles a tree of windowless controls: a left IRE scale beside a
 * padded frame, which holds a trace background containing the trace, a border and a grid. The raw
 * measurement type decides the trace kind: high/low points for waveform-with-crosshair data, plain
 * points otherwise. InitializeSettings must run before InitializeComponents, because the markers
 * are created from mMarkers there.
 */
using System;
using QuareLix;
using AvDataFormats;
using System.Drawing;
using ObroTo;
using System.Windows.Forms;
using ObroTo.Exceptions;
using ObroTo.Attributes;
using QuareLix.WindowlessControls;

namespace ModesBLL
{
    public class VIDWaveFormBLL : ModesBaseBLL
    {
        /// <summary>
        /// These three stay null until InitializeSettings runs; GetSettingsBLL, GetMarkerValueBLL
        /// and GetMeasuresBLL return them as they are.
        /// </summary>
        private VIDWaveFormSettings mSettingsClass;
        private VIDWaveFormMarkers mMarkers;
        private VIDWaveFormMeasures mMeasures;

        private VerticalScaleLabels mVScale;
        private Font mScaleFont;

        private WindowlessControl mRightFrame;
        private Background mTraceBackground;
        private Border mTraceBorders;
        private QuareLix.WindowlessControls.Grid mTraceGrid;

        /// <summary>
        /// Both traces are created, but only the one matching the raw measurement type gets data
        /// and is added to the control tree.
        /// </summary>
        private QuareLix.WindowlessControls.Trace.HighLowTrace mTrace;
        private QuareLix.WindowlessControls.Trace.SpectralTrace mZoomTrace;

        public VIDWaveFormBLL(AvSettings.IBaseSettings s, Rectangle InitialWindowRectangle)
            : base(s, InitialWindowRectangle)
        {
        }

        /// <summary>
        /// The report graphic has a fixed size of 1024×727, independent of the window rectangle.
        /// </summary>
        protected override Size ReportGraphicSize { get { return new Size(1024, 727); } }
        protected override ModeIdentifiers Mode { get { return ModeIdentifiers.VideoWaveForm; } }
        protected override string ReportFileName { get { return "VideoWaveform.rpt"; } }

        /// <summary>
        /// Releases the scale font created in InitializeComponents.
        /// </summary>
        ~VIDWaveFormBLL()
        {
            mScaleFont.Dispose();
        }

        protected override IPropertiesBLL GetSettingsBLL()
        {
            return mSettingsClass;
        }

        protected override IPropertiesBLL GetMarkerValueBLL()
        {
            return mMarkers;
        }

        protected override IPropertiesBLL GetMeasuresBLL()
        {
            return mMeasures;
        }

        protected override void InitializeSettings()
        {
            mSettingsClass = new VIDWaveFormSettings(this);
            mMarkers = new VIDWaveFormMarkers(this);
            mMeasures = new VIDWaveFormMeasures(this);
        }

        protected override void InitializeComponents()
        {
            // "Container"
            mContainer = new Background();

            mVScale = new VerticalScaleLabels();
            // The font is kept in a field so the finalizer can dispose of it.
            mScaleFont = new Font("Monotype.com", 10);

            mRightFrame = new QuareLix.WindowlessControls.WindowlessControl();

            mTraceBackground = new Background();
            mTraceBorders = new Border();
            mTraceGrid = new QuareLix.WindowlessControls.Grid();
            mTrace = new QuareLix.WindowlessControls.Trace.HighLowTrace();
            mZoomTrace = new QuareLix.WindowlessControls.Trace.SpectralTrace();

            // 
            // mContainer
            // 
            mContainer.Bounds = this.DisplayRectangle;
            mContainer.BackColor = ObroTo.RalroroColors.BackgroundColor;
            mContainer.ChildControls.Clear();

            // 
            // mRightFrame
            // 
            mRightFrame.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
            // This leaves 16 units above and below and 20 on the right between the frame and the
            // trace background; the left edge has no padding.
            mRightFrame.DockPadding.Bottom = 16;
            mRightFrame.DockPadding.Top = 16;
            mRightFrame.DockPadding.Right = 20;

            // 
            // mTraceBackground
            // 
            mTraceBackground.BackColor = ObroTo.RalroroColors.GraphBackgroundColor;
            mTraceBackground.Dock = QuareLix.WindowlessControls.DockStyle.Fill;

            // 
            // mTraceBorders
            // 
            mTraceBorders.Dock = QuareLix.WindowlessControls.DockStyle.Fill;

            // 
            // mTraceGrid
            // 
            mTraceGrid.Transparent = true;

            mTraceGrid.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
            mTraceGrid.LineType = System.Drawing.Drawing2D.DashStyle.Dash;
            // The grid has 9 vertical divisions, and the scale below uses a DivisionCount of 9
            // with this grid as ReferenceGrid, so its labels line up with the grid lines.
            mTraceGrid.HorizontalDivisions = 10;
            mTraceGrid.VerticalDivisions = 9;

            mVScale.DivisionCount = 9;
            // The labels run from the Top to the Bottom of the settings' trace limits rectangle.
            mVScale.TopValue = Settings.GetTraceLimitsRectangle().Top;
            mVScale.BottomValue = Settings.GetTraceLimitsRectangle().Bottom;
            mVScale.Font = mScaleFont;

            mVScale.Dock = QuareLix.WindowlessControls.DockStyle.Left;
            mVScale.Size = new Size(30, 0);

            mVScale.ReferenceGrid = mTraceGrid;
            mVScale.Transparent = true;
            // Labels are shown as whole numbers in IRE.
            mVScale.LabelFormat = new ObroTo.Attributes.FormatAttribute("0");
            mVScale.Units = new ObroTo.Attributes.UnitsAttribute("IRE", "IRE");

            //
            // mTrace / mZoomTrace
            //
            if (Settings.GetRawMeasurementsType() == AvSettings.AT2500RawMeasurementsType.VideoWaveformAndCrossHair) {
                mTrace.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
                mTrace.Converter = this.UnitsConverter;
                mTrace.Data = (ObroTo.DataStructures.HiLoPoint[])Settings.GetRawMeasurements();
                mTrace.Transparent = true;
            } else {
                mZoomTrace.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
                // The point trace needs the converter as an IDisplayCoordinatesConverter; the cast
                // throws if the converter is not one.
                mZoomTrace.Converter = (UnitsConversion.IDisplayCoordinatesConverter)this.UnitsConverter;
                mZoomTrace.Data = (PointF[])Settings.GetRawMeasurements();
                mZoomTrace.Transparent = true;
            }

            //
            // Create the markers
            //
            mMarkers.CreateMarkers(mTraceBackground);

            //
            //		Child Controls (Frames)
            // 
            if (Settings.GetRawMeasurementsType() == AvSettings.AT2500RawMeasurementsType.VideoWaveformAndCrossHair) {
                mTraceBackground.ChildControls.Add(mTrace);
            } else {
                mTraceBackground.ChildControls.Add(mZoomTrace);
            }

            // The border and grid are added after the chosen trace; all three fill the background,
            // and the markers were attached to it before them.
            mTraceBackground.ChildControls.Add(mTraceBorders);
            mTraceBackground.ChildControls.Add(mTraceGrid);

            mRightFrame.ChildControls.Add(mTraceBackground);

            //
            // mContainer
            // 
            mContainer.ChildControls.Add(mVScale);
            // The container ends up with two children: the scale docked on the left and the frame
            // set to fill.
            mContainer.ChildControls.Add(mRightFrame);
         }
    }
}
