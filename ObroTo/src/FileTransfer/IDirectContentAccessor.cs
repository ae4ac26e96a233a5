using ObroTo.Storage;

namespace ObroTo.FileTransfer
{
	/// <summary>
	/// Summary description for IBlockStreamProvider.
	/// </summary>
	public interface IDirectContentAccessor
	{
		// Do no expose BlockStream, too low-level
		byte[] FileContent{get;}
	}
}
