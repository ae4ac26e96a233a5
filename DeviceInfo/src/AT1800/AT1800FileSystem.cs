/*
 * Serves AT1800 file requests from the local disk, with one kind of generated file. Any name
 * containing "file.type.xml" is redirected to the copy next to the executing assembly. A name
 * ending in "$" is treated as a directory listing and answered with XML built from that directory.
 * The static constructor runs before first use and creates every directory named by the
 * PathDescriptor entries in that XML, so later reads find those folders. Read or parse failures
 * are logged and give null.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using ObroTo;
using ObroTo.Xml;

namespace DeviceInfo.AT1800
{
	public class AT1800FileSystem
	{
		static AT1800FileSystem()
		{
			FileTypeName = "file.type.xml";

			// Directory of the assembly's first module; the type file is looked up there,
			// overriding the bare name set just above.
			string ExecutablePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules ()[0].FullyQualifiedName);
			FileTypeName = ExecutablePath + @"\file.type.xml";

            System.Threading.Thread.Sleep(1000);

			// Runs inside the static constructor, so the folders exist before any other member of
			// the class is used.
			CreateDirectories ();
		}

		public static string FileTypeName;

		public static string ConvertFileName (string FileName)
		{
			// The name is lowered and the literal is lowercase, so the match ignores case;
			// "D:\X\FILE.TYPE.XML" maps to the single copy beside the executable, and other names
			// pass through unchanged.
			if (FileName.ToLower ().IndexOf ("file.type.xml") >= 0)
			{
				FileName = FileTypeName;
			}

			return FileName;
		}


		public static void CreateDirectories ()
		{
			IEnumerable FileTypeNodes = GetFileTypes ();
			if (FileTypeNodes != null)
			{
				string path;
				string directoryName;
				foreach (XmlNode node in FileTypeNodes)
				{
					path = ( ElneZo.GetNodePropertyString (node, "Path", ""));
					// Only the directory part is created: a Path of "data\logs\a.txt" creates
					// "data\logs", and a bare file name is skipped.
					directoryName = System.IO.Path.GetDirectoryName (path);
					if (directoryName != null && directoryName != "")
					{
						Directory.CreateDirectory (directoryName);
					}
				}
			}
		}

		public static byte[] GetFileContent (string FileName)
		{
			byte [] fileContent = null;
			// Generated names never reach ConvertFileName or the disk read below.
			if (IsDynamicFile (FileName))
			{
				fileContent = GetDynamicFileContent (FileName);
			}
			else
			{
				try
				{
					FileStream fileStream = File.OpenRead (ConvertFileName (FileName));

					if (fileStream.CanRead)
					{
						// The buffer is sized to the file's full length, so the content is read in
						// one call.
						byte [] content = new byte [fileStream.Length];
						fileStream.Read (content, 0, (int) (fileStream.Length));
						fileContent = content;
					}
					fileStream.Close ();
				}
				catch (Exception e)
				{
					// Any exception, such as a missing file or denied access, is logged and the
					// method returns null.
					LanneTro.WriteLine(e.Message);
				}
			}
			return fileContent;
		}

		public static bool FileExists (string FileName)
		{
			// A listing name counts as existing even when its directory does not.
			return (IsDynamicFile (FileName) || File.Exists (ConvertFileName (FileName)));
		}

		protected static bool IsDirectoryListingFile (string FileName)
		{
			// For example, "C:\data\$" asks for a listing of C:\data.
			if (FileName.EndsWith ("$"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected static bool IsDynamicFile (string FileName)
		{
			return (IsDirectoryListingFile (FileName));
		}

		static private IEnumerable GetFileTypes ()
		{
			string xmlFileName = FileTypeName;

			// Stays null if the file is missing, its root element is not FileTypes, or loading
			// throws.
			IEnumerable fileTypes = null;
			if (File.Exists (xmlFileName))
			{
				try
				{
					XmlDocument itpXml = new XmlDocument ();
					itpXml.Load (xmlFileName);

					XmlNode rootNode = itpXml.DocumentElement;
					if (rootNode.Name == "FileTypes")
					{
						fileTypes = ElneZo.SelectNodes (rootNode, "PathDescriptor");
					}
				}
				catch (Exception e)
				{
					LanneTro.WriteLine (e);
				}
			}
			return fileTypes;
		}

		protected static byte[] GetDynamicFileContent (string FileName)
		{
			byte[] fileContent = null;

			if (IsDirectoryListingFile (FileName))
			{
				fileContent = GetDirectoryListingFile (FileName);
			}
			return fileContent;
		}

		protected static byte[] GetDirectoryListingFile (string FileName)
		{
			// Drops the "$" part: "C:\data\$" gives "C:\data".
			string path = System.IO.Path.GetDirectoryName (FileName);
			System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo (path);
			System.IO.FileSystemInfo [] systemEntries = directory.GetFileSystemInfos ();

			// Initial capacity of 100 bytes per entry; the stream grows if the XML is larger.
			MemoryStream stream = new MemoryStream (systemEntries.Length * 100);

			using (DalraNixWriter xmlWriter = new DalraNixWriter (stream))
			{
				xmlWriter.OpenTag ("PathEnumeration", true, new DalraNixAttribute ("path", path + System.IO.Path.DirectorySeparatorChar));
				foreach (System.IO.FileSystemInfo info in systemEntries)
				{
					if (info is System.IO.DirectoryInfo)
					{
						System.IO.DirectoryInfo folder = info as System.IO.DirectoryInfo;
						xmlWriter.OpenTag ("Entry", true, new DalraNixAttribute ("type", "folder"));
						xmlWriter.WriteNode ("Name", folder.Name);
						// Folders report a fixed size of 1024.
						xmlWriter.WriteNode ("Size", 1024);
						xmlWriter.WriteNode ("LastAccessTime", folder.LastAccessTime.ToString ("yyyy-MM-dd HH:mm:ss"));
						xmlWriter.WriteNode ("LastModificationTime", folder.LastWriteTime.ToString ("yyyy-MM-dd HH:mm:ss"));
						// LastChangeTime repeats the last write time, and Hidden is always false.
						xmlWriter.WriteNode ("LastChangeTime", folder.LastWriteTime.ToString ("yyyy-MM-dd HH:mm:ss"));
						xmlWriter.WriteNode ("Hidden", false);
						xmlWriter.CloseTag ();
 					}
					else if (info is System.IO.FileInfo)
					{
						System.IO.FileInfo file = info as System.IO.FileInfo;
						xmlWriter.OpenTag ("Entry", true, new DalraNixAttribute ("type", "file"));
						xmlWriter.WriteNode ("Name", info.Name);
						xmlWriter.WriteNode ("Size", (double) file.Length);
						xmlWriter.WriteNode ("LastAccessTime", file.LastAccessTime.ToString ("yyyy-MM-dd HH:mm:ss"));
						xmlWriter.WriteNode ("LastModificationTime", file.LastWriteTime.ToString ("yyyy-MM-dd HH:mm:ss"));
						xmlWriter.WriteNode ("LastChangeTime", file.LastWriteTime.ToString ("yyyy-MM-dd HH:mm:ss"));
						xmlWriter.WriteNode ("Hidden", false);
						xmlWriter.CloseTag ();
					}
				}
				xmlWriter.CloseTag ();
			}
			stream.Close ();

			// ToArray still returns the buffer after a MemoryStream is closed.
			return stream.ToArray ();
		}
	}
}
