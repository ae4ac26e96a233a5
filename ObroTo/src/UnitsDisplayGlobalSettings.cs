/*
 * Exposes the user's amplitude and temperature display units, stored as strings in
 * ApplicationSettings, and keeps the global unit conversions registered in UnitsAttribute in step
 * with them. The object holds no state: Instance returns a new object each time, and each getter
 * re-reads the stored string. LoadUnitsDisplayPreferences registers the conversions that match the
 * stored choices. After that, each setter that changes a value stores it, adds or removes the
 * matching conversion and raises the static DisplayUnitsChanged event.
 */
using System;
using System.ComponentModel;

using ObroTo.Attributes;
using ObroTo.Units;

namespace ObroTo
{
	/// <summary>
	/// Summary description for UnitsDisplayGlobalSettings.
	/// </summary>
	public class UnitsDisplayGlobalSettings
	{
		private UnitsDisplayGlobalSettings()
		{
		}

		public static event EventHandler DisplayUnitsChanged;

		public static UnitsDisplayGlobalSettings Instance
		{
			get { return new UnitsDisplayGlobalSettings(); }
		}

		public static void LoadUnitsDisplayPreferences() 
		{
			UnitsDisplayGlobalSettings settings = new UnitsDisplayGlobalSettings();

			// This method only adds conversions; a stored dBmV or Celsius choice registers nothing
			// here.
			if (settings.TensionUnits == ObroTo.Units.TensionUnits.dBuV)
			{
				UnitsAttribute.AddGlobalUnitConversion(UnitDefinition.dBmV, UnitDefinition.dBuV,
					new TensionUnitConverter(DefaultUnits.dBmV, DefaultUnits.dBuV));
			}

			if (settings.TemperatureUnits == ObroTo.Units.TemperatureUnits.Farenheits)
			{
				UnitsAttribute.AddGlobalUnitConversion(UnitDefinition.Celsius, UnitDefinition.Farenheits,
					new TemperatureUnitConverter(DefaultUnits.Celsius,
					DefaultUnits.Farenheits));
			}
		}
	
		[ObroTo.Attributes.Caption("Amplitude units"), Category("Display units")]
		public TensionUnits TensionUnits
		{
			get
			{
				// dBmV is both the default passed in when no setting exists and the result kept
				// when parsing the stored string throws.
				TensionUnits unit = TensionUnits.dBmV;
				string strProp = ApplicationSettings.GetPropertyString("TensionDisplayUnits", unit.ToString());
				try
				{
					unit = (TensionUnits)
						EnumUtil.Parse(typeof(TensionUnits), strProp, true);
				} 
				catch(Exception)
				{
				}
				return unit;
			}
	
			set
			{
				// The comparison reads the stored value, so assigning the current value writes
				// nothing and raises no event. After SetPropertyString the getter returns the new
				// value, which picks the branch below.
				if (TensionUnits != value)
				{
					ApplicationSettings.SetPropertyString("TensionDisplayUnits", value.ToString());
					if (TensionUnits == TensionUnits.dBuV)
					{
						UnitsAttribute.AddGlobalUnitConversion(UnitDefinition.dBmV, UnitDefinition.dBuV,
							new TensionUnitConverter(DefaultUnits.dBmV, DefaultUnits.dBuV));
					}
					else
					{
						UnitsAttribute.RemoveGlobalUnitConversion(UnitDefinition.dBmV);
					}

					OnDisplayUnitsChanged(EventArgs.Empty);
				}
			}
		}
	
		[ObroTo.Attributes.Caption("Temperature units"), Category("Display units")]
		public TemperatureUnits TemperatureUnits
		{
			get
			{
				// Celsius plays the same role here as dBmV does for amplitude: it is the default
				// and the fallback after a failed parse.
				TemperatureUnits unit = TemperatureUnits.Celsius;
				string strProp = ApplicationSettings.GetPropertyString("TemperatureDisplayUnits", unit.ToString());
				try
				{
					unit = (TemperatureUnits)
						EnumUtil.Parse(typeof(TemperatureUnits), strProp, true);
				} 
				catch(Exception)
				{
				}
				return unit;
			}
	
			set
			{
				if (TemperatureUnits != value)
				{
					ApplicationSettings.SetPropertyString("TemperatureDisplayUnits", value.ToString());
					if (TemperatureUnits == TemperatureUnits.Farenheits)
					{
						UnitsAttribute.AddGlobalUnitConversion(UnitDefinition.Celsius, UnitDefinition.Farenheits,
							new TemperatureUnitConverter(DefaultUnits.Celsius, DefaultUnits.Farenheits));
					}
					else
					{
						UnitsAttribute.RemoveGlobalUnitConversion(UnitDefinition.Celsius);
					}

					OnDisplayUnitsChanged(EventArgs.Empty);
				}
			}
		}
		#region event handlers

		protected virtual void OnDisplayUnitsChanged(EventArgs e)
		{
			if (DisplayUnitsChanged != null)
			{
				// The sender is null because the event is static and no particular instance owns
				// the change.
				DisplayUnitsChanged(null, e);
			}
		}
		#endregion
	}
}
