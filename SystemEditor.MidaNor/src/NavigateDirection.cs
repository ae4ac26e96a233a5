using System;

namespace SystemEditor.MidaNor
{
	/// <summary>
	/// Enum of useful file directions.
	/// </summary>
	public enum NavigateDirection
	{
		/// <summary>
		/// Back or Down to be determined by application context.
		/// </summary>
		Back = 0,
		
		/// <summary>
		/// Forward.
		/// </summary>
		Forward = 1,
		
		/// <summary>
		/// Up thru file structure.
		/// </summary>
		Up = 2
	}
}
