/*
 * Converts a value one way and back, both typed as object.
 */
using System;

namespace ObroTo.Units 
{
	#region 	// ---------------- IValueConverter
	public interface IValueConverter 
	{
		object Convert(object source);
		object ReverseConvert(object source);
	}
	#endregion	// ---------------- IValueConverter
}
