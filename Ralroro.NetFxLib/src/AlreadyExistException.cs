/*
 * Exception type with an optional message and no extra data or behaviour.
 */
using System;

namespace Ralroro.NetFxLib
{
	public class AlreadyExistException : Exception
	{
		public AlreadyExistException() : base() { }
		public AlreadyExistException(string msg) : base( msg ) { }

	}
}
