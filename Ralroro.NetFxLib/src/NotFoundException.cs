/*
 * Exception type with an optional message and no extra data or behaviour.
 */
using System;

namespace Ralroro.NetFxLib
{
	public class NotFoundException : Exception
	{
		public NotFoundException() : base() { }
		public NotFoundException(string msg) : base( msg ) { }

	}
}
