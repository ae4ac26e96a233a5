/*
 * Describes a unit of measure by full name, abbreviation, kind of quantity and an optional
 * built-in identifier, and offers a fixed set of predefined units as static fields. The name-based
 * constructors build ad-hoc units whose identifier is None. The DefaultUnits constructor returns a
 * copy of the matching predefined field. Equality compares only name, abbreviation and kind, so an
 * ad-hoc unit built with the same three values as a predefined one equals it even though its
 * identifier differs.
 */
using System;

namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for Unit.
	/// </summary>
	public struct UnitDefinition
	{
		#region Public fields

		/// <summary>
		/// Each predefined unit passes its own DefaultUnits value, so IsDefaultUnit is true for all
		/// of them except None. The DefaultUnits constructor maps back onto these fields, so a unit
		/// added here also needs a case there.
		/// </summary>
		public static readonly UnitDefinition None    = new UnitDefinition("", "", UnitsTypes.Unknown, DefaultUnits.None     );
		public static readonly UnitDefinition dB      = new UnitDefinition("decibels"    , "dB"  , UnitsTypes.Ratio      , DefaultUnits.dB     );
		public static readonly UnitDefinition dBm     = new UnitDefinition("dBm"         , "dBm" , UnitsTypes.Tension    , DefaultUnits.dBm    );
		public static readonly UnitDefinition dBmV    = new UnitDefinition("dBmV"        , "dBmV", UnitsTypes.Tension    , DefaultUnits.dBmV   );
		public static readonly UnitDefinition dBuV    = new UnitDefinition("dBµV"        , "dBµV", UnitsTypes.Tension    , DefaultUnits.dBuV   );
		public static readonly UnitDefinition mV      = new UnitDefinition("milliVolts"  , "mV"  , UnitsTypes.Tension    , DefaultUnits.mV     );
		public static readonly UnitDefinition mW      = new UnitDefinition("mWatts"       , "mW"  , UnitsTypes.Tension    , DefaultUnits.mW      );
		public static readonly UnitDefinition GHz     = new UnitDefinition("gigahertz"   , "GHz" , UnitsTypes.Frequency  , DefaultUnits.GHz    );
		public static readonly UnitDefinition MHz     = new UnitDefinition("megahertz"   , "MHz" , UnitsTypes.Frequency  , DefaultUnits.MHz    );
		public static readonly UnitDefinition KHz     = new UnitDefinition("kilohertz"   , "KHz" , UnitsTypes.Frequency  , DefaultUnits.KHz    );
		public static readonly UnitDefinition Hz      = new UnitDefinition("hertz"       , "Hz"  , UnitsTypes.Frequency  , DefaultUnits.Hz     );
		public static readonly UnitDefinition Amperes = new UnitDefinition("amperes"     , "amp" , UnitsTypes.Current    , DefaultUnits.Amperes);
		public static readonly UnitDefinition Days    = new UnitDefinition("days"        , "d"   , UnitsTypes.Time       , DefaultUnits.Days   );
		public static readonly UnitDefinition Hours   = new UnitDefinition("hours"       , "h"   , UnitsTypes.Time       , DefaultUnits.Hours  );
		public static readonly UnitDefinition Minutes = new UnitDefinition("minutes"     , "min" , UnitsTypes.Time       , DefaultUnits.Minutes);
		public static readonly UnitDefinition Seconds = new UnitDefinition("seconds"     , "Sec" , UnitsTypes.Time       , DefaultUnits.Seconds);
		public static readonly UnitDefinition MilliSeconds = new UnitDefinition("milliseconds", "ms", UnitsTypes.Time   , DefaultUnits.MilliSeconds);
		public static readonly UnitDefinition MicroSeconds = new UnitDefinition("microseconds", "µs", UnitsTypes.Time   , DefaultUnits.MicroSeconds);
		public static readonly UnitDefinition Watts   = new UnitDefinition("watts"       , "W"   , UnitsTypes.Power      , DefaultUnits.Watts  );
		public static readonly UnitDefinition Percents= new UnitDefinition("percents"    , "%"   , UnitsTypes.Percentage , DefaultUnits.Percents);
		public static readonly UnitDefinition Degrees = new UnitDefinition("degrees"     , "°"   , UnitsTypes.Angle      , DefaultUnits.Degrees);
		public static readonly UnitDefinition Radians = new UnitDefinition("radians"     , "rad" , UnitsTypes.Angle      , DefaultUnits.Radians);
		public static readonly UnitDefinition Celsius = new UnitDefinition("Celsius"     , "°C"  , UnitsTypes.Temperature, DefaultUnits.Celsius);
		public static readonly UnitDefinition Farenheits= new UnitDefinition("Farenheits", "°F"  , UnitsTypes.Temperature, DefaultUnits.Farenheits);
		public static readonly UnitDefinition Unknown = new UnitDefinition("unknwon"     , "?"   , UnitsTypes.Unknown    , DefaultUnits.Unknown);
		#endregion

		#region Member variables
		/// <summary>
		/// These are set only in the constructors and are exposed through read-only properties, so
		/// no member changes them after construction.
		/// </summary>
		private UnitsTypes mType;
		private string mFullName;
		private string mAbbreviation;
		private DefaultUnits mDefaultIdentifier;
		#endregion

		#region Construction

		/// <summary>
		/// Builds an ad-hoc unit: the name doubles as the abbreviation, the kind is Unknown and the
		/// identifier is None, so IsDefaultUnit is false. The other name-based constructors chain
		/// here first and then overwrite the fields they take.
		/// </summary>
		public UnitDefinition(string unitsName)
		{
			mType = UnitsTypes.Unknown;
			mFullName  = unitsName;
			mAbbreviation = unitsName;
			mDefaultIdentifier = DefaultUnits.None;
		}
		public UnitDefinition(string unitsName, string unitsAbbreviation)
			: this(unitsName) 
		{
			mAbbreviation = unitsAbbreviation;
		}
		/// <summary>
		/// The abbreviation stays equal to the name, e.g. new UnitDefinition("volts",
		/// UnitsTypes.Tension) has Name and Abbreviation both "volts".
		/// </summary>
		public UnitDefinition(string unitsName, UnitsTypes type)
			: this(unitsName) 
		{
			mType = type;
		}

		/// <summary>
		/// Chains through the two-string constructor, so the abbreviation is set before the kind
		/// and identifier; every predefined field is built with this overload.
		/// </summary>
		public UnitDefinition(string unitsName, string unitsAbbreviation, UnitsTypes type, DefaultUnits defId)
			: this(unitsName, unitsAbbreviation) 
		{
			mType = type;
			mDefaultIdentifier = defId;
		}

		/// <summary>
		/// Assigning to this copies the whole predefined struct, so the result matches the field in
		/// every member, including the identifier. Values without a case, such as
		/// DefaultUnits.Unknown, fall to the default branch and yield Unknown.
		/// </summary>
		public UnitDefinition(DefaultUnits def)
		{
			switch(def)
			{
				case DefaultUnits.None:			this = None; break;
				case DefaultUnits.dB:			this = dB; break;
				case DefaultUnits.dBm:			this = dBm; break;
				case DefaultUnits.dBmV:		this = dBmV; break;
				case DefaultUnits.dBuV:		this = dBuV; break;
				case DefaultUnits.mV:			this = mV; break;
				case DefaultUnits.mW:			this = mW; break;
				case DefaultUnits.GHz:			this = GHz; break;
				case DefaultUnits.MHz:			this = MHz; break;
				case DefaultUnits.KHz:			this = KHz; break;
				case DefaultUnits.Hz:			this = Hz; break;
				case DefaultUnits.Amperes:		this = Amperes; break;
				case DefaultUnits.Days:			this = Days; break;
				case DefaultUnits.Hours:		this = Hours; break;
				case DefaultUnits.Minutes:		this = Minutes; break;
				case DefaultUnits.Seconds:		this = Seconds; break;
				case DefaultUnits.MilliSeconds:	this = MilliSeconds; break;
				case DefaultUnits.MicroSeconds:	this = MicroSeconds; break;
				case DefaultUnits.Watts:		this = Watts; break;
				case DefaultUnits.Percents:		this = Percents; break;
				case DefaultUnits.Degrees:		this = Degrees; break;
				case DefaultUnits.Radians:		this = Radians; break;
				case DefaultUnits.Celsius:		this = Celsius; break;
				case DefaultUnits.Farenheits:	this = Farenheits; break;
				default:						this = Unknown; break;
			}
		}
		#endregion

		#region Properties

		public string Name			{ get { return mFullName;					} }
		public string Abbreviation	{ get { return mAbbreviation;				} }
		public UnitsTypes Type		{ get { return mType;						} }

		/// <summary>
		/// False for None and for every unit built from names, which keeps DefaultUnits.None.
		/// </summary>
		public bool IsDefaultUnit {get { return (mDefaultIdentifier != DefaultUnits.None); } }
		public DefaultUnits DefaultIdentifier { get { return mDefaultIdentifier;} }
		#endregion

		#region operator == implementation

		/// <summary>
		/// Compares abbreviation, name and kind with ordinal string equality and ignores the
		/// identifier, e.g. new UnitDefinition("hertz", "Hz", UnitsTypes.Frequency,
		/// DefaultUnits.None) == UnitDefinition.Hz is true.
		/// </summary>
		public static bool operator ==(UnitDefinition first, UnitDefinition second)
		{
			return first.Abbreviation == second.Abbreviation && first.Name == second.Name && first.Type == second.Type;
		}

		public static bool operator !=(UnitDefinition first, UnitDefinition second)
		{
			return !(first == second);
		}

		/// <summary>
		/// Rebuilds the unit field by field through the four-argument constructor, so the copy also
		/// equals the source under ==.
		/// </summary>
		public static UnitDefinition CopyOf(UnitDefinition source) 
		{
			return new UnitDefinition(source.Name, source.Abbreviation, source.Type, source.DefaultIdentifier);
		}
		/// <summary>
		/// Delegates to == after a type check, so a boxed UnitDefinition with the same name,
		/// abbreviation and kind is equal; null or any other type gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool bEquals = false;
			if (obj != null && obj is UnitDefinition)
			{
				bEquals = (UnitDefinition)obj == this;
			}

			return bEquals;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
