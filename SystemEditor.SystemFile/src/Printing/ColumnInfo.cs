/*
 * Defines the columns that can appear in the printed channel table. Each ColumnInfo pairs a
 * property id, looked up on every channel, with a header text, a width and an optional Formatter
 * that turns the stored string into display text. ChannelPlanColumns builds two fixed catalogues
 * from the "DFCH" section of a SystemConfiguration when it is constructed: a default set and an
 * extra set. Most columns get their formatter from FormatterFactory, using the section's field of
 * the same id. Frequency-like values and Modulation get formatters built directly. FindColumn lets
 * a caller turn a stored id back into one of these catalogued instances.
 */
using System;
using System.Collections.Generic;

namespace SystemEditor.SystemFile.Printing
{
	public class ColumnInfo
	{
		public string PropId = String.Empty;
		public string Text = String.Empty;
		public float Width = 10;
		public bool Default;
		/// <summary>
		/// Left null, Format hands back the raw value unchanged.
		/// </summary>
		public Formatter Formatter;

		public ColumnInfo(string id, string text, float width)
		{
			this.PropId = id;
			this.Text = text;
			this.Width = width;
		}

		/// <summary>
		/// With a formatter set, the formatter decides the text. For example, a FloatFormatter with
		/// rate "1000000" and precision "0.0001" turns "55250000" into "55.2500".
		/// </summary>
		public string Format(string value)
		{
			if (this.Formatter == null)
				return value;

			return this.Formatter.Format(value);
		}

		/// <summary>
		/// Returning the header text means any list or combo box holding ColumnInfo objects shows
		/// the column by its header.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}
	}

	public class ColumnCollection : List<ColumnInfo>
	{
		/// <summary>
		/// Adds a lookup by PropId next to the inherited Contains(ColumnInfo). It uses exact,
		/// case-sensitive string equality and returns false on an empty collection.
		/// </summary>
		public bool Contains(string id)
		{
			foreach (ColumnInfo c in this)
			{
				if (c.PropId == id)
					return true;
			}

			return false;
		}

		/// <summary>
		/// The copy is shallow: the new list holds the same ColumnInfo objects. Adding or removing
		/// columns is independent, but changing a column's Width or Formatter through the copy also
		/// changes it in the original.
		/// </summary>
		public ColumnCollection Clone()
		{
			ColumnCollection result = new ColumnCollection();
			foreach (ColumnInfo c in this)
				result.Add(c);
			return result;
		}
	}

	public class ChannelPlanColumns
	{
		public ColumnCollection ExtraColumns;
		public ColumnCollection DefaultColumns;
		public SystemConfiguration Configration;

		/// <summary>
		/// Configration must be assigned before the two Init calls, because both read the "DFCH"
		/// section from it.
		/// </summary>
		public ChannelPlanColumns(SystemConfiguration config)
		{
			this.Configration = config;
			InitDefaultColumns();
			InitExtraColumns();
		}

		/// <summary>
		/// Searches the default set before the extra set, so an id present in both resolves to the
		/// default column. Returns null when no column has the id.
		/// </summary>
		public ColumnInfo FindColumn(string id)
		{
			foreach (ColumnInfo c in DefaultColumns)
			{
				if (c.PropId == id)
					return c;
			}

			foreach (ColumnInfo c in ExtraColumns)
			{
				if (c.PropId == id)
					return c;
			}

			return null;
		}

		/// <summary>
		/// Each call replaces DefaultColumns with a new collection, so columns taken from an
		/// earlier call are no longer members of it.
		/// </summary>
		public void InitDefaultColumns()
		{
			DefaultColumns = new ColumnCollection();

			ColumnInfo info = null;
			// Every FindField call below reads this section. The section's field with the same id
			// as the column decides how FormatterFactory formats it.
			Section section = Configration.GetSection("DFCH");
			//ColNum -- Channel
			info = new ColumnInfo("CH01", "Channel", 55);
			info.Formatter = FormatterFactory.Create(section.FindField("CH01"));
			DefaultColumns.Add(info);

			//ColNum -- Name
			info = new ColumnInfo("CH02", "Name", 55);
			info.Formatter = FormatterFactory.Create(section.FindField("CH02"));
			DefaultColumns.Add(info);
			//ColNum -- Active
			info = new ColumnInfo("CH07", "Active", 55);
			info.Formatter = FormatterFactory.Create(section.FindField("CH07"));
			DefaultColumns.Add(info);
			//frequency
			info = new ColumnInfo("Frequency", "Frequency", 70);
			// Frequency is not taken from a section field, so its scaling is fixed here. The value
			// is divided by 1000000 and shown with four decimals, because PrecisionNumber counts
			// four multiplications by ten to raise 0.0001 to 1.
			info.Formatter = new FloatFormatter("1000000", "0.0001");
			DefaultColumns.Add(info);
			//ColNum -- FullScan
			info = new ColumnInfo("CH05", "FullScan", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("CH05"));
			DefaultColumns.Add(info);
			//ColNum -- MiniScan
			info = new ColumnInfo("CH06", "MiniScan", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("CH06"));
			DefaultColumns.Add(info);

			// When the section has no "Modulations" property, modulation stays null. EnumFormatter
			// then holds an empty list, and every Modulation cell prints its EmptyValue, an empty
			// string.
			List<EnumItem> modulation = null;
			if (section.Properties.ContainsKey("Modulations"))
				modulation = section.Properties["Modulations"].Values.ToEnumItem2();
			//ColNum -- Modulation
			info = new ColumnInfo("Modulation", "Modulation", 75);
			info.Formatter = new EnumFormatter(modulation);
			DefaultColumns.Add(info);
			//ColNum -- SymbolRate
			info = new ColumnInfo("SymbolRate", "SymbolRate", 75);
			// SymbolRate uses the same fixed division by 1000000 with four decimals as Frequency.
			info.Formatter = new FloatFormatter("1000000", "0.0001");
			DefaultColumns.Add(info);
			//ColNum -- Bandwidth
			info = new ColumnInfo("Bandwidth", "Bandwidth", 70);
			// Bandwidth is scaled the same way as Frequency.
			info.Formatter = new FloatFormatter("1000000", "0.0001");
			DefaultColumns.Add(info);

			//ColNum -- VA1
			info = new ColumnInfo("VA1", "VA1", 60);
			// VA1 is scaled the same way as Frequency.
			info.Formatter = new FloatFormatter("1000000", "0.0001");
			DefaultColumns.Add(info);

			//ColNum -- VA2
			info = new ColumnInfo("VA2", "VA2", 60);
			// VA2 is scaled the same way as Frequency.
			info.Formatter = new FloatFormatter("1000000", "0.0001");
			DefaultColumns.Add(info);
            
		}

		/// <summary>
		/// Every extra column takes its formatter from the "DFCH" field with the same id. This
		/// method also replaces ExtraColumns with a new collection on each call.
		/// </summary>
		public void InitExtraColumns()
		{
			ExtraColumns = new ColumnCollection();

			ColumnInfo info = null;
			Section section = Configration.GetSection("DFCH");

			//ColNum -- Direction
			info = new ColumnInfo("CH04", "Direction", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("CH04"));
			ExtraColumns.Add(info);
			//ColNum -- Channel Type
			info = new ColumnInfo("CH03", "Channel Type", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("CH03"));
			ExtraColumns.Add(info);
			//------------------------

			//ColNum -- Audio 1 Dwell Time
			info = new ColumnInfo("AC05", "Audio1 Dwell Time", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC05"));
			ExtraColumns.Add(info);
			//ColNum -- Audio 2 Dwell Time
			info = new ColumnInfo("AC07", "Audio2 Dwell Time", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC07"));
			ExtraColumns.Add(info);
			//------------------------

			//ColNum -- CCN Gated Line
			info = new ColumnInfo("AC23", "CCN Gated Line", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC23"));
			ExtraColumns.Add(info);

			//ColNum -- CCN Gated Field
			info = new ColumnInfo("AC24", "CCN Gated Field", 65);
			info.Formatter = FormatterFactory.Create(section.FindField("AC24"));
			ExtraColumns.Add(info);

            //ColNum -- CCN Freq Offset Lower
			info = new ColumnInfo("AC25", "CCN Freq Offset Lower", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC25"));
			ExtraColumns.Add(info);

            //ColNum -- CCN Freq Offset Upper
			info = new ColumnInfo("AC26", "CCN Freq Offset Upper", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC26"));
			ExtraColumns.Add(info);
			//--------------------------
            
			//ColNum -- CSO Gated Line
			info = new ColumnInfo("AC09", "CSO Gated Line", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC09"));
			ExtraColumns.Add(info);

			//ColNum -- CSO Gated Field
			info = new ColumnInfo("AC10", "CSO Gated Field", 65);
			info.Formatter = FormatterFactory.Create(section.FindField("AC10"));
			ExtraColumns.Add(info);
            
            //ColNum -- CSO Freq Offset Lower1
			info = new ColumnInfo("AC13", "CSO Freq Offset Lower1", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC13"));
			ExtraColumns.Add(info);

            //ColNum -- CSO Freq Offset Lower2
			info = new ColumnInfo("AC15", "CSO Freq Offset Lower2", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC15"));
			ExtraColumns.Add(info);
            
            //ColNum -- CSO Freq Offset Upper1
			info = new ColumnInfo("AC17", "CSOFreq Offset Upper1", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC17"));
			ExtraColumns.Add(info);
            
            //ColNum -- CSO Freq Offset Upper2
			info = new ColumnInfo("AC19", "CSOFreq Offset Upper2", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC19"));
			ExtraColumns.Add(info);
			//-------------------------

			//ColNum -- CTB Gated Line
			info = new ColumnInfo("AC20", "CTB Gated Line", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC20"));
			ExtraColumns.Add(info);

			//ColNum -- CTB Gated Field
			info = new ColumnInfo("AC21", "CTB Gated Field", 65);
			info.Formatter = FormatterFactory.Create(section.FindField("AC21"));
			ExtraColumns.Add(info);

            //ColNum -- CTB Freq Offset
			info = new ColumnInfo("AC22", "CTB Freq Offset", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC22"));
			ExtraColumns.Add(info);
			//-------------------------
            
			//ColNum -- CSO Offset Flag
			info = new ColumnInfo("AC11", "CSO Offset Flag", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC11"));
			ExtraColumns.Add(info);

			//ColNum -- CSO Freq Offset Lower1
			info = new ColumnInfo("AC12", "CSO Freq Offset Lower1", 60);
			// This header text repeats one used earlier with a different id. Contains and
			// FindColumn match on PropId, so the two columns stay distinct; only the printed
			// headers look alike.
			info.Formatter = FormatterFactory.Create(section.FindField("AC12"));
			ExtraColumns.Add(info);

			//ColNum -- CSO Freq Offset Lower2
			info = new ColumnInfo("AC14", "CSO Freq Offset Lower2", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC14"));
			ExtraColumns.Add(info);

			//ColNum -- CSO Freq Offset Upper1
			info = new ColumnInfo("AC16", "CSO Freq Offset Upper1", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC16"));
			ExtraColumns.Add(info);

			//ColNum -- CSO Freq Offset Upper2
			info = new ColumnInfo("AC18", "CSO Freq Offset Upper2", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC18"));
			ExtraColumns.Add(info);
			//-------------------------

			//ColNum -- ICR Line 
			info = new ColumnInfo("AC27", "ICR Line", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC27"));
			ExtraColumns.Add(info);

			//ColNum -- ICR Field
			info = new ColumnInfo("AC28", "ICR Field", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC28"));
			ExtraColumns.Add(info);

            //ColNum -- ICR Signal Type
			info = new ColumnInfo("AC29", "ICR Signal Type", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC29"));
			ExtraColumns.Add(info);

			//ColNum -- ICR Freq 1
			info = new ColumnInfo("AC30", "ICR Freq 1", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC30"));
			ExtraColumns.Add(info);

			//ColNum -- ICR Freq 2
			info = new ColumnInfo("AC31", "ICR Freq 2", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC31"));
			ExtraColumns.Add(info);

			//ColNum -- ICR Freq 3
			info = new ColumnInfo("AC32", "ICR Freq 3", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC32"));
			ExtraColumns.Add(info);

			//ColNum -- ICR Freq 4
			info = new ColumnInfo("AC33", "ICR Freq 4", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC33"));
			ExtraColumns.Add(info);

			//ColNum -- ICR Freq 5
			info = new ColumnInfo("AC34", "ICR Freq 5", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC34"));
			ExtraColumns.Add(info);
			//------------------------

			//ColNum -- Hum 
			info = new ColumnInfo("AC35", "Hum", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC35"));
			ExtraColumns.Add(info);

			//ColNum -- Hum Frequency 
			info = new ColumnInfo("AC36", "Hum Frequency", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC36"));
			ExtraColumns.Add(info);
			//--------------------------

			//ColNum -- DOM Line 
			info = new ColumnInfo("AC37", "DOM Line", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC37"));
			ExtraColumns.Add(info);

			//ColNum -- DOM Field 
			info = new ColumnInfo("AC38", "DOM Field", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC38"));
			ExtraColumns.Add(info);

			//ColNum -- DOM Signal Type
			info = new ColumnInfo("AC39", "DOM Signal Type", 60);
			info.Formatter = FormatterFactory.Create(section.FindField("AC39"));
			ExtraColumns.Add(info);
		}
	}
}
