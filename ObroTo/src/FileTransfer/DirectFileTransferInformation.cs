/*
 * Holds a file's name, target directory and full byte content for a transfer, either read from
 * disk in the constructor or taken from a caller's array. The content is exposed through the
 * nested DirectContentAccessor, which ContentAccessor returns typed as object. The constructor
 * overloads chain, so FileName and Directory stay empty strings unless they are given.
 */
using System.IO;

namespace ObroTo.FileTransfer
{
	/// <summary>
	/// Summary description for FileTransferInformation.
	/// </summary>
	public class DirectFileTransferInformation : IFileTransferInformation
	{
		private string mFilename = "";
		private string mDirectory ="";
		private string mPath ="";
		private DirectContentAccessor mAccessor;


		public DirectFileTransferInformation(string Path)
		{
			mPath = Path;
			// Reads the whole file eagerly, so the file must exist and its length must fit in an
			// int; other readers may open it while it is being read.
			FileStream fstream = new FileStream(Path,FileMode.Open,FileAccess.Read,FileShare.Read);
			BinaryReader br = new BinaryReader(fstream);
			mAccessor  = new DirectContentAccessor(br.ReadBytes((int)fstream.Length));
			// Closing the BinaryReader also closes the underlying FileStream.
			br.Close();
		}

		public DirectFileTransferInformation(string Path, string FileName)  : this(Path)
		{
			mFilename = FileName;
		}

		public DirectFileTransferInformation(string Path, string FileName, string Directory)  : this(Path, FileName)
		{
			mDirectory = Directory;
		}

		public DirectFileTransferInformation(byte[] Content)
		{
			// The array is kept by reference, so later changes made by the caller show through
			// FileContent.
			mAccessor = new DirectContentAccessor(Content);
		}
		public DirectFileTransferInformation(byte[] Content, string FileName): this(Content)
		{
			mFilename = FileName;
		}

		public DirectFileTransferInformation(byte[] Content, string FileName, string Directory) : this(Content, FileName)
		{
			mDirectory = Directory;
		}

		public string FileName
		{
			get{return mFilename;}
		}

		public object ContentAccessor
		{
			get{return mAccessor;}
		}

		public string Directory
		{
			get{return mDirectory;}
		}

		/// <summary>
		/// Hands back the byte array it was built with, through the IDirectContentAccessor
		/// interface.
		/// </summary>
		public class DirectContentAccessor : IDirectContentAccessor
		{
			byte[] mContent;

			public DirectContentAccessor(byte[] Content)
			{
				mContent = Content;
			}

			public byte[] FileContent
			{
				get{return mContent;}
			}
		}
	}
}
