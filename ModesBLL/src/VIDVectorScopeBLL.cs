using System.Drawing;
using ObroTo.Math;
using QuareLix;
using QuareLix.WindowlessControls;
using QuareLix.WindowlessControls.Trace;

namespace ModesBLL
{
    /// <summary>
    /// Lays out the video vector scope: the scope with its scales, the trace of the I/Q points
    /// turned and amplified by the gain and rotation of the settings, and the burst target.
    /// </summary>
    public class VIDVectorScopeBLL : ModesBaseBLL
    {
        /// <summary>
        /// The trace amplitude the scope's circle stands for.
        /// </summary>
        public const float FullAmplitude = 142.86f / 2;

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
            // The scope's circle is the full amplitude; VIDSettings drops points beyond twice it.
            mTraceConverter.SourceRadius = FullAmplitude;
            // The rotation can turn the trace either way by up to half a turn.
            mTraceConverter.MaximumRotationOffset = new Angle(180);
            // A drag on the trace zooms and turns it through the converter: the setting and the
            // panel follow it.
            mTraceConverter.AmplificationChanged += delegate { settings.VectorGain = mTraceConverter.Amplification; ((IPropertiesBLL)mSettingsClass).Refresh(); };
            mTraceConverter.RotationOffsetChanged += delegate { settings.VectorRotate = mTraceConverter.RotationOffset.Degrees; ((IPropertiesBLL)mSettingsClass).Refresh(); };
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

            mTraceConverter.PolarSystem = mScope;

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
            // The target box is the colour burst's place: 180 degrees, 20 of amplitude, with
            // 10 degrees and 4 of amplitude around it.
            mTarget.TargetCoordinates = new PolarCoordinates { Angle = new Angle(180), Amplitude = 20 };
            mTarget.TargetBoxSize = new PolarCoordinates { Angle = new Angle(10), Amplitude = 4 };
            mTarget.ForeColor = ObroTo.RalroroColors.MarkerColor;

            mScope.ChildControls.Add(mTrace);
            mScope.ChildControls.Add(mTarget);
            mContainer.ChildControls.Add(mScope);
            mTraceConverter.SomethingChanged += delegate { mContainer.Refresh(); };
        }
    }
}
