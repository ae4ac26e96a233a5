/*
 * Declares an exception type for this XML format and a helper that writes a DateTime to a file
 * stream as nine shorts in the field order of C's struct tm.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using ObroTo;
using ObroTo.Xml;
using ObroTo.Storage;

namespace AvSettings
{
	/// <summary>
	/// Description of AT2500XMLException.
	/// </summary>
	public class AT2500XMLException : Exception
	{
		public AT2500XMLException(string Message) : base(Message) { }
        public AT2500XMLException(string Message, Exception InnerException): base(Message, InnerException) { }
	}

	/// <summary>
	/// Description of tm_32.
	/// </summary>
	class tm_32 {
		public static void  WriteToFile (FileStream fs, DateTime Time)
		{
			FileWriteHelper	fwh = new FileWriteHelper ();
			fwh.File = fs;

			fwh.WriteShort ((short) Time.Second);
			fwh.WriteShort ((short) Time.Minute);
			fwh.WriteShort ((short) Time.Hour);
			fwh.WriteShort ((short) Time.Day);
			// Month is written zero-based and year as an offset from 1900, so March is written as
			// 2.
			fwh.WriteShort ((short) (Time.Month - 1));
			fwh.WriteShort ((short) (Time.Year - 1900));
			// DayOfWeek counts from Sunday as 0.
			fwh.WriteShort ((short) Time.DayOfWeek);
			fwh.WriteShort ((short) Time.DayOfYear);
			// The final field is always written as 0.
			fwh.WriteShort ((short) 0);
		}
	}
		
}
