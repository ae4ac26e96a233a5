/*
 * Storage exception whose three constructors pass their arguments straight to StorageException.
 */
using System;

namespace ObroTo.Storage
{
	/// <summary>
	/// Summary description for ValueNotFoundException.
	/// </summary>
	public class ValueNotFoundException : StorageException
	{
		public ValueNotFoundException():base(){}
		public ValueNotFoundException(string message):base(message){}
		public ValueNotFoundException(string message, System.Exception innerException):base(message,innerException){}
	}
}
