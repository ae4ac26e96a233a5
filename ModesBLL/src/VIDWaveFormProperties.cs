/*
 * Exposes a VIDWaveFormBLL's VIDSettings as attribute-tagged properties through two IPropertiesBLL
 * classes. VIDWaveFormSettings offers read-only settings values. VIDWaveFormMarkers owns two
 * vertical and two horizontal markers whose positions are stored in the settings. Every settings
 * access re-reads mBll.Settings and casts it to VIDSettings. CreateMarkers adds the markers to a
 * windowless parent and loads their position and visibility from settings. When a marker reports a
 * new position, its MarkerChangedPosition handler writes that position back through the matching
 * property setter, which range-checks and stores it. Repaints reach the host only after
 * HookToControl has supplied it.
 */
using System;
using AvSettings;
using AvDataFormats;
using QuareLix.WindowlessControls;
using System.ComponentModel;
using QuareLix.WindowlessControls.Markers;
using ObroTo.Attributes;
using System.Drawing;
using ObroTo;
using ObroTo.Exceptions;

namespace ModesBLL
{
	/// <summary>
	/// Each getter converts or looks up one VIDSettings value; the interface members do nothing
	/// except report that this view is always shown.
	/// </summary>
	internal class VIDWaveFormSettings : IPropertiesBLL
	{
		private VIDWaveFormBLL mBll;

		public VIDWaveFormSettings(VIDWaveFormBLL bll)
		{
			mBll = bll;
		}

		/// <summary>
		/// Cast on every read, so if mBll.Settings is not a VIDSettings each property getter throws
		/// InvalidCastException.
		/// </summary>
		private VIDSettings Settings
		{
			get
			{
				return (VIDSettings)mBll.Settings;
			}
		}
	
		#region Properties

		[OrderAttribute(2)]
		[CategoryAttribute("General")]
		[DescriptionAttribute("")]
		[ObroTo.Attributes.UnitsAttribute(ObroTo.Units.DefaultUnits.dB)]
		public short Attenuator
		{
			get
			{
				return Settings.Attenuation;
			}
		}

		[OrderAttribute(0)]
		[CategoryAttribute("General")]
		[DescriptionAttribute("")]
		[ObroTo.Attributes.UnitsAttribute(ObroTo.Units.DefaultUnits.MHz)]
		[FormatAttribute("0.000")]
		public double Frequency
		{
			get
			{
				// Stored in Hz and shown in MHz, e.g. 1500000 becomes 1.5, formatted with 0.000.
				return Settings.CenterFrequency/1000000.0;
			}
		}

		[OrderAttribute(1)]
		[CategoryAttribute("General")]
		[DescriptionAttribute("")]
		public string Channel
		{
			get
			{
				return Settings.ChannelName;
			}
		}
		
		[OrderAttribute(2)]
		[CategoryAttribute("Waveform")]
		[DescriptionAttribute("")]
		[CaptionAttribute("V. Scale")]
		[ObroTo.Attributes.UnitsAttribute("IRE/Div")]
		public short VerticalScale
		{
			get
			{
				return Settings.VerticalScale;
			}
		}
		
		[OrderAttribute(1)]
		[CategoryAttribute("Waveform")]
		[DescriptionAttribute("")]
		[ObroTo.Attributes.UnitsAttribute("IRE")]
		public short Reference
		{
			get
			{
				return Settings.ReferencePosition;
			}
		}

		[OrderAttribute(3)]
		[CategoryAttribute("General")]
		[DescriptionAttribute("")]
		[CaptionAttribute("Field Number")]
		public int FieldNumber
		{
			get
			{
				return Settings.FieldNumber;
			}
		}

		[OrderAttribute(4)]
		[CategoryAttribute("General")]
		[DescriptionAttribute("")]
		[CaptionAttribute("Line Number")]
		public int LineNumber
		{
			get
			{
				return Settings.LineNumber;
			}
		}

		[OrderAttribute(0)]
		[CategoryAttribute("Waveform")]
		[DescriptionAttribute("")]
		[CaptionAttribute("Sync Type")]
		public string SyncType
		{
			get
			{
				// The enum value is used directly as an index, so SyncLookup must list names in
				// the enum's numeric order; AvgLookup and FilterLookup below rely on the same
				// rule.
				return Settings.SyncLookup[(int)Settings.SyncType];
			}
		}
		
		
		[OrderAttribute(10)]
		[CategoryAttribute("Waveform")]
		[DescriptionAttribute("")]
		public string Averaging
		{
			get
			{
				// User averaging shows its length instead of a table entry, e.g. AveragingLength
				// 16 gives "User(16)"; every other type comes from AvgLookup.
				if (Settings.AverageType == VIDSettings.AverageTypes.UserAverage)
					return string.Format("User({0})",Settings.AveragingLength);

				return Settings.AvgLookup[(int)Settings.AverageType];
			}
		}
		
		
		
		
		[OrderAttribute(20)]
		[CategoryAttribute("Waveform")]
		[DescriptionAttribute("")]
		[CaptionAttribute("Filter Type")]
		public string FilterType
		{
			get
			{
				return Settings.FilterLookup[(int)Settings.FilterType];
			}
		}

		[OrderAttribute(0)]
		[CategoryAttribute("Zoom")]
		[DescriptionAttribute("")]
		[CaptionAttribute("Active")]
		public bool ZoomActive
		{
			get
			{
				// The same flag hides the marker properties, because
				// VIDWaveFormMarkers.ShouldBeShown returns its negation.
				return Settings.WindowsStartX10Flag;
			}
		}

		[OrderAttribute(1)]
		[CategoryAttribute("Zoom")]
		[DescriptionAttribute("")]
		[CaptionAttribute("Position")]
		[FormatAttribute("0")]
		[ObroTo.Attributes.UnitsAttribute(ObroTo.Units.DefaultUnits.MicroSeconds)]
		public float ZoomPosition
		{
			get
			{
				// Divided by 100 to give microseconds, e.g. 1234 becomes 12.34.
				return (float)(Settings.WindowsStartX10/100.0);
			}
		}	
		#endregion

		#region IPropertiesBLL
		void IPropertiesBLL.HookToControl(System.Windows.Forms.Control parent)
		{
		}
	
		bool IPropertiesBLL.ShouldBeShown
		{
			get
			{
				return true;
			}
		}

		void IPropertiesBLL.Refresh()
		{
		}
		#endregion

	}
	
	/// <summary>
	/// Keeps four markers and settings.HMarkers / settings.VMarkers in step in both directions:
	/// settings to markers in CreateMarkers, markers to settings through the drag handlers and the
	/// property setters.
	/// </summary>
	internal class VIDWaveFormMarkers : IPropertiesBLL	
	{		
		private VIDWaveFormBLL mBll;

		public VIDWaveFormMarkers(VIDWaveFormBLL bll)
		{
			mBll = bll;
		}
		
		private VIDSettings settings
		{
			get {
				return (VIDSettings)mBll.Settings;
			}
		}

		/// <summary>
		/// AddMarker assigns each marker's Converter, which the Level and Position setters read for
		/// their range checks.
		/// </summary>
		public void CreateMarkers(WindowlessControl Parent)
		{
			AddMarker(mV1, Parent);
			mV1.MarkerChangedPosition += new EventHandler(mV1_MarkerChangedPosition);
			AddMarker(mV2, Parent);
			mV2.MarkerChangedPosition += new EventHandler(mV2_MarkerChangedPosition);
			AddMarker(mH1, Parent);
			mH1.MarkerChangedPosition += new EventHandler(mH1_MarkerChangedPosition);
			AddMarker(mH2, Parent);
			mH2.MarkerChangedPosition += new EventHandler(mH2_MarkerChangedPosition);
			
			// VMarkers entries are cast to VIDSettings.HorizontalMarkers, so each must be of that
			// type; index 0 feeds V1 and index 1 feeds V2. Positions assigned here skip the
			// setters' range checks.
			mV1.UnitsX = ((VIDSettings.HorizontalMarkers)settings.VMarkers[0]).Position;
			mV1.Visible = ((VIDSettings.HorizontalMarkers)settings.VMarkers[0]).Present;
			mV2.UnitsX = ((VIDSettings.HorizontalMarkers)settings.VMarkers[1]).Position;
			mV2.Visible = ((VIDSettings.HorizontalMarkers)settings.VMarkers[1]).Present;
			mH1.UnitsY = settings.HMarkers[0].Position;
			mH1.Visible = settings.HMarkers[0].Present;
			mH2.UnitsY = settings.HMarkers[1].Position;
			mH2.Visible = settings.HMarkers[1].Present;
		}

		protected void AddMarker(Marker m, WindowlessControl Parent)
		{
			// A marker already in the parent is not added again and its Invalidated and UpdateNow
			// handlers are not subscribed twice.
			if (!Parent.ChildControls.Contains(m))
			{
				m.Dock = DockStyle.Fill;
				Parent.ChildControls.Add(m);
				m.Converter = mBll.UnitsConverter;
				// Starts the marker at the centre of the parent in pixels, e.g. Left 10, Top 20,
				// Width 200, Height 100 give (110, 70); integer division drops the half pixel for
				// odd sizes.
				m.MarkerPosition = new Point(Parent.Bounds.Left + System.Convert.ToInt32((Parent.Bounds.Width)/2), Parent.Bounds.Top + System.Convert.ToInt32((Parent.Bounds.Height)/2));
				m.Invalidated += new InvalidateRegionEventHandler(m_Invalidated);
				m.UpdateNow += new EventHandler(m_UpdateNow);
			}
		}
					
		/// <summary>
		/// Created with this object, so they exist before CreateMarkers attaches them to a parent.
		/// </summary>
		public VerticalMarker mV1 = new VerticalMarker();
		public VerticalMarker mV2 = new VerticalMarker();
		public HorizontalMarker mH1 = new HorizontalMarker();
		public HorizontalMarker mH2 = new HorizontalMarker();

		
		#region Properties
		[CategoryAttribute("H1")]
		[DescriptionAttribute("Level of the H1 Marker")]
		[CaptionAttribute("H1 Level")]
		[CategoryOrderAttribute(0)]
		[OrderAttribute(1)]
		[ObroTo.Attributes.FormatAttribute("##0")]
		[ObroTo.Attributes.UnitsAttribute("IRE")]
		public float H1Level
		{
			get 
			{
				return settings.HMarkers[0].Position;
			}
			set
			{
				// Writes only when the level changes or the marker is hidden, and only for values
				// from the converter's UnitsRectangle Bottom up to Top inclusive; any other value
				// leaves settings and marker untouched without an error.
				if (H1Level != value || !mH1.Visible)
					{
						if (value >= mH1.Converter.UnitsRectangle.Bottom)
						{
							if (value <= mH1.Converter.UnitsRectangle.Top)
							{
								settings.HMarkers[0].Position = value;
								mH1.Visible = true;
								System.Drawing.PointF curPos = mH1.MarkerUnitsPosition;
								// When reached from mH1_MarkerChangedPosition the marker already
								// sits at value, so it is moved only when the change comes from
								// the property side.
								if (curPos.Y != value)
									mH1.MarkerUnitsPosition = new PointF(mH1.MarkerUnitsPosition.X, value);
							}
						}
					}
			}
		}

		[CategoryAttribute("H1")]
		[DescriptionAttribute("If H1 Marker is shown or not")]
		[OrderAttribute(0)]
		[CategoryOrderAttribute(0)]
		[CaptionAttribute("H1 Visible")]
		[BooleanCustomFormatAttribute(BooleanCustomFormatAttribute.DefaultBooleanFormats.VisibleHidden)]
		public bool H1Visible
		{
			get
			{
				return mH1.Visible;
			}
			set
			{
				mH1.Visible = value;
			}
		}

		
		[CategoryAttribute("H2")]
		[DescriptionAttribute("Level of the H2 Marker")]
		[CaptionAttribute("H2 Level")]
		[OrderAttribute(1)]
		[ObroTo.Attributes.FormatAttribute("##0")]
		[ObroTo.Attributes.UnitsAttribute("IRE")]
		[CategoryOrderAttribute(1)]
		public float H2Level
		{
			get 
			{
				return settings.HMarkers[1].Position;
			}
			set
			{
				// Same rule as H1Level, applied to HMarkers[1] and mH2.
				if (H2Level != value || !mH2.Visible)
					{
						if (value >= mH2.Converter.UnitsRectangle.Bottom)
						{
							if (value <= mH2.Converter.UnitsRectangle.Top)
							{
								settings.HMarkers[1].Position = value;
								mH2.Visible = true;
								System.Drawing.PointF curPos = mH2.MarkerUnitsPosition;
								if (curPos.Y != value)
									mH2.MarkerUnitsPosition = new PointF(mH2.MarkerUnitsPosition.X, value);
							}
						}
					}
			}
		}

		[CategoryAttribute("H2")]
		[DescriptionAttribute("If H2 Marker is shown or not")]
		[OrderAttribute(0)]
		[CategoryOrderAttribute(1)]
		[CaptionAttribute("H2 Visible")]
		[BooleanCustomFormatAttribute(BooleanCustomFormatAttribute.DefaultBooleanFormats.VisibleHidden)]
		public bool H2Visible
		{
			get
			{
				return mH2.Visible;
			}
			set
			{
				mH2.Visible = value;
			}
		}

		[CategoryAttribute("Delta")]
		[DescriptionAttribute("H. Marker Delta")]
		[FormatAttribute("##0")]
		[ObroTo.Attributes.UnitsAttribute("IRE")]
		[CaptionAttribute("H. Delta")]
		[OrderAttribute(0)]
		[CategoryOrderAttribute(5)]
		public float HMarkerDelta
		{
			get
			{
				// Visibility comes from the markers but positions from settings; e.g. H1 at 100
				// and H2 at 20 gives 80, and the result is negative when H2 is above H1.
				if (mH1.Visible && mH2.Visible)
					return settings.HMarkers[0].Position - settings.HMarkers[1].Position;

				// With either marker hidden there is no value, so the getter throws instead of
				// returning a number.
				throw new ObroTo.Exceptions.NotAvailableException();
			}
		}

		[CategoryAttribute("Delta")]
		[DescriptionAttribute("V. Marker Delta")]
		[OrderAttribute(1)]
		[CategoryOrderAttribute(5)]
		[FormatAttribute("0.000")]
		[ObroTo.Attributes.UnitsAttribute(ObroTo.Units.DefaultUnits.MicroSeconds)]
		[CaptionAttribute("V. Delta")]
		public float VMarkerDelta
		{
			get
			{
				// V1 minus V2 in microseconds, e.g. 12.5 and 4.5 give 8.0; throws
				// NotAvailableException unless both markers are visible.
				if (mV1.Visible && mV2.Visible)
					return ((VIDSettings.HorizontalMarkers)settings.VMarkers[0]).Position - ((VIDSettings.HorizontalMarkers)settings.VMarkers[1]).Position;

				throw new ObroTo.Exceptions.NotAvailableException();
			}
		}

		[CategoryAttribute("V1")]
		[DescriptionAttribute("Level of the V1 Marker")]
		[CaptionAttribute("V1 Position")]		
		[OrderAttribute(1)]
		[FormatAttribute("0.000")]
		[ObroTo.Attributes.UnitsAttribute(ObroTo.Units.DefaultUnits.MicroSeconds)]
		[CategoryOrderAttribute(2)]
		public float V1Position
		{
			get 
			{
				return ((VIDSettings.HorizontalMarkers)settings.VMarkers[0]).Position;
			}
			set
			{
				// An unchanged value still shows a hidden marker. Positions outside Left..Right of
				// the units rectangle are ignored.
				if (V1Position != value || !mV1.Visible)
						{
							if (value >= mV1.Converter.UnitsRectangle.Left)
							{
								if (value <= mV1.Converter.UnitsRectangle.Right)
								{
									((VIDSettings.HorizontalMarkers)settings.VMarkers[0]).Position = value;
									mV1.Visible = true;
									System.Drawing.PointF curPos = mV1.MarkerUnitsPosition;
									// As in H1Level, a position already reached by the marker
									// itself is not set again.
									if (curPos.X != value)
										mV1.MarkerUnitsPosition = new PointF(value, mV1.MarkerUnitsPosition.Y);
								}
							}
						}
			}
		}

		[CategoryAttribute("V1")]
		[DescriptionAttribute("If V1 Marker is shown or not")]
		[OrderAttribute(0)]
		[CategoryOrderAttribute(2)]
		[CaptionAttribute("V1 Visible")]
		[BooleanCustomFormatAttribute(BooleanCustomFormatAttribute.DefaultBooleanFormats.VisibleHidden)]
		public bool V1Visible
		{
			get
			{
				return mV1.Visible;
			}
			set
			{
				mV1.Visible = value;
			}
		}

		[CategoryAttribute("V2")]
		[DescriptionAttribute("Level of the V2 Marker")]
		[CaptionAttribute("V2 Position")]
		[OrderAttribute(1)]
		[FormatAttribute("0.000")]
		[ObroTo.Attributes.UnitsAttribute(ObroTo.Units.DefaultUnits.MicroSeconds)]
		[CategoryOrderAttribute(3)]
		public float V2Position
		{
			get 
			{
				return ((VIDSettings.HorizontalMarkers)settings.VMarkers[1]).Position;
			}
			set
			{
				if (V2Position != value || !mV2.Visible)
						{
							if (value >= mV2.Converter.UnitsRectangle.Left)
							{
								if (value <= mV2.Converter.UnitsRectangle.Right)
								{
									
									((VIDSettings.HorizontalMarkers)settings.VMarkers[1]).Position = value;
									mV2.Visible = true;
									System.Drawing.PointF curPos = mV2.MarkerUnitsPosition;
									if (curPos.X != value)
										mV2.MarkerUnitsPosition = new PointF(value, mV2.MarkerUnitsPosition.Y);

								}
							}
						}
			}
		}
	
		[CategoryAttribute("V2")]
		[DescriptionAttribute("If V2 Marker is shown or not")]
		[OrderAttribute(0)]
		[CategoryOrderAttribute(3)]
		[CaptionAttribute("V2 Visible")]
		[BooleanCustomFormatAttribute(BooleanCustomFormatAttribute.DefaultBooleanFormats.VisibleHidden)]
		public bool V2Visible
		{
			get
			{
				return mV2.Visible;
			}
			set
			{
				mV2.Visible = value;
			}
		}



		#endregion



		#region IPropertiesBLL
		/// <summary>
		/// Until this runs mParent is null and the marker handlers skip every Invalidate, Update
		/// and Refresh call.
		/// </summary>
		void IPropertiesBLL.HookToControl(System.Windows.Forms.Control parent)
		{
			mParent = parent;
		}
	
		bool IPropertiesBLL.ShouldBeShown
		{
			get
			{
				// Marker properties are hidden while the flag reported as ZoomActive by
				// VIDWaveFormSettings is set.
				return !settings.WindowsStartX10Flag;
			}
		}

		void IPropertiesBLL.Refresh()
		{
		}
		#endregion


		private System.Windows.Forms.Control mParent;

		private void m_Invalidated(object sender, InvalidateRegionEventArgs e)
		{
			if (mParent != null)
			{
				mParent.Invalidate();
			}
		}
		
		private void m_UpdateNow(object sender, EventArgs e)
		{
			if (mParent != null)
			{
				mParent.Update();
			}
		}

		private void mV1_MarkerChangedPosition(object sender, EventArgs e)
		{
			// Goes through the V1Position setter, so a position outside Left..Right does not reach
			// settings; the host is refreshed either way.
			V1Position = mV1.MarkerUnitsPosition.X;
			if (mParent != null)
			{
				mParent.Refresh();
			}
		}

		private void mV2_MarkerChangedPosition(object sender, EventArgs e)
		{
			V2Position = mV2.MarkerUnitsPosition.X;
			if (mParent != null)
			{
				mParent.Refresh();
			}
		}

		private void mH1_MarkerChangedPosition(object sender, EventArgs e)
		{
			// Same path as the V1 handler, using the Y coordinate and the H1Level range check.
			H1Level = mH1.MarkerUnitsPosition.Y;
			if (mParent != null)
			{
				mParent.Refresh();
			}
		}

		private void mH2_MarkerChangedPosition(object sender, EventArgs e)
		{
			H2Level = mH2.MarkerUnitsPosition.Y;
			if (mParent != null)
			{
				mParent.Refresh();
			}
		}
	}

		
}
