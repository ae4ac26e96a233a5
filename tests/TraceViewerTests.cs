using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AvSettings;
using ModesBLL;
using ObroTo.DataStructures;
using QuareLix;
using UnitsConversion;
using Xunit;

namespace SystemEditor.Tests
{
	// TraceViewer's parts (AvDataFormats, QuareLix, ModesBLL) as TraceViewerForm joins them: a video result loaded
	// into AT2000Trace, the display the factory builds for it, its layout and markers, and CSV.
	public class TraceViewerTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "traces-" + Guid.NewGuid());

		public TraceViewerTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		// A video result: 10 samples (zoom: plain amplitudes; vector scope: amplitude/angle
		// pairs), V1 at sample 130, H1 at 90 IRE.
		string Write(string name, int subMode, bool zoom)
		{
			string data = subMode == 1 ? "<Data>60</Data><Data>90</Data><Data>40</Data><Data>180</Data>"
				: string.Concat(Enumerable.Range(0, 10).Select(i => zoom ? "<Data>" + (341 + i) + "</Data>" : "<Data><Min>341</Min><Max>" + (400 + i) + "</Max></Data>"));
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, "<Trace><Header DocVersion=\"106\" Identifier=\"LOC1\" User=\"Tester\"/><Settings>" +
				"<GlobalStatus><CentralFrequency>615250000</CentralFrequency><Attenuator>10</Attenuator></GlobalStatus>" +
				"<Status SubModeNbr=\"" + subMode + "\"><ChannelID>12</ChannelID><SynchronisationType>1H</SynchronisationType>" +
				"<WindowsStartX10Flag>" + (zoom ? "true" : "false") + "</WindowsStartX10Flag><WindowsStartX10>1250</WindowsStartX10><Markers>" +
				"<Marker Type=\"vertical_pos\" ID=\"1\"><Position>130</Position><Present>true</Present></Marker>" +
				"<Marker Type=\"horizontal_pos\" ID=\"1\"><Position>90</Position><Present>true</Present></Marker></Markers></Status>" +
				"</Settings><Record><Measure Active=\"false\"/><Trace DataSize=\"" + (subMode == 1 ? 4 : 2) + "\">" + data + "</Trace></Record></Trace>");
			return path;
		}

		[Fact]
		public void AVideoResultLoadsIntoItsSettings()
		{
			AT2000Trace trace = new AT2000Trace(Write("run1.VID.xml", 0, false));
			IBaseSettings settings = trace.settings;

			Assert.Equal(17, settings.Mode);
			Assert.Equal(AT2500RawMeasurementsType.VideoWaveForm, settings.GetRawMeasurementsType());
			HiLoPoint[] points = (HiLoPoint[])settings.GetRawMeasurements();
			Assert.Equal(10, points.Length);
			Assert.Equal(0.65f, points[5].X, 3);
			Assert.Equal(-60 + 341 * 180 / 1024f, points[5].Min, 3);
			Assert.Equal(120, settings.GetTraceLimitsRectangle().Top);
			Assert.Equal(new object[] { "LOC1", "12", "Tester" }, new object[] { settings.TraceInfo.Identifier, settings.TraceInfo.Channel, settings.TraceInfo.UserName });
			Assert.Throws<AT2500XMLException>(() => new AT2000Trace(Write("run1.SM1.xml", 0, false)));
		}

		[Fact]
		public void TheDisplayFollowsTheModeAndTheTraceKind()
		{
			Rectangle area = new Rectangle(0, 0, 600, 500);
			Assert.IsType<VIDWaveFormBLL>(WindowslessControlFactory.CreateBLL(new AT2000Trace(Write("a.VID.xml", 0, false)).settings, area));
			IBaseSettings zoom = new AT2000Trace(Write("b.VID.xml", 0, true)).settings;
			Assert.Equal(AT2500RawMeasurementsType.SpectralTraceTDMA, zoom.GetRawMeasurementsType());
			// The zoom window spans 6.5 units from WindowsStartX10/100.
			Assert.Equal(new[] { 12.5f, 6.5f }, new[] { zoom.GetTraceLimitsRectangle().Left, zoom.GetTraceLimitsRectangle().Width });
			Assert.IsType<VIDWaveFormBLL>(WindowslessControlFactory.CreateBLL(zoom, area));
			IBaseSettings scope = new AT2000Trace(Write("c.VID.xml", 1, false)).settings;
			Assert.Equal(2, ((ObroTo.Math.PolarCoordinates[])scope.GetRawMeasurements()).Length);
			Assert.IsType<VIDVectorScopeBLL>(WindowslessControlFactory.CreateBLL(scope, area));
		}

		[Fact]
		public void TheCsvHoldsTheSettingsThenEverySample()
		{
			AT2000Trace trace = new AT2000Trace(Write("run1.VID.xml", 0, false));
			string csv = Path.Combine(folder, "run1.csv");
			trace.ExportToCSVFile(csv);

			string[] lines = File.ReadAllLines(csv);
			Assert.Equal("\"Mode\",\"Video\"", lines[0]);
			Assert.Contains("\"CenterFrequency\",\"615.25\",\"Mhz\"", lines);
			int header = Array.IndexOf(lines, "\"Position\",\"Min\",\"Max\"");
			Assert.Equal(10, lines.Length - header - 1);
		}

		// The graph docked in a BaseControl: the IRE scale on the left, the trace area padded
		// inside the rest, the markers over it; dragging V1 moves it and the markers panel.
		[Fact]
		public void TheGraphIsLaidOutAndAMarkerIsDragged()
		{
			BaseControl panel = new BaseControl();
			panel.Size = new Size(600, 500);
			ITraceDisplayBLL bll = WindowslessControlFactory.CreateBLL(new AT2000Trace(Write("run1.VID.xml", 0, false)).settings, panel.ClientRectangle);
			bll.HookToControl(panel);
			object markers = bll.GetMarkerValueBLL();
			QuareLix.WindowlessControls.Markers.Marker v1 = (QuareLix.WindowlessControls.Markers.Marker)markers.GetType().GetField("mV1").GetValue(markers);

			Assert.Equal(new Rectangle(30, 16, 550, 468), v1.ScreenRectangle);
			QuareLix.WindowlessControls.Markers.Marker h1 = (QuareLix.WindowlessControls.Markers.Marker)markers.GetType().GetField("mH1").GetValue(markers);
			Assert.Equal(new Point(143, 78), new Point(v1.MarkerPosition.X, h1.MarkerPosition.Y));
			// The scale's numbers and units take the scale's (the theme's) colour.
			QuareLix.WindowlessControls.VerticalScaleLabels scale = (QuareLix.WindowlessControls.VerticalScaleLabels)bll.GetType().GetField("mVScale", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bll);
			Assert.All(scale.ChildControls.Cast<QuareLix.WindowlessControls.WindowlessControl>(), l => Assert.Equal(ObroTo.RalroroColors.ScaleTextColor, l.ForeColor));

			MethodInfo mouse(string name) { return typeof(BaseControl).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic); }
			mouse("OnMouseDown").Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 30 + 143, 200, 0) });
			mouse("OnMouseMove").Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 30 + 253, 200, 0) });
			mouse("OnMouseUp").Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 30 + 253, 200, 0) });

			Assert.Equal(253 * 65f / 550, v1.MarkerUnitsPosition.X, 2);
			Assert.Equal(v1.MarkerUnitsPosition.X, (float)markers.GetType().GetProperty("V1Position").GetValue(markers, null), 2);
			// A position past the trace's time range (65 µs) is not taken.
			markers.GetType().GetProperty("V1Position").SetValue(markers, 100f, null);
			Assert.Equal(v1.MarkerUnitsPosition.X, (float)markers.GetType().GetProperty("V1Position").GetValue(markers, null), 2);
		}

		// Units to pixels and back: the top of the units box is the top of the display; an empty
		// display gives no position.
		[Fact]
		public void UnitsConvertToPixelsAndBack()
		{
			UnitsPixelConverter converter = new UnitsPixelConverter();
			converter.BoundsF = new ObroTo.AvRectangleF(0, 120, 65, -180);
			Rectangle display = new Rectangle(10, 20, 650, 180);

			Assert.Equal(140f, converter.FromXUnits(13f, display));
			Assert.Equal(new[] { 20f, 200f, 50f }, new[] { 120f, -60f, 90f }.Select(u => converter.FromYUnits(u, display)));
			Assert.Equal(90f, converter.ToYUnits(50f, display));
			Assert.True(float.IsNaN(converter.ToXUnits(0, Rectangle.Empty)));
		}

		// The vector scope: the I/Q points on the scope, the burst target, and the gain and
		// rotation of the settings panel turning the trace.
		[Fact]
		public void AVectorScopeResultShowsItsPointsTurnedByTheSettings()
		{
			ITraceDisplayBLL bll = WindowslessControlFactory.CreateBLL(new AT2000Trace(Write("c.VID.xml", 1, false)).settings, new Rectangle(0, 0, 600, 500));
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			QuareLix.PolarCoordinatesConverter converter = (QuareLix.PolarCoordinatesConverter)bll.GetType().GetField("mTraceConverter", flags).GetValue(bll);
			QuareLix.WindowlessControls.Trace.VideoVectorScopeTrace trace = (QuareLix.WindowlessControls.Trace.VideoVectorScopeTrace)bll.GetType().GetField("mTrace", flags).GetValue(bll);
			QuareLix.WindowlessControls.VectorScopeTarget target = (QuareLix.WindowlessControls.VectorScopeTarget)bll.GetType().GetField("mTarget", flags).GetValue(bll);

			Assert.Equal(new[] { 60f, 40f }, trace.Data.Select(p => p.Amplitude));
			Assert.Equal(180f, target.TargetCoordinates.Angle.Degrees);
			dynamic settings = bll.GetSettingsBLL();
			settings.Gain = 1.5;
			settings.Rotation = 45.0;
			Assert.Equal(new[] { 1.5f, 45f }, new[] { converter.Amplification, converter.RotationOffset.Degrees });
			Assert.Equal(60 * 1.5f * 200 / VIDVectorScopeBLL.FullAmplitude, converter.GetConvertedAmplitude(60, 200), 3);
			// The panel shows what the plot uses: the converter's limits.
			settings.Gain = 0.5;
			settings.Rotation = 270.0;
			Assert.Equal(new[] { 1.0, 180.0 }, new[] { (double)settings.Gain, (double)settings.Rotation });
			// A drag turns the plot through the converter: the panel follows.
			converter.RotationOffset = new ObroTo.Math.Angle(150);
			Assert.Equal(150.0, (double)settings.Rotation, 2);
		}

		// Options > Colors and Units store their choice in the application settings.
		[Fact]
		public void ColoursAndUnitsAreKeptInTheSettings()
		{
			string path = ObroTo.ApplicationSettings.GetTypeXmlNodeName(typeof(ObroTo.RalroroColors));
			try
			{
				ObroTo.RalroroColors.Theme = ObroTo.RalroroColors.WhiteOnBlackTheme;
				ObroTo.UnitsDisplayGlobalSettings.Instance.TemperatureUnits = ObroTo.Units.TemperatureUnits.Farenheits;

				ObroTo.RalroroColors.RalroroColorStorage stored = (ObroTo.RalroroColors.RalroroColorStorage)ObroTo.ApplicationSettings.GetObject(new ObroTo.RalroroColors.RalroroColorStorage(), path);
				Assert.Equal(ObroTo.RalroroColors.WhiteOnBlackTheme, stored.Theme);
				Assert.Equal("Farenheits", ObroTo.ApplicationSettings.GetPropertyString("TemperatureDisplayUnits", string.Empty));
				Assert.Equal(Color.White, ObroTo.RalroroColors.ToRalroroColor(ObroTo.RalroroColors.TraceColor));
			}
			finally
			{
				ObroTo.RalroroColors.Theme = ObroTo.RalroroColors.DefaultTheme;
				ObroTo.UnitsDisplayGlobalSettings.Instance.TemperatureUnits = ObroTo.Units.TemperatureUnits.Celsius;
			}
		}

		// What print, preview and copy render: the report's data set (the panels' values and the
		// graph), through the report file's title.
		[Fact]
		public void TheReportHoldsTheGraphAndThePanelsValues()
		{
			ModesBaseBLL bll = (ModesBaseBLL)WindowslessControlFactory.CreateBLL(new AT2000Trace(Write("run1.VID.xml", 0, false)).settings, new Rectangle(0, 0, 600, 500));
			System.Data.DataSet data = bll.GetReportDataset(true);
			Assert.Contains(data.Tables.Cast<System.Data.DataTable>(), t => t.TableName == "ModesBLL.Image" && ((byte[])t.Rows[0]["Image"]).Length > 0);

			string rpt = Path.Combine(folder, "VideoWaveform.rpt");
			File.WriteAllText(rpt, "Video Waveform\n");
			CrystalDecisions.CrystalReports.Engine.ReportDocument report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			report.Load(rpt);
			report.SetDataSource(data);
			report.Refresh();
			string rtf = new StreamReader(report.ExportToStream(CrystalDecisions.Shared.ExportFormatType.RichText)).ReadToEnd();
			Assert.StartsWith(@"{\rtf1", rtf);
			Assert.Contains("Video Waveform", rtf);
			Assert.Contains("H1 Level (IRE) : 90", rtf);
			// RTF carries the µ of the panels' units escaped.
			Assert.Contains(@"(\u181?s)", rtf);
		}
	}
}
