/*
 * Block header layout: 2-byte type at 0, 2-byte size at 2; BlockStream writes type 0xffff as the
 * footer.
 */
using System;

 #pragma warning disable 162

namespace ObroTo.Storage
{
	public enum BlockHeaderValuesOffset : long
	{
		Type	= 0,
		Size	= 2,
	}

	public enum CommonBlockTypes : ushort
	{
		EndOfFile	= 0xffff,
	}

	public enum BlockMorphologies {Normal, Container, Composite};

}
