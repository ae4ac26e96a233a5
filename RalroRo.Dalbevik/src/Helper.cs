/*
 * Static helpers: case-insensitive string equality, string-to-integer conversion that returns -1
 * on any failure, and a reflection copy of an object's public fields onto another.
 */
using System;
using System.Reflection;

namespace RalroRo.Dalbevik
{
	internal class Helper
	{
		public static bool EqualNoCase(string a, string b)
			{ return string.Compare(a, b, true) == 0; }

		public static int ToInt32(string numer)
		{
			try
			{
				return Convert.ToInt32(numer);
			}
			catch (Exception) { return -1; }


		}

		public static void MemberwiseCopy(object from, object to)
		{
			FieldInfo[]			infos	 = from.GetType().GetFields();
			foreach (FieldInfo info in infos)
			{
				info.SetValue(to, info.GetValue(from));
			}
		}
	}
}
