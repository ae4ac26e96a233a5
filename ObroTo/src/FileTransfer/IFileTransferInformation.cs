using System.IO;

using ObroTo;
using ObroTo.ProgressAndStatus;


namespace ObroTo.FileTransfer
{
	/// <summary>
	/// Summary description for IFileTransferInformation.
	/// </summary>
	public interface IFileTransferInformation
	{
		/// <summary>
		/// ContentAccessor may expose the file bytes, for example through IDirectContentAccessor.
		/// </summary>
		string FileName{get;}
		string Directory{get;}
		object ContentAccessor{get;}
	}
}
