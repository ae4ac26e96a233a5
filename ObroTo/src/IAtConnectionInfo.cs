namespace ObroTo
{
	/// <summary>
	/// Base class for all connections types information
	/// </summary>
	public interface IAtConnectionInfo
	{
		/// <summary>
		/// Identifiers of the local and remote ends; RetryDelay is the wait between retries.
		/// </summary>
		byte LocalIdentifier{get;}
		byte DistantIdentifier{get;}
		byte RetryCount{get;}
		uint RetryDelay{get;}

	}
}
