using System;
using System.Collections.Generic;

namespace SystemEditor.SystemFile.Printing
{
	public abstract class Formatter
	{
		private Field _Field;
		public Field Field
		{
			get
			{
				return this._Field;
			}
		}
		public string EmptyValue = String.Empty;

		public Formatter(Field field)
		{
			this._Field = field;
		}

		public virtual string Format(string value)
		{
			return value;
		}

		protected double ToDouble(string value)
		{
			try
			{
				return Convert.ToDouble(value);
			}
			catch { return 0; }
		}

		protected int ToInt32(string value)
		{
			try
			{
				return Convert.ToInt32(value);
			}
			catch { return 0; }
		}

		/// <summary>
		/// Counts the multiplications by ten needed to reach 1: 0.01 gives 2, and 0 or any value of
		/// 1 or more gives 0.
		/// </summary>
		protected int PrecisionNumber(double data)
		{
			int num = 0;
			while (data > 0 && data < 1)
			{
				data *= 10;
				num++;
			}
			return num;
		}
	}

	public class IntegerFormatter : Formatter
	{
		public IntegerFormatter(Field field)
			: base(field)
		{
		}

		/// <summary>
		/// An empty or zero rate counts as 1. The result is truncated: "1234" with rate "10" gives
		/// 123.4, printed as "123". Text that is not an integer converts to 0.
		/// </summary>
		public override string Format(string value)
		{
			double rate = this.Field.Constraint.Rate.Length > 0 ?
				ToDouble(this.Field.Constraint.Rate) : 1;
			if (rate == 0)
				rate = 1;
			int n = (int)(ToInt32(value) / rate);
			return n.ToString();
		}
	}

	public class FloatFormatter : Formatter
	{
		double Rate = 1;
		int Precision;
		bool Science;
        
		public FloatFormatter(Field field)
			: base(field)
		{
			Rate = field.Constraint.Rate.Length > 0 ? ToDouble(field.Constraint.Rate) : 1;
			Precision = PrecisionNumber(ToDouble(field.Constraint.Precision));
			// Only a Display of "science" switches to exponential notation. The string constructor
			// below always uses fixed-point.
			Science = field.Constraint.Display == "science";
			if (Rate == 0)
				Rate = 1;
		}

		public FloatFormatter(string rate, string precision) : base(null)
		{

			Rate = rate.Length > 0 ? ToDouble(rate) : 1;
			Precision = PrecisionNumber(ToDouble(precision));
			if (Rate == 0)
				Rate = 1;
		}

		public override string Format(string value)
		{
			if (String.IsNullOrEmpty(value))
				return EmptyValue;

			// Builds a format such as "{0:f4}" or "{0:e4}"; the doubled braces are literal braces.
			string format = String.Format("{{0:{0}{1}}}", Science ? "e" : "f", Precision);
			return String.Format(format, ToDouble(value) / Rate);
        
		}
	}

	public class EnumFormatter : Formatter
	{
		System.Collections.Generic.List<EnumItem> Values;

		public EnumFormatter(Field field)
			: base(field)
		{
			if (field != null)
			Values = field.Constraint.Values;

			if (Values == null)
				Values = new System.Collections.Generic.List<EnumItem>();
		}

		public EnumFormatter(IEnumerable<EnumItem> items) : base(null)
		{
			this.Values = items != null ? new List<EnumItem>(items) : new List<EnumItem>();
		}

		/// <summary>
		/// EnumItem2 entries match the raw string, and other entries match its integer value. The
		/// first match wins, and with no match the result is EmptyValue.
		/// </summary>
		public override string Format(string value)
		{
			foreach (EnumItem item in Values)
			{
				if (item is EnumItem2)
				{
					EnumItem2 item2 = item as EnumItem2;
					if (item2.Value == value)
						return item2.Text;
				}
				else if (item.Value == ToInt32(value))
				{
					return item.Text;
				}
			}
			return EmptyValue;
		}
	}

	public class TextFormatter : Formatter
	{
		public TextFormatter(Field field) : base(field)
		{
		}

		public TextFormatter() : base(null)
		{
		}
	}

	public class Ipv4Formatter : Formatter
	{
		public Ipv4Formatter() : base(null)
		{
		}

		public Ipv4Formatter(Field field) : base(field)
		{
		}

		public override string Format(string value)
		{
			System.Net.IPAddress ip;
			if (System.Net.IPAddress.TryParse(value, out ip))
				return ip.ToString();
			else
			{
				long l;
				if (!long.TryParse(value, out l))
					return "0.0.0.0";

				long[] ipData = new long[4];
				int i, shiftBits;
				for (i = 0; i < 4; i++)
				{
					shiftBits = (3 - i) * 8;
					ipData[i] = l >> shiftBits;
					l -= (ipData[i] << shiftBits);
				}
				return ipData[0] + "." + ipData[1] + "." + ipData[2] + "." + ipData[3];
			}
		}
	}

	public class MacAddressFormatter : Formatter
	{
		public MacAddressFormatter()
			: base(null)
		{ }

		public MacAddressFormatter(Field field)
			: base(field)
		{ }
	}
}
