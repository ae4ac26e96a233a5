/*
 * Keeps one process-wide set of 24 interface colors, each resolved through one of four themes:
 * Default and the two black-and-white themes use fixed palettes, while Custom reads slots in a
 * single static RalroroColorStorage. The static constructor makes placeholder colors named after
 * the enum members, seeds the storage with defaults and overlays what application settings hold.
 * Getters resolve through GetRalroroColor against the live theme; setters go through
 * SetRalroroColor, which stores the slot, raises RalroroSystemColorChanged and saves.
 * ToRalroroColor turns placeholders into real colors at call time. Clone, PresetThemeColors, Copy
 * and the XML methods move whole storages in and out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using ObroTo.Xml;

namespace ObroTo {
	/// <summary>
	/// RalroroColors provides a set of colors to use in description text box,graph, and draw a picture box.
	/// You can retrieve all those colors from XML file.
	/// The XML file has some themes,each theme has 24 color elements,You can use those color elements in user interface,also those color elements have different value in different theme.
	/// </summary>
	public sealed class RalroroColors {
		#region RalroroSystemColors
		/// <summary>
		/// Unknown is not a real slot. No storage field, default or theme case matches it, so every
		/// lookup of it yields Color.Empty and every write to it is dropped. Each of the other 24
		/// members has one RalroroColorStorage field, one GetDefaultColor case and one case per
		/// theme switch. A member added without those cases resolves to Color.Empty under that
		/// theme.
		/// </summary>
		public enum RalroroSystemColors {
			/// <summary>
			/// First member, so it is also the first value RestoreSystemDefaults visits when it
			/// walks the enum.
			/// </summary>
			Unknown, 
			HighlightedTrace,
			Trace,
			Background,
			GraphBackground, 
			GridLine, 
			ScaleText, 
			HighlightedMarker,
			Marker, 
			Border, 
			MarkerBackColor, 
			MarkerForeColor,
			HighlightedMarkerForeColor, 
			GridNormalTextForeColor,
			GridValueTextForeColor,
			Trace2,	
			Trace3,
			ModeBarBackground,
			ModeBarBorder,
			ParameterBarBackground,
			ParameterBarBorder,
			StatusBarBackground,
			StatusBarBorder,
			StatusBarCaption,
			StatusBarValue			  
		}
		#endregion

		#region Ralroro color names
		/// <summary>
		/// These fields are placeholders, not real colors. Each is a named color such as
		/// "RalroroSystemColors.Trace" with no ARGB value of its own. IsRalroroColor detects them
		/// by that name, and ToRalroroColor swaps them for the color of the current theme.
		/// </summary>
		public static readonly System.Drawing.Color UnknownColor;
		public static readonly System.Drawing.Color HighlightedTraceColor;
		public static readonly System.Drawing.Color TraceColor;
		public static readonly System.Drawing.Color BackgroundColor;
		public static readonly System.Drawing.Color GraphBackgroundColor;
		public static readonly System.Drawing.Color GridLineColor;
		public static readonly System.Drawing.Color ScaleTextColor;
		public static readonly System.Drawing.Color HighlightedMarkerColor;
		public static readonly System.Drawing.Color MarkerColor;
		public static readonly System.Drawing.Color BorderColor;
		/// <summary>
		/// The field name and the enum member differ here. This placeholder carries the name
		/// "RalroroSystemColors.MarkerBackColor", and that member name is what ToRalroroColor
		/// parses back.
		/// </summary>
		public static readonly System.Drawing.Color MarkerBackgroundColor;
		public static readonly System.Drawing.Color MarkerForegroundColor;
		public static readonly System.Drawing.Color HighlightedMarkerForegroundColor;
		public static readonly System.Drawing.Color GridNormalTextForegroundColor;
		public static readonly System.Drawing.Color GridValueTextForegroundColor;
		public static readonly System.Drawing.Color Trace2Color;
		public static readonly System.Drawing.Color Trace3Color;
		public static readonly System.Drawing.Color ModeBarBackgroundColor;
		public static readonly System.Drawing.Color ModeBarBorderColor;
		public static readonly System.Drawing.Color ParameterBarBackgroundColor;
		public static readonly System.Drawing.Color ParameterBarBorderColor;
		public static readonly System.Drawing.Color StatusBarBackgroundColor;
		public static readonly System.Drawing.Color StatusBarBorderColor;
		/// <summary>
		/// Same mismatch as MarkerBackgroundColor: the name stored in this placeholder ends in
		/// "StatusBarCaption", not in the field's own name.
		/// </summary>
		public static readonly System.Drawing.Color StatusBarCaptionForegroundColor;
		public static readonly System.Drawing.Color StatusBarValueForegroundColor;
		#endregion

		#region constuctor and Static constructor
		/// <summary>
		/// Private, so objects come only from Instance. All state is static, so an instance carries
		/// nothing of its own.
		/// </summary>
		private RalroroColors() {}

		/// <summary>
		/// The placeholder names must keep the form "&lt;enum type name&gt;.&lt;member name&gt;".
		/// ExtractRalroroColorName splits on the dot and parses the second part back into the enum.
		/// </summary>
		static RalroroColors() {
			// Concatenating the enum value calls its ToString, so the name becomes
			// "RalroroSystemColors.Unknown". GetRalroroColor has no case for Unknown in any theme,
			// so this placeholder resolves to Color.Empty.
			UnknownColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Unknown);

			HighlightedTraceColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.HighlightedTrace);
			TraceColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Trace);
			BackgroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Background);
			GraphBackgroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.GraphBackground);
			GridLineColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.GridLine);
			ScaleTextColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.ScaleText);
			HighlightedMarkerColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.HighlightedMarker);
			MarkerColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Marker);
			BorderColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Border);
			MarkerBackgroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.MarkerBackColor);
			MarkerForegroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.MarkerForeColor);
			HighlightedMarkerForegroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor);
			GridNormalTextForegroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.GridNormalTextForeColor);
			GridValueTextForegroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.GridValueTextForeColor);
			Trace2Color= System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Trace2);
			Trace3Color= System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.Trace3);
    
            // These eight placeholders are built the same way as the ones above; each needs a
            // matching enum member, or ToRalroroColor cannot map its name back.
            ModeBarBackgroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.ModeBarBackground);
            ModeBarBorderColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.ModeBarBorder);
            ParameterBarBackgroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.ParameterBarBackground);
            ParameterBarBorderColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.ParameterBarBorder);
            StatusBarBackgroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.StatusBarBackground);
            StatusBarBorderColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.StatusBarBorder);
            StatusBarCaptionForegroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.StatusBarCaption);
            StatusBarValueForegroundColor = System.Drawing.Color.FromName(typeof(RalroroColors.RalroroSystemColors).Name + "." + RalroroColors.RalroroSystemColors.StatusBarValue);

			// mValues must exist before LoadSavedColors runs, because that method passes it to
			// ApplicationSettings.GetObject and then reads its Theme. The defaults written below
			// are what remains when no saved storage is found.
			RalroroColors.mValues = new RalroroColorStorage();
			RalroroColors.XMLFilename = string.Empty;
			// Starts on Default. Under Default the stored slots are never consulted, but they
			// become visible once the theme is switched to Custom.
			RalroroColors.mValues.Theme =  RalroroColors.DefaultTheme;
			// Each slot gets the value GetDefaultColor returns. If nothing is loaded, switching
			// from Default to Custom therefore changes nothing on screen.
			RalroroColors.mValues.HighlightedTrace = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.HighlightedTrace);
			RalroroColors.mValues.Trace = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.Trace);
			RalroroColors.mValues.Background = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.Background);
			RalroroColors.mValues.GraphBackground = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.GraphBackground);
			RalroroColors.mValues.GridLine = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.GridLine);
			RalroroColors.mValues.ScaleText = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.ScaleText);
			RalroroColors.mValues.HighlightedMarker = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.HighlightedMarker);
			RalroroColors.mValues.Marker = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.Marker);
			RalroroColors.mValues.Border = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.Border);
			RalroroColors.mValues.MarkerBackColor = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.MarkerBackColor);
			RalroroColors.mValues.MarkerForeColor = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.MarkerForeColor);
			RalroroColors.mValues.HighlightedMarkerForeColor = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor);
			RalroroColors.mValues.GridNormalTextForeColor = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.GridNormalTextForeColor);
			RalroroColors.mValues.GridValueTextForeColor = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.GridValueTextForeColor);
			RalroroColors.mValues.Trace2 = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.Trace2);
			RalroroColors.mValues.Trace3 = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.Trace3);
			RalroroColors.mValues.ModeBarBackground = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.ModeBarBackground);
			RalroroColors.mValues.ModeBarBorder = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.ModeBarBorder);
			RalroroColors.mValues.ParameterBarBackground = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.ParameterBarBackground);
			RalroroColors.mValues.ParameterBarBorder = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.ParameterBarBorder);
			RalroroColors.mValues.StatusBarBackground = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.StatusBarBackground);
			RalroroColors.mValues.StatusBarBorder = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.StatusBarBorder);
			RalroroColors.mValues.StatusBarCaption = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.StatusBarCaption);
			RalroroColors.mValues.StatusBarValue = RalroroColors.GetDefaultColor(RalroroColors.RalroroSystemColors.StatusBarValue);
			// Runs last so saved values override the defaults above. It raises no
			// RalroroSystemColorChanged event, and its bool result is ignored, so a missing
			// settings entry leaves the defaults in place.
			RalroroColors.LoadSavedColors();
		}

		#endregion

		#region theme definition
		/// <summary>
		/// IsValidTheme accepts exactly these four strings, compared case-sensitively by its
		/// switch. Any other string is ignored by the Theme setter and reset to DefaultTheme by
		/// both loaders.
		/// </summary>
		public const string DefaultTheme = "Default";
		public const string BlackOnWhiteTheme = "BlackOnWhite";
		public const string WhiteOnBlackTheme = "WhiteOnBlack";
        /// <summary>
        /// Custom is the only theme whose colors come from the stored slots. Every other theme
        /// resolves to fixed values.
        /// </summary>
        public const string CustomTheme = "Custom";

		/// <summary>
		/// Raised with a null sender and EventArgs.Empty by the Theme setter and by SetRalroroColor
		/// when a slot changes. The two loaders and SetRalroroColorNoEvents do not raise it.
		/// Because it is static, each handler stays referenced until it is removed.
		/// </summary>
		public static  event EventHandler RalroroSystemColorChanged;
		#endregion

		#region Public Properties
		/// <summary>
		/// The single shared store for the theme name and the 24 Custom slots. LoadSavedColors and
		/// LoadSavedColorsFromXML replace it as a whole rather than editing it.
		/// </summary>
		private static RalroroColorStorage mValues;
		/// <summary>
		/// Set to an empty string by the static constructor. SaveColorToXML and
		/// LoadSavedColorsFromXML take their file name as a parameter instead.
		/// </summary>
		public static string XMLFilename;

		public static string Theme {
			get {
				// Already normalised by the loaders, so the getter returns one of the four theme
				// names.
				return mValues.Theme;
			}
			set {
				// Invalid names and the current name are ignored silently. Setting "Custom" twice
				// therefore saves once and raises one event. Here the settings are written before
				// subscribers are told, which is the reverse of the order in SetRalroroColor.
				if((IsValidTheme(value)) && (value != mValues.Theme)) {
					mValues.Theme = value;
					// Saves the whole storage under the node name derived from this type. Only the
					// theme changed, but all 24 slots are written with it.
					ApplicationSettings.SetObject(ApplicationSettings.GetTypeXmlNodeName(typeof(RalroroColors)), mValues);
					RalroroColors.OnRalroroSystemColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// A null name reaches no case and returns false, and so does any spelling not listed, such
		/// as "BlackWhite".
		/// </summary>
		private static bool IsValidTheme(string themeName) {
			bool isTheme = false;

			switch(themeName) {
				case DefaultTheme :
				case CustomTheme :
				case BlackOnWhiteTheme :
				case WhiteOnBlackTheme :
					isTheme = true;
					break;
			}
			return isTheme;
		}
		#endregion

		/// <summary>
		/// Every read builds a new object. The class has no instance fields and every color member
		/// is static, so two instances differ only by reference.
		/// </summary>
		public static RalroroColors Instance {
			get {
				return new RalroroColors();
			}
		}

		#region Public Instance Land
		/// <summary>
		/// Every property below reads through the current theme and writes into the Custom slot.
		/// Under a preset theme, a write changes the stored slot, but the getter keeps returning
		/// the preset color until Theme becomes Custom.
		/// </summary>
		[Description("Trace color when the trace has the focus."), 
		Category("Colors")]
		public static  System.Drawing.Color HighlightedTrace {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.HighlightedTrace);
			}
			set {
				// With Theme = BlackOnWhite, assigning Color.Red here stores Red in mValues,
				// raises the event and saves, yet the getter still returns Color.Black.
				SetRalroroColor(RalroroColors.RalroroSystemColors.HighlightedTrace, value);
			}
		}

		[Description("Trace color."), 
		Category("Colors")]
		public static  System.Drawing.Color Trace {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.Trace);
			}
			set {
				// Under BlackOnWhite, assigning Color.Black does nothing at all. SetRalroroColor
				// compares against the resolved Black, finds no change, and the stored Custom slot
				// keeps its old value.
				SetRalroroColor(RalroroColors.RalroroSystemColors.Trace, value);
			}
		}

		[Category("Colors"),
		Description("Color of the display background.")]
		public static  System.Drawing.Color Background {
			// Under Default this reads DarkBlue from GetDefaultColor. Under WhiteOnBlack it reads
			// Black, whatever mValues.Background holds.
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.Background);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.Background, value);
			}
		}

		[Description("Color of the chart background."), 
		Category("Colors")]
		public static  System.Drawing.Color GraphBackground {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.GraphBackground);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.GraphBackground, value);
			}
		}

		[Description("Color of the grid lines."), 
		Category("Colors")]
		public static  System.Drawing.Color GridLine {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.GridLine);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.GridLine,value);
			}
		}

		[Description("Color of the chart text."), 
		Category("Colors")]
		public static  System.Drawing.Color ScaleText {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.ScaleText);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.ScaleText, value);
			}
		}

		[Category("Colors"),
		Description("Marker color when the marker has the focus.")]
		public static  System.Drawing.Color HighlightedMarker {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.HighlightedMarker);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.HighlightedMarker, value);
			}
		}

		[Category("Colors"),
		Description("Marker color.")]
		public static  System.Drawing.Color Marker {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.Marker);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.Marker, value);
			}
		}

		[Description("Chart border color."), 
		Category("Colors")]
		public static  System.Drawing.Color Border {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.Border);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.Border,value);
			}
		}

		[Category("Colors"),
		Description("Marker background color.")]
		public static  System.Drawing.Color MarkerBackColor {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.MarkerBackColor);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.MarkerBackColor,value);
			}
		}

		[Category("Colors"),
		Description("Marker foreground color.")]
		public static  System.Drawing.Color MarkerForeColor {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.MarkerForeColor);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.MarkerForeColor,value);
			}
		}

		[Category("Colors"),
		Description("Marker Forecolor when the marker has the focus.")]
		public static  System.Drawing.Color HighlightedMarkerForeColor {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor,value);
			}
		}

		[Description("Forecolor for normal text(not a value text) used on grid."), 
		Category("Colors")]
		public static  System.Drawing.Color GridValueTextForeColor {
			// Resolves the GridValueTextForeColor member. The two grid text properties use
			// separate enum members and storage fields, so setting one never touches the other.
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.GridValueTextForeColor);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.GridValueTextForeColor,value);
			}
		}

		[Description("Forecolor for value text used on grid."), 
		Category("Colors")]
		public static  System.Drawing.Color GridNormalTextForeColor {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.GridNormalTextForeColor);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.GridNormalTextForeColor,value);
			}
		}

		[Category("Colors"),
		Description("Trace 2 color.")]
		public static  System.Drawing.Color Trace2 {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.Trace2);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.Trace2,value);
			}
		}

		[Category("Colors"),
		Description("Trace 3 color.")]
		public static  System.Drawing.Color Trace3 {
			get {
				return GetRalroroColor(RalroroColors.RalroroSystemColors.Trace3);
			}
			set {
				SetRalroroColor(RalroroColors.RalroroSystemColors.Trace3, value);
			}
		}

        /// <summary>
        /// Color of the mode bar background
        /// </summary>
        [Category("Colors"),
        Description("Color of the mode bar background.")]
        public static System.Drawing.Color ModeBarBackground
        {
            get
            {
                // Under Default this returns SystemColors.Control. That is a system color whose
                // value follows the desktop color settings, not a fixed ARGB.
                return GetRalroroColor(RalroroColors.RalroroSystemColors.ModeBarBackground);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.ModeBarBackground, value);
            }
        }

        /// <summary>
        /// Border color of the mode bar
        /// </summary>
        [Description("Border color of the mode bar"),
        Category("Colors")]
        public static System.Drawing.Color ModeBarBorder
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.ModeBarBorder);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.ModeBarBorder, value);
            }
        }

        /// <summary>
        /// Color of the parameter bar background
        /// </summary>
        [Category("Colors"),
        Description("Color of the parameter bar background.")]
        public static System.Drawing.Color ParameterBarBackground
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.ParameterBarBackground);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.ParameterBarBackground, value);
            }
        }

        /// <summary>
        /// Border color of the parameter bar
        /// </summary>
        [Description("Border color of the parameter bar."),
        Category("Colors")]
        public static System.Drawing.Color ParameterBarBorder
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.ParameterBarBorder);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.ParameterBarBorder, value);
            }
        }

        /// <summary>
        /// Color of the status bar background
        /// </summary>
        [Category("Colors"),
        Description("Color of the status bar background.")]
        public static System.Drawing.Color StatusBarBackground
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarBackground);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarBackground, value);
            }
        }

        /// <summary>
        /// Border color of the status bar
        /// </summary>
        [Description("Border color of the status bar."),
        Category("Colors")]
        public static System.Drawing.Color StatusBarBorder
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarBorder);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarBorder, value);
            }
        }

        /// <summary>
        /// Foreground color of status bar captions
        /// </summary>
        [Description("Foreground color of caption text in the status bar."),
        Category("Colors")]
        public static System.Drawing.Color StatusBarCaption
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarCaption);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarCaption, value);
            }
        }

        /// <summary>
        /// Foreground color of status bar values
        /// </summary>
        [Description("Foreground color of value text in the status bar."),
        Category("Colors")]
        public static System.Drawing.Color StatusBarValue
        {
            get
            {
                return GetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarValue);
            }
            set
            {
                SetRalroroColor(RalroroColors.RalroroSystemColors.StatusBarValue, value);
            }
        }

        #endregion

		#region Public Static Land
		/// <summary>
		/// Resolves one slot for any theme without touching shared state, so a caller can look up a
		/// theme or a candidate storage before applying it. Default and the two presets ignore
		/// customTheme, so null is accepted for them. Under Custom, null throws
		/// NullReferenceException for any real slot. An unrecognised theme string, or the Unknown
		/// slot, gives Color.Empty.
		/// </summary>
		public static System.Drawing.Color GetRalroroColor(string theme, RalroroColorStorage customTheme, RalroroColors.RalroroSystemColors colId) {
			// Color.Empty is the result on every path that matches no case: an unknown theme, the
			// Unknown slot, or an enum value outside the declared members.
			System.Drawing.Color rValue = System.Drawing.Color.Empty;

			switch (theme) {
				case DefaultTheme :
					// Default never reads customTheme, so stored slots cannot change what Default
					// shows.
					rValue =  GetDefaultColor(colId);
					break;

				case CustomTheme :
					// Returns the stored field as it is. A storage whose field was never set
					// yields Color.Empty.
					switch(colId) {
						case RalroroColors.RalroroSystemColors.HighlightedTrace :
							rValue = customTheme.HighlightedTrace;
							break;
					
						case RalroroColors.RalroroSystemColors.Trace :
							rValue = customTheme.Trace;
							break;

						case RalroroColors.RalroroSystemColors.Background :
							rValue = customTheme.Background;
							break;

						case RalroroColors.RalroroSystemColors.GraphBackground :
							rValue = customTheme.GraphBackground;
							break;

						case RalroroColors.RalroroSystemColors.GridLine :
							rValue = customTheme.GridLine;
							break;

						case RalroroColors.RalroroSystemColors.ScaleText :
							rValue = customTheme.ScaleText;
							break;

						case RalroroColors.RalroroSystemColors.HighlightedMarker :
							rValue = customTheme.HighlightedMarker;
							break;

						case RalroroColors.RalroroSystemColors.Marker :
							rValue = customTheme.Marker;
							break;

						case RalroroColors.RalroroSystemColors.Border :
							rValue = customTheme.Border;
							break;

						case RalroroColors.RalroroSystemColors.MarkerBackColor :
							rValue = customTheme.MarkerBackColor;
							break;

						case RalroroColors.RalroroSystemColors.MarkerForeColor :
							rValue = customTheme.MarkerForeColor;
							break;

						case RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor :
							rValue = customTheme.HighlightedMarkerForeColor;
							break;

						case RalroroColors.RalroroSystemColors.GridNormalTextForeColor :
							rValue = customTheme.GridNormalTextForeColor;
							break;

						case RalroroColors.RalroroSystemColors.GridValueTextForeColor:
							rValue = customTheme.GridValueTextForeColor;
							break;

						case RalroroColors.RalroroSystemColors.Trace2 :
							rValue = customTheme.Trace2;
							break;

						case RalroroColors.RalroroSystemColors.Trace3 :
							rValue = customTheme.Trace3;
							break;
                        case RalroroColors.RalroroSystemColors.ModeBarBackground:
                            rValue = customTheme.ModeBarBackground;
                            break;
                        case RalroroColors.RalroroSystemColors.ModeBarBorder:
                            rValue = customTheme.ModeBarBorder;
                            break;
                        case RalroroColors.RalroroSystemColors.ParameterBarBackground:
                            rValue = customTheme.ParameterBarBackground;
                            break;
                        case RalroroColors.RalroroSystemColors.ParameterBarBorder:
                            rValue = customTheme.ParameterBarBorder;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarBackground:
                            rValue = customTheme.StatusBarBackground;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarBorder:
                            rValue = customTheme.StatusBarBorder;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarCaption:
                            rValue = customTheme.StatusBarCaption;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarValue:
                            rValue = customTheme.StatusBarValue;
                            break;
					}
					break;

				// A fixed two-color palette. Traces, markers, grid lines, border and all text
				// slots are black, except HighlightedMarkerForeColor. Backgrounds, bar
				// backgrounds, MarkerBackColor and HighlightedMarkerForeColor are white.
				case BlackOnWhiteTheme :
					switch(colId) {
						case RalroroColors.RalroroSystemColors.HighlightedTrace :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.Trace :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.Background :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.GraphBackground :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.GridLine :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.ScaleText :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.HighlightedMarker :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.Marker :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.Border :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.MarkerBackColor :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.MarkerForeColor :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.GridNormalTextForeColor :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.GridValueTextForeColor:
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.Trace2 :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.Trace3 :
							rValue = Color.Black;
							break;
                        case RalroroColors.RalroroSystemColors.ModeBarBackground:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.ModeBarBorder:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.ParameterBarBackground:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.ParameterBarBorder:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarBackground:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarBorder:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarCaption:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarValue:
                            rValue = Color.Black;
                            break;
					}
					break;

				// The mirror of BlackOnWhite. Every slot takes the opposite of its BlackOnWhite
				// value; for example, MarkerBackColor is Black here and White there.
				case WhiteOnBlackTheme :
					switch(colId) {
						case RalroroColors.RalroroSystemColors.HighlightedTrace :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.Trace :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.Background :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.GraphBackground :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.GridLine :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.ScaleText :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.HighlightedMarker :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.Marker :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.Border :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.MarkerBackColor :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.MarkerForeColor :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor :
							rValue = Color.Black;
							break;

						case RalroroColors.RalroroSystemColors.GridNormalTextForeColor :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.GridValueTextForeColor:
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.Trace2 :
							rValue = Color.White;
							break;

						case RalroroColors.RalroroSystemColors.Trace3 :
							rValue = Color.White;
							break;
                        case RalroroColors.RalroroSystemColors.ModeBarBackground:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.ModeBarBorder:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.ParameterBarBackground:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.ParameterBarBorder:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarBackground:
                            rValue = Color.Black;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarBorder:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarCaption:
                            rValue = Color.White;
                            break;
                        case RalroroColors.RalroroSystemColors.StatusBarValue:
                            rValue = Color.White;
                            break;
					}
					break;
			}
			return rValue;
		}

		/// <summary>
		/// Binds the public resolver to the live Theme and mValues. Every property getter and the
		/// change test in SetRalroroColor go through here.
		/// </summary>
		private static System.Drawing.Color GetRalroroColor(RalroroColors.RalroroSystemColors colId) {
			return GetRalroroColor(Theme, mValues, colId);
		}

		/// <summary>
		/// A write happens only when the new color differs from the currently resolved one, not
		/// from the stored slot. Color equality compares the name and known-color state as well as
		/// ARGB, so Color.Red and Color.FromArgb(255, 0, 0) count as different and trigger a store,
		/// an event and a save.
		/// </summary>
		private static void SetRalroroColor(RalroroColors.RalroroSystemColors colId, System.Drawing.Color color) {
			if(GetRalroroColor(colId) != color) {
				SetRalroroColorNoEvents(colId, color);
				// The event fires before the settings write. A handler that reads the properties
				// sees the new value while the persisted copy is still the old one, and a handler
				// that throws prevents the save.
				RalroroColors.OnRalroroSystemColorChanged(EventArgs.Empty);

				// Persists the full storage on each change. A batch such as Copy or
				// RestoreSystemDefaults therefore writes the settings once per changed slot.
				ApplicationSettings.SetObject(ApplicationSettings.GetTypeXmlNodeName(typeof(RalroroColors)), mValues);
			}
		}

		/// <summary>
		/// Writes the raw slot only, with no event and no save. Unknown, or any value outside the
		/// enum, matches no case and is dropped.
		/// </summary>
		private static void SetRalroroColorNoEvents(RalroroColors.RalroroSystemColors colId, System.Drawing.Color color) {
            switch (colId)
            {
                case RalroroColors.RalroroSystemColors.HighlightedTrace:
                    mValues.HighlightedTrace = color;
                    break;

                case RalroroColors.RalroroSystemColors.Trace:
                    mValues.Trace = color;
                    break;

                case RalroroColors.RalroroSystemColors.Background:
                    mValues.Background = color;
                    break;

                case RalroroColors.RalroroSystemColors.GraphBackground:
                    mValues.GraphBackground = color;
                    break;

                case RalroroColors.RalroroSystemColors.GridLine:
                    mValues.GridLine = color;
                    break;

                case RalroroColors.RalroroSystemColors.ScaleText:
                    mValues.ScaleText = color;
                    break;

                case RalroroColors.RalroroSystemColors.HighlightedMarker:
                    mValues.HighlightedMarker = color;
                    break;

                case RalroroColors.RalroroSystemColors.Marker:
                    mValues.Marker = color;
                    break;

                case RalroroColors.RalroroSystemColors.Border:
                    mValues.Border = color;
                    break;

                case RalroroColors.RalroroSystemColors.MarkerBackColor:
                    mValues.MarkerBackColor = color;
                    break;

                case RalroroColors.RalroroSystemColors.MarkerForeColor:
                    mValues.MarkerForeColor = color;
                    break;

                case RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor:
                    mValues.HighlightedMarkerForeColor = color;
                    break;

                case RalroroColors.RalroroSystemColors.GridNormalTextForeColor:
                    mValues.GridNormalTextForeColor = color;
                    break;

                case RalroroColors.RalroroSystemColors.GridValueTextForeColor:
                    mValues.GridValueTextForeColor = color;
                    break;

                case RalroroColors.RalroroSystemColors.Trace2:
                    mValues.Trace2 = color;
                    break;

                case RalroroColors.RalroroSystemColors.Trace3:
                    mValues.Trace3 = color;
                    break;
                case RalroroColors.RalroroSystemColors.ModeBarBackground:
                    mValues.ModeBarBackground = color;
                    break;
                case RalroroColors.RalroroSystemColors.ModeBarBorder:
                    mValues.ModeBarBorder = color;
                    break;
                case RalroroColors.RalroroSystemColors.ParameterBarBackground:
                    mValues.ParameterBarBackground = color;
                    break;
                case RalroroColors.RalroroSystemColors.ParameterBarBorder:
                    mValues.ParameterBarBorder = color;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarBackground:
                    mValues.StatusBarBackground = color;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarBorder:
                    mValues.StatusBarBorder = color;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarCaption:
                    mValues.StatusBarCaption = color;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarValue:
                    mValues.StatusBarValue = color;
                    break;
			}
		}

		/// <summary>
		/// A color made by FromArgb has a hexadecimal name and a known color has its own name, so
		/// in practice only the placeholders built in the static constructor pass this test.
		/// </summary>
		public static bool IsRalroroColor(System.Drawing.Color color) {
			bool rValue = false;

			// This is a prefix test on the type name alone. A name like "RalroroSystemColorsX"
			// would also pass, and ExtractRalroroColorName then falls back to Unknown when there
			// is no single dot.
			rValue = color.Name.StartsWith(typeof(RalroroSystemColors).Name);
	
			return rValue;
		}

		/// <summary>
		/// Any other color is returned unchanged. Example: TraceColor, named
		/// "RalroroSystemColors.Trace", yields "Trace", maps to the Trace member and becomes Yellow
		/// under Default or Black under BlackOnWhite. Because the theme is read at call time, a
		/// result kept after a theme or color change no longer matches.
		/// </summary>
		public static System.Drawing.Color ToRalroroColor(System.Drawing.Color color) {
			System.Drawing.Color rValue = color;

			if(IsRalroroColor(color)) {
				string colName = ExtractRalroroColorName(color);
				// The extracted member name is mapped back to the enum, then resolved through the
				// live theme and mValues.
				rValue = GetRalroroColor((RalroroSystemColors) EnumUtil.Parse(typeof(RalroroSystemColors), colName));
			}
			return rValue;
		}

		/// <summary>
		/// Gives the member part of a placeholder name. For "RalroroSystemColors.Trace2" it returns
		/// "Trace2". Zero dots or more than one dot give "Unknown".
		/// </summary>
		private static string ExtractRalroroColorName(System.Drawing.Color color) {
			string rValue = RalroroColors.RalroroSystemColors.Unknown.ToString();

			if(IsRalroroColor(color)) {
				string[] tmp = color.Name.Split(new char[] {'.'});

				if(tmp.Length == 2) {
					rValue = tmp[1];
				}
			}

			return rValue;
		}
		#endregion

		#region Private Static Land
		/// <summary>
		/// The default palette. The Default theme returns these colors directly, the static
		/// constructor seeds the Custom slots with them, LoadSavedColorsFromXML passes their ARGB
		/// values to its node reader, and RestoreSystemDefaults writes them back. Unknown gives
		/// Color.Empty.
		/// </summary>
		private static System.Drawing.Color GetDefaultColor(RalroroColors.RalroroSystemColors colId) {
			System.Drawing.Color rValue = System.Drawing.Color.Empty;

			switch (colId) {
				case RalroroColors.RalroroSystemColors.HighlightedTrace :
					rValue = System.Drawing.Color.Orange;
					break;

				case RalroroColors.RalroroSystemColors.Trace :
					rValue = System.Drawing.Color.Yellow;
					break;

				case RalroroColors.RalroroSystemColors.Background :
					rValue = System.Drawing.Color.DarkBlue;
					break;

				case RalroroColors.RalroroSystemColors.GraphBackground :
					rValue = System.Drawing.Color.Black;
					break;

				case RalroroColors.RalroroSystemColors.GridLine :
					rValue = System.Drawing.Color.Green;
					break;

				case RalroroColors.RalroroSystemColors.ScaleText :
					rValue = System.Drawing.Color.Cyan;
					break;

				case RalroroColors.RalroroSystemColors.HighlightedMarker :
					rValue = System.Drawing.Color.DarkGoldenrod;
					break;

				case RalroroColors.RalroroSystemColors.Marker :
					rValue = System.Drawing.Color.Red;
					break;

				case RalroroColors.RalroroSystemColors.Border :
					rValue = System.Drawing.Color.Green;
					break;

				case RalroroColors.RalroroSystemColors.MarkerBackColor :
					rValue = System.Drawing.Color.Black;
					break;

				case RalroroColors.RalroroSystemColors.MarkerForeColor :
					rValue = System.Drawing.Color.White;
					break;

				case RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor :
					rValue = System.Drawing.Color.White;
					break;

				case RalroroColors.RalroroSystemColors.GridNormalTextForeColor :
					rValue = System.Drawing.Color.Orange;
					break;

				case RalroroColors.RalroroSystemColors.GridValueTextForeColor:
					rValue = System.Drawing.Color.White;
					break;

				case RalroroColors.RalroroSystemColors.Trace2 :
					rValue = System.Drawing.Color.Cyan;
					break;

				case RalroroColors.RalroroSystemColors.Trace3 :
					rValue = System.Drawing.Color.Orange;
					break;
                case RalroroColors.RalroroSystemColors.ModeBarBackground:
                    // Unlike the fixed colors, this system color's ARGB follows the desktop
                    // settings. It can differ between machines, and SaveColorToXML keeps whatever
                    // ARGB it had when the file was saved.
                    rValue = System.Drawing.SystemColors.Control;
                    break;
                case RalroroColors.RalroroSystemColors.ModeBarBorder:
                    rValue = System.Drawing.SystemColors.ControlDarkDark;
                    break;
                case RalroroColors.RalroroSystemColors.ParameterBarBackground:
                    rValue = System.Drawing.SystemColors.Control;
                    break;
                case RalroroColors.RalroroSystemColors.ParameterBarBorder:
                    rValue = System.Drawing.SystemColors.ControlDarkDark;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarBackground:
                    rValue = System.Drawing.Color.Black;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarBorder:
                    rValue = System.Drawing.Color.White;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarCaption:
                    rValue = System.Drawing.Color.Red;
                    break;
                case RalroroColors.RalroroSystemColors.StatusBarValue:
                    rValue = System.Drawing.Color.White;
                    break;
			}
			
			return rValue;
		}

		/// <summary>
		/// Returns true only when the settings held a RalroroColorStorage. The theme checks below
		/// run in either case, so mValues always ends with a valid theme name.
		/// </summary>
		public static bool LoadSavedColors() {
			bool rValue = false;

			// GetObject receives the current storage and the same node name the setters save
			// under, so loading and saving use one key.
			object data = ApplicationSettings.GetObject(RalroroColors.mValues, ApplicationSettings.GetTypeXmlNodeName(typeof(RalroroColors)));

			// The type test also rejects null. If the stored object is of another type, mValues
			// stays as it was.
			if((data != null) && (data is RalroroColorStorage)) {
				RalroroColors.mValues = (RalroroColorStorage)data;
				rValue = true;
			}

			// "BlackWhite" is not one of the four accepted names. Without this mapping, the next
			// check would turn it into Default instead of BlackOnWhite.
			if(RalroroColors.mValues.Theme == "BlackWhite") {
				RalroroColors.mValues.Theme = RalroroColors.BlackOnWhiteTheme;
			}

			// Catches null and any unknown name. Without it, the getters would run with a theme
			// that resolves every slot to Color.Empty.
			if(!RalroroColors.IsValidTheme(RalroroColors.mValues.Theme)) {
				RalroroColors.mValues.Theme = RalroroColors.DefaultTheme;
			}

			return rValue;
		}

		/// <summary>
		/// Each slot goes through SetRalroroColor. Under a preset theme, slots whose default equals
		/// the preset color are skipped. Every slot that changes raises its own event and saves.
		/// Unknown is included in the loop, but it has no slot and its Empty default matches, so it
		/// is skipped.
		/// </summary>
		public static void RestoreSystemDefaults() {
			Array arr = EnumUtil.GetValues(typeof(RalroroColors.RalroroSystemColors));
			foreach (RalroroColors.RalroroSystemColors colId in arr) {
				// Under Default every slot already resolves to its default, so nothing is written
				// and the Custom slots keep their values. Under BlackOnWhite, the default Yellow
				// for Trace differs from the resolved Black: mValues.Trace becomes Yellow with an
				// event and a save, while Trace still reads Black.
				SetRalroroColor(colId, GetDefaultColor(colId));
			}
		}

		/// <summary>
		/// The sender is null because the event is static. The null test skips the call when no
		/// handler is attached, since invoking a null delegate would throw.
		/// </summary>
		private static void OnRalroroSystemColorChanged(EventArgs e) {
			if (RalroroColors.RalroroSystemColorChanged != null) {
				RalroroColors.RalroroSystemColorChanged(null, e);
			}
		}

        /// <summary>
        /// Takes a snapshot through the public properties, so each slot holds the color resolved
        /// under the current theme, not the raw stored slot. Under BlackOnWhite the result has
        /// Theme "BlackOnWhite" and only black and white colors, whatever the Custom slots hold.
        /// The result is a new object, and later changes to either side do not reach the other.
        /// </summary>
        public static RalroroColorStorage Clone()
        {
            RalroroColorStorage result = new RalroroColorStorage();
            // The Theme getter returns a normalised name, so the snapshot's theme is one of the
            // four constants.
            result.Theme = RalroroColors.Theme;
            result.HighlightedTrace = RalroroColors.HighlightedTrace;
            result.Trace = RalroroColors.Trace;
            result.Background = RalroroColors.Background;
            result.GraphBackground = RalroroColors.GraphBackground;
            result.GridLine = RalroroColors.GridLine;
            result.ScaleText = RalroroColors.ScaleText;
            result.HighlightedMarker = RalroroColors.HighlightedMarker;
            result.Marker = RalroroColors.Marker;
            result.Border = RalroroColors.Border;
            result.MarkerBackColor = RalroroColors.MarkerBackColor;
            result.MarkerForeColor = RalroroColors.MarkerForeColor;
            result.HighlightedMarkerForeColor = RalroroColors.HighlightedMarkerForeColor;
            result.GridNormalTextForeColor = RalroroColors.GridNormalTextForeColor;
            result.GridValueTextForeColor = RalroroColors.GridValueTextForeColor;
            result.Trace2 = RalroroColors.Trace2;
            result.Trace3 = RalroroColors.Trace3;
            result.ModeBarBackground = RalroroColors.ModeBarBackground;
            result.ModeBarBorder = RalroroColors.ModeBarBorder;
            result.ParameterBarBackground = RalroroColors.ParameterBarBackground;
            result.ParameterBarBorder = RalroroColors.ParameterBarBorder;
            result.StatusBarBackground = RalroroColors.StatusBarBackground;
            result.StatusBarBorder = RalroroColors.StatusBarBorder;
            result.StatusBarCaption = RalroroColors.StatusBarCaption;
            result.StatusBarValue = RalroroColors.StatusBarValue;
            return result;
        }

        /// <summary>
        /// For any theme other than Custom, overwrites Theme and all 24 slots of the given storage
        /// with that theme's resolved colors. It passes null as the custom storage because those
        /// themes never read it. Custom leaves the storage untouched. A name outside the four
        /// themes is still written to Theme, and every slot becomes Color.Empty. A null storage
        /// throws NullReferenceException unless the theme is Custom.
        /// </summary>
        public static void PresetThemeColors(ref RalroroColorStorage sCSReset, string theme)
        {
            if (theme != RalroroColors.CustomTheme)
            {
                sCSReset.Theme = theme;
                sCSReset.HighlightedTrace = RalroroColors.GetRalroroColor(theme,null,RalroroColors.RalroroSystemColors.HighlightedTrace);
                sCSReset.Trace = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.Trace);
                sCSReset.Background = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.Background);
                sCSReset.GraphBackground = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.GraphBackground);
                sCSReset.GridLine = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.GridLine);
                sCSReset.ScaleText = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.ScaleText);
                sCSReset.HighlightedMarker = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.HighlightedMarker);
                sCSReset.Marker = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.Marker);
                sCSReset.Border = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.Border);
                sCSReset.MarkerBackColor = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.MarkerBackColor);
                sCSReset.MarkerForeColor = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.MarkerForeColor);
                sCSReset.HighlightedMarkerForeColor = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.HighlightedMarkerForeColor);
                sCSReset.GridNormalTextForeColor = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.GridNormalTextForeColor);
                sCSReset.GridValueTextForeColor = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.GridValueTextForeColor);
                sCSReset.Trace2 = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.Trace2);
                sCSReset.Trace3 = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.Trace3);

                // The bar slots follow the same path. Under Default, ModeBarBackground and
                // ParameterBarBackground therefore receive the current SystemColors.Control value.
                sCSReset.ModeBarBackground = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.ModeBarBackground);
                sCSReset.ModeBarBorder = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.ModeBarBorder);
                sCSReset.ParameterBarBackground = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.ParameterBarBackground);
                sCSReset.ParameterBarBorder = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.ParameterBarBorder);
                sCSReset.StatusBarBackground = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.StatusBarBackground);
                sCSReset.StatusBarBorder = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.StatusBarBorder);
                sCSReset.StatusBarCaption = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.StatusBarCaption);
                sCSReset.StatusBarValue = RalroroColors.GetRalroroColor(theme, null, RalroroColors.RalroroSystemColors.StatusBarValue);
            }
        }

		/// <summary>
		/// Applies a storage to the live state. Theme is set first, then each slot through its
		/// property setter, so every slot is compared against the theme already switched to. Each
		/// slot that changes raises its own event and saves.
		/// </summary>
		public static bool Copy(RalroroColorStorage sCSSource)
		{
			bool rValue = true;

			// This line is outside any try, so a null source throws here. An invalid theme name is
			// ignored by the setter without making the result false.
			RalroroColors.Theme = sCSSource.Theme;
			
			
			// Each assignment has its own try, so one failing setter does not stop the rest. The
			// result is false if any of them threw, and slots already applied stay applied.
			// Example: a source with Theme BlackOnWhite and Trace Black leaves mValues.Trace
			// unchanged, because Trace already resolves to Black.
			try
			{
				RalroroColors.HighlightedTrace = sCSSource.HighlightedTrace;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.Trace = sCSSource.Trace;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.Background = sCSSource.Background;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.GraphBackground = sCSSource.GraphBackground;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.GridLine = sCSSource.GridLine;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.ScaleText = sCSSource.ScaleText;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.HighlightedMarker = sCSSource.HighlightedMarker;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.Marker = sCSSource.Marker;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.Border = sCSSource.Border;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.MarkerBackColor = sCSSource.MarkerBackColor;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.MarkerForeColor = sCSSource.MarkerForeColor;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.HighlightedMarkerForeColor = sCSSource.HighlightedMarkerForeColor;
			}
			catch
			{
				rValue = false;
			}

			try
			{
				RalroroColors.GridNormalTextForeColor = sCSSource.GridNormalTextForeColor;
			}
			catch
			{
				rValue = false;
			}			
			
			try
			{
				RalroroColors.GridValueTextForeColor = sCSSource.GridValueTextForeColor;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.Trace2 = sCSSource.Trace2;
			}
			catch
			{
				rValue = false;
			}
			
			try
			{
				RalroroColors.Trace3 = sCSSource.Trace3;
			}
			catch
			{
				rValue = false;
			}

            try
            {
                RalroroColors.ModeBarBackground = sCSSource.ModeBarBackground;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.ModeBarBorder = sCSSource.ModeBarBorder;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.ParameterBarBackground = sCSSource.ParameterBarBackground;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.ParameterBarBorder = sCSSource.ParameterBarBorder;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.StatusBarBackground = sCSSource.StatusBarBackground;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.StatusBarBorder = sCSSource.StatusBarBorder;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.StatusBarCaption = sCSSource.StatusBarCaption;
            }
            catch
            {
                rValue = false;
            }

            try
            {
                RalroroColors.StatusBarValue = sCSSource.StatusBarValue;
            }
            catch
            {
                rValue = false;
            }

			// True means no setter threw. It does not mean every slot was stored, because slots
			// equal to the resolved color are skipped.
			return rValue;
		}

        /// <summary>
        /// Writes a storage, not the live state, so saving the current colors needs a storage such
        /// as one from Clone. Each color is written as its 32-bit ARGB integer, which drops the
        /// color's name. The element names match those LoadSavedColorsFromXML reads. Any exception,
        /// from opening the file to closing the root tag, becomes false.
        /// </summary>
        public static bool SaveColorToXML(string filename, RalroroColorStorage scs)
        {
            bool rValue = false;

            try
            {
                // The using block disposes the writer even when a write throws, and that happens
                // before the catch below sets false.
                using (DalraNixWriter xw = new DalraNixWriter(filename))
                {
                    // The root carries DocType and DocVersion attributes. LoadSavedColorsFromXML
                    // does not read either of them.
                    xw.OpenTag("RalroroDocument",true,
                        new DalraNixAttribute("DocType", "AT1800Colors"),
                        new DalraNixAttribute("DocVersion", "1"));

                    // Theme is written as text without validation. The loader normalises it on the
                    // way back in.
                    xw.WriteNode("Theme", scs.Theme);
                    // ToArgb of an opaque color is negative because the alpha byte fills the top
                    // bits; Color.White, for example, is written as -1.
                    xw.WriteNode("HighlightedTrace",scs.HighlightedTrace.ToArgb());
                    xw.WriteNode("Trace",scs.Trace.ToArgb());
                    xw.WriteNode("Background", scs.Background.ToArgb());
                    xw.WriteNode("GraphBackground", scs.GraphBackground.ToArgb());
                    xw.WriteNode("GridLine",scs.GridLine.ToArgb());
                    xw.WriteNode("ScaleText", scs.ScaleText.ToArgb());
                    xw.WriteNode("HighlightedMarker", scs.HighlightedMarker.ToArgb());
                    xw.WriteNode("Marker", scs.Marker.ToArgb());
                    xw.WriteNode("Border",scs.Border.ToArgb());
                    xw.WriteNode("MarkerBackColor", scs.MarkerBackColor.ToArgb());
                    xw.WriteNode("MarkerForeColor", scs.MarkerForeColor.ToArgb());
                    xw.WriteNode("HighlightedMarkerForeColor", scs.HighlightedMarkerForeColor.ToArgb());
                    xw.WriteNode("GridNormalTextForeColor", scs.GridNormalTextForeColor.ToArgb());
                    xw.WriteNode("GridValueTextForeColor",scs.GridValueTextForeColor.ToArgb());
                    xw.WriteNode("Trace2", scs.Trace2.ToArgb());
                    xw.WriteNode("Trace3", scs.Trace3.ToArgb());
                    xw.WriteNode("ModeBarBackground", scs.ModeBarBackground.ToArgb());
                    xw.WriteNode("ModeBarBorder", scs.ModeBarBorder.ToArgb());
                    xw.WriteNode("ParameterBarBackground", scs.ParameterBarBackground.ToArgb());
                    xw.WriteNode("ParameterBarBorder", scs.ParameterBarBorder.ToArgb());
                    xw.WriteNode("StatusBarBackground", scs.StatusBarBackground.ToArgb());
                    xw.WriteNode("StatusBarBorder", scs.StatusBarBorder.ToArgb());
                    xw.WriteNode("StatusBarCaption", scs.StatusBarCaption.ToArgb());
                    xw.WriteNode("StatusBarValue", scs.StatusBarValue.ToArgb());
                   
                    xw.CloseTag();
                }
                // Reached only after the writer has been disposed without an exception.
                rValue = true;
            }
            catch
            {
                rValue = false;
            }
            return rValue;
        }
        /// <summary>
        /// Replaces the live state with the file's contents. The storage is built completely before
        /// it is assigned, so an exception while loading or reading leaves mValues as it was and
        /// returns false.
        /// </summary>
        public static bool LoadSavedColorsFromXML(string filename)
        {
            RalroroColorStorage xml;
            bool rValue = false;
            try
            {
                xml = new RalroroColorStorage();
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops XmlDocument from fetching external DTDs or entities
                // that the file refers to.
                doc.XmlResolver = null;
                doc.Load(filename);
                // Every value is looked up relative to the root element, whatever that element's
                // name or attributes.
                XmlNode rootNode = doc.DocumentElement;

                // DefaultTheme is passed as the third argument. Whatever string comes back is
                // checked only after the assignment to mValues.
                xml.Theme = ElneZo.GetNodePropertyString(rootNode, "Theme", RalroroColors.DefaultTheme);
                // FromArgb yields an unnamed color even when the value equals a default, so a
                // loaded Yellow is not == Color.Yellow. A later Copy or setter comparison treats
                // the two as different.
                xml.HighlightedTrace = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "HighlightedTrace", RalroroColors.GetDefaultColor(RalroroSystemColors.HighlightedTrace).ToArgb()));
                xml.Trace = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "Trace", RalroroColors.GetDefaultColor(RalroroSystemColors.Trace).ToArgb()));
                xml.Background = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "Background", RalroroColors.GetDefaultColor(RalroroSystemColors.Background).ToArgb()));
                xml.GraphBackground = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "GraphBackground", RalroroColors.GetDefaultColor(RalroroSystemColors.GraphBackground).ToArgb()));
                xml.GridLine = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "GridLine", RalroroColors.GetDefaultColor(RalroroSystemColors.GridLine).ToArgb()));
                xml.ScaleText = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "ScaleText", RalroroColors.GetDefaultColor(RalroroSystemColors.ScaleText).ToArgb()));
                xml.HighlightedMarker = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "HighlightedMarker", RalroroColors.GetDefaultColor(RalroroSystemColors.HighlightedMarker).ToArgb()));
                xml.Marker = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "Marker", RalroroColors.GetDefaultColor(RalroroSystemColors.Marker).ToArgb()));
                xml.Border = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "Border", RalroroColors.GetDefaultColor(RalroroSystemColors.Border).ToArgb()));
                xml.MarkerBackColor = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "MarkerBackColor", RalroroColors.GetDefaultColor(RalroroSystemColors.MarkerBackColor).ToArgb()));
                xml.MarkerForeColor = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "MarkerForeColor", RalroroColors.GetDefaultColor(RalroroSystemColors.MarkerForeColor).ToArgb()));
                xml.HighlightedMarkerForeColor = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "HighlightedMarkerForeColor", RalroroColors.GetDefaultColor(RalroroSystemColors.HighlightedMarkerForeColor).ToArgb()));
                xml.GridNormalTextForeColor = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "GridNormalTextForeColor", RalroroColors.GetDefaultColor(RalroroSystemColors.GridNormalTextForeColor).ToArgb()));
                xml.GridValueTextForeColor = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "GridValueTextForeColor", RalroroColors.GetDefaultColor(RalroroSystemColors.GridValueTextForeColor).ToArgb()));
                xml.Trace2 = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "Trace2", RalroroColors.GetDefaultColor(RalroroSystemColors.Trace2).ToArgb()));
                xml.Trace3 = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "Trace3", RalroroColors.GetDefaultColor(RalroroSystemColors.Trace3).ToArgb()));
                // The bar defaults passed here are the SystemColors values current at load time,
                // converted to ARGB.
                xml.ModeBarBackground = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "ModeBarBackground", RalroroColors.GetDefaultColor(RalroroSystemColors.ModeBarBackground).ToArgb()));
                xml.ModeBarBorder = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "ModeBarBorder", RalroroColors.GetDefaultColor(RalroroSystemColors.ModeBarBorder).ToArgb()));
                xml.ParameterBarBackground = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "ParameterBarBackground", RalroroColors.GetDefaultColor(RalroroSystemColors.ParameterBarBackground).ToArgb()));
                xml.ParameterBarBorder = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "ParameterBarBorder", RalroroColors.GetDefaultColor(RalroroSystemColors.ParameterBarBorder).ToArgb()));
                xml.StatusBarBackground = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "StatusBarBackground", RalroroColors.GetDefaultColor(RalroroSystemColors.StatusBarBackground).ToArgb()));
                xml.StatusBarBorder = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "StatusBarBorder", RalroroColors.GetDefaultColor(RalroroSystemColors.StatusBarBorder).ToArgb()));
                xml.StatusBarCaption = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "StatusBarCaption", RalroroColors.GetDefaultColor(RalroroSystemColors.StatusBarCaption).ToArgb()));
                xml.StatusBarValue = System.Drawing.Color.FromArgb(ElneZo.GetNodePropertyInt(rootNode, "StatusBarValue", RalroroColors.GetDefaultColor(RalroroSystemColors.StatusBarValue).ToArgb()));
                // This replaces the live state without raising RalroroSystemColorChanged or saving
                // to application settings.
                mValues = xml;

                // The same theme normalisation as LoadSavedColors, applied to the newly assigned
                // storage.
                if(RalroroColors.mValues.Theme == "BlackWhite") {
                    RalroroColors.mValues.Theme = RalroroColors.BlackOnWhiteTheme;
                }

                if(!RalroroColors.IsValidTheme(RalroroColors.mValues.Theme)) {
                    RalroroColors.mValues.Theme = RalroroColors.DefaultTheme;
                }

                // Nothing here writes to application settings. The loaded storage is persisted
                // only when a later Theme or color change saves mValues.
                rValue = true;
            }
            catch
            {
                rValue = false;
            }

            return rValue;
        }

        /// <summary>
        /// A plain data holder used for the live state, for snapshots and for XML files. Its fields
        /// are public and unvalidated. A new instance has Theme null and every color Color.Empty
        /// until it is filled.
        /// </summary>
        [Serializable]
        [CompactXmlElement("RalroroColors")]
        public class RalroroColorStorage
        {
            /// <summary>
            /// Theme may hold any string here. The loaders normalise it, but an object passed to
            /// Copy or to the public GetRalroroColor is used as given.
            /// </summary>
            public string Theme;
            /// <summary>
            /// Each field is matched by name in every switch and in both XML methods. Renaming one
            /// means changing all of those places together.
            /// </summary>
            public System.Drawing.Color HighlightedTrace;
            public System.Drawing.Color Trace;
            public System.Drawing.Color Background;
            public System.Drawing.Color GraphBackground;
            public System.Drawing.Color GridLine;
            public System.Drawing.Color ScaleText;
            public System.Drawing.Color HighlightedMarker;
            public System.Drawing.Color Marker;
            public System.Drawing.Color Border;
            public System.Drawing.Color MarkerBackColor;
            public System.Drawing.Color MarkerForeColor;
            public System.Drawing.Color HighlightedMarkerForeColor;
            public System.Drawing.Color GridNormalTextForeColor;
            public System.Drawing.Color GridValueTextForeColor;
            public System.Drawing.Color Trace2;
            public System.Drawing.Color Trace3;
            public System.Drawing.Color ModeBarBackground;
            public System.Drawing.Color ModeBarBorder;
            public System.Drawing.Color ParameterBarBackground;
            public System.Drawing.Color ParameterBarBorder;
            public System.Drawing.Color StatusBarBackground;
            public System.Drawing.Color StatusBarBorder;
            public System.Drawing.Color StatusBarCaption;
            public System.Drawing.Color StatusBarValue;
        }
		#endregion
	}
}
