using System.Drawing;
using ObroTo.Math;
using QuareLix;
using QuareLix.WindowlessControls;
using QuareLix.WindowlessControls.Trace;

namespace ModesBLL
{
    /// <summary>
    /// Lays out the video vector scope: the scope with its scales, the trace of the I/Q points
    /// turned and amplified by the gain and rotation of the settings, and the target.
    /// </summary>
    public class VIDVectorScopeBLL : ModesBaseBLL
    {
        private VIDVectorScopeSettings mSettingsClass;
        internal PolarCoordinatesConverter mTraceConverter;

        private VectorScope mScope;
        private VideoVectorScopeTrace mTrace;
        private VectorScopeTarget mTarget;

        public VIDVectorScopeBLL(AvSettings.IBaseSettings s, Rectangle InitialWindowRectangle)
            : base(s, InitialWindowRectangle)
        {
        }

        protected override Size ReportGraphicSize { get { return new Size(727, 727); } }
        protected override ModeIdentifiers Mode { get { return ModeIdentifiers.VideoVectorScope; } }
        protected override string ReportFileName { get { return "VideoVectorScope.rpt"; } }

        protected override IPropertiesBLL GetSettingsBLL()
        {
            return mSettingsClass;
        }

        protected override void InitializeSettings()
        {
            AvDataFormats.VIDSettings settings = (AvDataFormats.VIDSettings)Settings;
            mTraceConverter = new PolarCoordinatesConverter(new Angle((float)settings.VectorRotate), (float)settings.VectorGain);
            mSettingsClass = new VIDVectorScopeSettings(this);
        }

        protected override void InitializeComponents()
        {
            mContainer = new Background();
            mContainer.Bounds = this.DisplayRectangle;
            mContainer.BackColor = ObroTo.RalroroColors.BackgroundColor;
            mContainer.ChildControls.Clear();

            mScope = new VectorScope();
            mScope.Dock = QuareLix.WindowlessControls.DockStyle.Fill;

            mTrace = new VideoVectorScopeTrace();
            mTrace.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
            mTrace.ParentPolarSystem = mScope;
            mTrace.Converter = mTraceConverter;
            mTrace.Data = (PolarCoordinates[])Settings.GetRawMeasurements();
            mTrace.Transparent = true;

            mTarget = new VectorScopeTarget();
            mTarget.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
            mTarget.PolarSystem = mScope;
            mTarget.Converter = mTraceConverter;
            mTarget.Transparent = true;

            mScope.ChildControls.Add(mTrace);
            mScope.ChildControls.Add(mTarget);
            mContainer.ChildControls.Add(mScope);
            mTraceConverter.SomethingChanged += delegate { mContainer.Refresh(); };
        }
    }
}
