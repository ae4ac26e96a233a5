namespace ObroTo.Attributes
{
	/// <summary>
	/// Cette classe permet de decrire une valeur en minusRange dans le fichier d'aide
	/// </summary>
	public class FormatMinusRangeDoubleAttribute : FormatAttribute
	{
		public double MinusRange;

		public FormatMinusRangeDoubleAttribute(double minusRangeValue, string format) : base(format)
		{
			MinusRange = minusRangeValue;
		}
		
		public override string GetFormattedValue(object value)
		{
			try
			{
				// Parsed with the current culture. For example, MinusRange 100 and value 250
				// format 150. A null or unparsable value yields an empty string.
				double temp =  double.Parse(value.ToString())-MinusRange;
				return base.GetFormattedValue(temp);
			}
			catch
			{
				return string.Empty;
			}
		}
		public string GetFormattedValueNotMinus(object value)
		{
			return base.GetFormattedValue(value);
		}
	}
}
