using System;

namespace ObroTo
{
	/// <summary>
	/// Enum helpers; Parse returns null instead of throwing when the text names no member.
	/// </summary>
	public static class EnumUtil
	{
		public static object Parse(Type enumType, string value)
		{
			return Parse(enumType, value, false);
		}

		public static object Parse(Type enumType, string value, bool ignoreCase)
		{
			try
			{
				return Enum.Parse(enumType, value, ignoreCase);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		public static Array GetValues(Type enumType)
		{
			return Enum.GetValues(enumType);
		}

		public static string[] GetNames(Type enumType)
		{
			return Enum.GetNames(enumType);
		}
	}
}
