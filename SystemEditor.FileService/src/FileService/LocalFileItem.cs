/*
 * Wraps one shell item as an IFileItem for the local file system. Name, path, size, type, date,
 * icons and access rights are read from that shell item, while delete, rename and open go through
 * System.IO on its path. Rename and Update swap in a fresh shell item, and Update also clears the
 * cached size. The explicit IFileItem members forward to the public ones and raise removal or
 * change events on the service singleton.
 */
using System;
using System.IO;

namespace SystemEditor.FileService
{
	/// <summary>
	/// 文件项目基类
	/// </summary>
	public class LocalFileItem : IFileItem
	{
		/// <summary>
		/// Compared in Permission against the path of the parent folder, to pick out items that sit
		/// directly under that shell folder.
		/// </summary>
		protected const string MY_COMPUTER = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";

		// 属性
		protected internal IShellItem ShellItem;
		protected bool HandleEvent = false;
		/// <summary>
		/// Backs IFileItem.Tag; this class stores it but never reads it.
		/// </summary>
		protected object UserTag = null;

		// 缓存文件对象的大小
		long m_fileSize = -1;

		/// <summary>
		/// One dispatch object shared by all instances; Update uses it to re-parse a path from the
		/// desktop namespace.
		/// </summary>
		static IShellDispatch ShellDispatch = new ShellDispatchClass();

		public LocalFileItem(IShellItem item)
		{
			ShellItem = item;
		}

		public LocalFileSystem Service
		{
			get { return LocalFileSystem.GetInstance(); }
		}

		public string FileName
		{
			get 
			{
                try
                {
                    // A non-folder file-system item gets the last path segment, so "C:\docs\a.txt"
                    // gives "a.txt". Folders, virtual items, or a Path that throws fall back to
                    // the shell display name.
                    if (ShellItem.IsFileSystem && !IsFolder)
                    {
                        return Path.GetFileName(ShellItem.Path);
                    }
                }
                catch (Exception)
                {
                }
                	
                return ShellItem.Name; 
			}
		}

        public string FilePath
        {
            get
            {
                string filename = ShellItem.Path;
                // Shell namespace paths start with "::"; each backslash-zero pair is removed from
                // them, and ordinary paths are returned unchanged.
                if (filename != null && filename.StartsWith("::"))
                {
                    filename = filename.Replace("\\0", "");
                }
                return filename;
            }
        }

		public long FileSize
		{
			get
			{
				// -1 means not yet computed. Setting 0 first means folders, virtual items and
				// failed reads all report 0 and are not retried until Update resets the cache to
				// -1.
				if (m_fileSize < 0)
				{
					m_fileSize = 0;
					if (ShellItem.IsFileSystem && !IsFolder)
					{
						try
						{
                            string filename = FilePath;

                            FileInfo info = new FileInfo(filename);
                            m_fileSize = info.Length;
 
						}
						catch { } ;
					}
				}

				return m_fileSize;
			}
		}

		public string FileType
		{
			get { return ShellItem.Type; }
		}

		public DateTime ModifyDate
		{
			get { return ShellItem.ModifyDate; }
		}

		public int FileIcon
		{
			// FileIcon, OpenedIcon and LargeFileIcon differ only in the extra arguments passed to
			// SystemImages for the same path.
			get { return SystemImages.GetImageIndex(ShellItem.Path, false); }
		}

		public int OpenedIcon
		{
			get { return SystemImages.GetImageIndex(ShellItem.Path, true); }
		}

        public int LargeFileIcon
        {
            get { return SystemImages.GetImageIndex(ShellItem.Path, false, true); }
        }

		public bool IsTopFolder
		{
			get
			{
				try
				{
					// Only a shell folder with no parent counts as top. A non-folder item or any
					// exception gives false.
					IShellFolder folder = ShellItem.GetFolder as IShellFolder;
					return (folder != null && folder.ParentFolder == null);
				}
				catch
				{
				}

				return false;
			}
		}

		public LocalFolderItem ParentFolder
		{
			get
			{
				// Each call builds a new LocalFolderItem around the parent's Self, so two reads
				// never return the same object.
				if (IsTopFolder) return null;

				IShellFolder item = ShellItem.Parent as IShellFolder;
				return new LocalFolderItem(item.Self);
			}
		}

		public bool IsFolder
		{
			// Folder status comes from the runtime type, not from shell attributes: only instances
			// implementing IFolderItem, such as LocalFolderItem, are folders.
			get { return this is IFolderItem; }
		}

        public bool HasChild
        {
            get
            {
                if (IsFolder)
                {
                    IShellFolder folder = ShellItem.GetFolder as IShellFolder;
                    // Items() enumerates all children just to test whether the count is non-zero.
                    return (folder != null && folder.Items().Count > 0);
                }

                return false;
            }
        }

        public AccessRight Permission
        {
            get
            {
                // 磁盘分区什么都不能干
                if (FilePath.Contains("\\::{"))
                {
                    // A path containing "\::{" is a shell namespace object below a path, and it is
                    // limited to listing.
                    return AccessRight.List;
                }

                IShellFolder folder = ShellItem.Parent as IShellFolder;
                // Direct children of the MY_COMPUTER folder get list, modify and read, but not
                // All.
                if (folder != null && folder.Self.Path == MY_COMPUTER)
                {
                    return AccessRight.List | AccessRight.Modify | AccessRight.Read;
                }

                // Any other file-system item gets All; virtual items only List.
                return ShellItem.IsFileSystem ? AccessRight.All : AccessRight.List;
            }
        }

		public bool Delete()
		{
			try
			{
				string path = ShellItem.Path;
				if (IsFolder)
				{
					// Folders are deleted recursively with their contents. Any exception becomes a
					// false result.
					Directory.Delete(path, true);
				}
				else
				{
					File.Delete(path);
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		public bool Rename(string newname)
		{
			// 参数的有效性校验
			char[] chars = { '\\', '/', '>', '<', '|', '"', '?', '*', ':' };
			// Rejects separators and reserved characters, so the new name can only rename within
			// the same directory.
			if (newname.IndexOfAny(chars) != -1) return false;
			
			try
			{
				string path = ShellItem.Path;
				string opath = Path.GetDirectoryName(path);
				// For example, "C:\docs\a.txt" renamed to "b.txt" gives "C:\docs\b.txt".
				string npath = Path.Combine(opath, newname);
				if (!IsFolder)
				{
					File.Move(path, npath);
					IFileItem file = LocalFileSystem.GetFile(npath);

                    // 更新对应的 Shell 项目
                    LocalFileItem item = file as LocalFileItem;
                    // The old shell item still points at the former path, so the one from a fresh
                    // lookup of the new path replaces it.
                    ShellItem = item.ShellItem;
				}
				else
				{ 
					Directory.Move(path, npath);
					IFileItem folder = LocalFileSystem.GetFolder(npath);

                    // 更新对应的 Shell 项目
                    LocalFileItem item = folder as LocalFileItem;
                    ShellItem = item.ShellItem;
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		public Stream Open(AccessMode mode)
		{
			Stream stream = null;

			if (IsFolder) 
				return stream;

			try
			{
				// AccessMode is cast straight to FileAccess, so its numeric values must match
				// FileAccess. Only existing files are opened; folders and the caught failures
				// return null.
				stream = new FileStream(ShellItem.Path, FileMode.Open, (FileAccess)mode);
			}
			catch (ArgumentException) {}
			catch (IOException) {}
			catch (UnauthorizedAccessException) {}

			return stream;
		}


		#region IFileItem Members

		/// <summary>
		/// The explicit interface members below forward to the public members of the same meaning.
		/// </summary>
		IFileService IFileItem.Service
		{
			get { return LocalFileSystem.GetInstance(); }
		}

		string IFileItem.Name
		{
			get { return FileName; }
		}

        string IFileItem.Path
        {
            get { return FilePath; }
        }
		
		long IFileItem.Size
		{
			get { return FileSize; }
		}

		string IFileItem.Type
		{
			get { return FileType; }
		}

		DateTime IFileItem.ModifyDate
		{
			get { return ModifyDate; }
		}

        int IFileItem.OpenedIcon
        {
            get { return OpenedIcon; }
        }

		int IFileItem.Icon
		{
            get { return FileIcon; }
		}

        int IFileItem.LargeIcon
        {
            get { return LargeFileIcon; }
        }

		IFolderItem IFileItem.Parent
		{
			get { return ParentFolder; }
		}

		bool IFileItem.IsFolder
		{
            get { return IsFolder; }
		}

        bool IFileItem.HasChild
        {
            get { return HasChild; }
        }

		object IFileItem.Tag
		{
			get { return UserTag; }
			set { UserTag = value; }
		}

        AccessRight IFileItem.Permission
        {
            get { return Permission; }
        }

		/// <summary>
		/// The removal event fires only on success, with this item as both sender and item.
		/// </summary>
		bool IFileItem.Delete()
		{
			// 删除文件的操作
			bool result = Delete();

			// 通知服务组件
			if (result) Service.FireItemRemovedEvent(this, this);

			// 返回操作的结果
			return result;
		}

		/// <summary>
		/// The change event fires only when the rename succeeded.
		/// </summary>
		bool IFileItem.Rename(string name)
		{
			// 执行改名操作
			bool result = Rename(name);

			// 通知服务组件
			if (result) Service.FireItemChangedEvent(this, this);

			// 返回操作的结果
			return result;
		}

		Stream IFileItem.Open(AccessMode mode)
		{
			return Open(mode);
		}

        /// <summary>
        /// 更新文件成员属性
        /// </summary>
        void IFileItem.Update()
        {
            // Re-resolves the current FilePath from the desktop namespace. If that fails, the old
            // shell item is kept, but the change event still fires.
            IShellFolder folder = ShellDispatch.NameSpace(SpecialFolder.Desktop);
            IShellItem newitem = folder.ParseName(FilePath);
            if (newitem != null)
            {
                m_fileSize = -1;  // 下次访问 FileSize 时候重新计算大小
                ShellItem = newitem;
            }

            Service.FireItemChangedEvent(this, this);
        }

		#endregion
	}
}
