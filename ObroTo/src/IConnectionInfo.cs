using System;
using System.Collections;

namespace ObroTo
{
	/// <summary>
	/// Base class for all connections types information
	/// </summary>
	public interface IConnectionInfo
	{
		/// <summary>
		/// Settings holds type-specific connection values keyed by name.
		/// </summary>
		string Name{get;}
		ConnectionTypes Type{get;}
		Hashtable Settings{get;}
	}
}
