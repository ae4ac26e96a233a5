using System;

namespace ObroTo.Storage
{
	/// <summary>
	/// Error raised by the block storage classes.
	/// </summary>
	public class StorageException : ApplicationException
	{
		public StorageException():base(){}
		public StorageException(string message):base(message){}
		public StorageException(string message, Exception innerException):base(message,innerException){}
	}
}
