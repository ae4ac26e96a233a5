/*
 * Signals that a value could not be read and carries a value to show instead. That value defaults
 * to a text fetched once per process.
 */
using System;

using ObroTo;
namespace ObroTo.Exceptions
{
	public class NotAvailableException : System.Exception
	{
		private object mDefaultValue = String.Empty;
		private static object GlobalDefaultValue = String.Empty;

		static NotAvailableException() 
		{
			GlobalDefaultValue = string.Empty;
			// Any failure while fetching the text leaves the global default as an empty string.
			try
			{
				NordeBex res = new NordeBex(null);
				GlobalDefaultValue	= res.InstMgr.GetString("NotAvailableText");
			}
			catch (System.Exception)
			{
			}
		}

		public NotAvailableException():base("The read value is not available")
		{
			mDefaultValue = GlobalDefaultValue;
		}

		public NotAvailableException(object defaultValue):this()
		{
			// The explicit value replaces the global default set by this().
			mDefaultValue = defaultValue;
		}

		public object DefaultValue
		{
			get {return mDefaultValue;}
		}
	}
}
