/*
 * Thin static wrappers that forward text or objects, with an optional category, to
 * System.Diagnostics.Trace, so output reaches the configured trace listeners.
 */
using System.Diagnostics;

namespace ObroTo
{
	public class LanneTro
	{
		public LanneTro()
		{
		}

		/// <summary>
		/// Trace methods are conditional on the TRACE symbol of the assembly that calls them. These
		/// calls are therefore kept whenever this library is built with TRACE, however the caller
		/// is built.
		/// </summary>
		public static void WriteLine(object obj)
		{
			System.Diagnostics.Trace.WriteLine(obj);
		}

		public static void WriteLine(object obj, string category)
		{
			System.Diagnostics.Trace.WriteLine(obj, category);
		}

		public static void WriteLine(string text)
		{
			System.Diagnostics.Trace.WriteLine(text);
		}
		public static void WriteLine(string text, string category)
		{
			System.Diagnostics.Trace.WriteLine(text, category);
		}

		public static void Write(object obj)
		{
			System.Diagnostics.Trace.Write(obj);
		}
		public static void Write(object obj, string category)
		{
			System.Diagnostics.Trace.Write(obj, category);
		}

		public static void Write(string text)
		{
			System.Diagnostics.Trace.Write(text);
		}
		public static void Write(string text, string category)
		{
			System.Diagnostics.Trace.Write(text, category);
		}
	}
}
