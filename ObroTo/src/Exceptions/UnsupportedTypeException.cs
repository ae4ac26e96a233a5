using System;

namespace ObroTo.Exceptions
{
	/// <summary>
	/// thrown when type is not supported by a class or another
	/// </summary>
	public class UnsupportedTypeException : Exception
	{
		/// <summary>
		/// Carries no message or inner exception; the type itself is the signal.
		/// </summary>
		public UnsupportedTypeException() : base() {}
	}
}
