/*
 * Adds folder behaviour to a local file item: checking names, creating child folders and files,
 * listing children, and starting copy or move dialogs. Listing follows one of three paths: the
 * desktop root, the My Computer folder, or an ordinary folder. Each path keeps an insert counter
 * so folders collect ahead of appended files. Creation raises a created event through the service
 * singleton, and copy and move hand the items to a FileOperation dialog after a feasibility check.
 */
using System;
using System.IO;

namespace SystemEditor.FileService
{
	/// <summary>
	/// 文件夹项目
	/// </summary>
	public class LocalFolderItem: LocalFileItem, IFolderItem
	{
		public LocalFolderItem(IShellItem folder):base(folder)
		{}

		public bool Exists(string name)
		{
			// 路径的可用性检查
			string path = Path.Combine(FilePath, name);
			// The name is joined to this folder's path, and a match by either a file or a
			// directory counts as existing.
			return File.Exists(path) || Directory.Exists(path);
		}


		/// <summary>
		/// 创建一个新的目录
		/// </summary>
		public IFolderItem CreateFolder(string name)
		{
			try
			{	
				// 创建目录
				string path = Path.Combine(FilePath, name);
				// CreateDirectory does not fail when the directory already exists, so an existing
				// name returns that folder and still raises the created event.
				Directory.CreateDirectory(path);
				IFolderItem folder = LocalFileSystem.GetFolder(path);

				// 通知发生了创建对象的事件
				Service.FireItemCreatedEvent(this, folder);

				// 返回创建得到的目录项目
				return folder;
			}
			catch
			{
				// Any failure returns null and raises no event.
				return null;
			}
		}

		/// <summary>
		/// 创建一个新的文件
		/// </summary>
		public IFileItem CreateFile(string name)
		{
			try
			{
				// 创建文件
				string path = Path.Combine(FilePath, name);
				// File.Create truncates an existing file of the same name. Closing the stream at
				// once leaves an empty file that is not held open.
				System.IO.Stream Stream = System.IO.File.Create(path);
				Stream.Close();
				IFileItem file = LocalFileSystem.GetFile(path);

				// The event fires only when the lookup of the new path yields an item.
				if (file != null)
				{
					// Signaling the CreateItem
					Service.FireItemCreatedEvent(this, file);
				}

				// 返回创建得到的文件项目
				return file;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// 枚举子项目
		/// </summary>
		public FileItems EnumItems()
		{
            FileItems items = new FileItems();
            try
			{
                IShellFolder folder = ShellItem.GetFolder as IShellFolder;
                // A shell item that is not a folder yields an empty list.
                if (folder == null) return items;

                if (IsTopFolder)
                {
                    return EnumDesktopItems(folder);
                }
                else if (LocalFileSystem.IsMyComputer(this))
                {
                    return EnumComputerItems(folder);
                }

                // Folders are inserted at the counter while files are appended, so the children
                // D1, F1, D2 come out as D1, D2, F1.
                int Insert = 0;
                foreach (IShellItem item in folder.Items())
				{
					// Non-file-system children are skipped. A shell folder whose path is not an
					// existing directory is listed as a plain file.
					if (item.IsFileSystem)
					{
                        if (item.IsFolder && Directory.Exists(item.Path))
						{
                            items.Insert(Insert++, new LocalFolderItem(item));
						}
						else
						{
                            items.Add(new LocalFileItem(item));
						}
                    }
				}
			}
            catch (Exception)
			{
				// On an exception a message box is shown, and whatever was gathered so far is
				// returned.
				FileOperation.ShowMsgBox(FileMsgs.CannotEnumFiles);
			}

			// 返回一个枚举对象
			return items;
		}

        private FileItems EnumDesktopItems(IShellFolder folder)
        {
            FileItems items = new FileItems();
            
            IFolderItem Computer = LocalFileSystem.GetFolder(SpecialFolder.MyComputer);

            IFolderItem Documents = LocalFileSystem.GetFolder(SpecialFolder.UserProfile);

            IFolderItem Network = LocalFileSystem.GetFolder(SpecialFolder.Network);
            
            items.Add(Computer);
            items.Add(Documents);
            items.Add(Network);
            // The counter starts at 3, so desktop folders go after the three fixed entries and
            // ahead of files.
            int Insert = items.Count;
            foreach (IShellItem item in folder.Items())
            {
                // The desktop child with the same path as the Documents entry is skipped so it
                // does not appear twice.
                if (item.IsFileSystem && item.Path != ((IFileItem)Documents).Path)
                {
                    if (item.IsFolder && Directory.Exists(item.Path))
                    {
                        items.Insert(Insert++, new LocalFolderItem(item));
                    }
                    else
                    {
                        items.Add(new LocalFileItem(item));
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// 枚举我的电脑(ShellFolder.Self.Path == MyComputer) 的文件列表
        /// </summary>
        private FileItems EnumComputerItems(IShellFolder folder)
        {
            FileItems items = new FileItems();

            // Non-browsable folders are inserted at the front, while browsable folders and files
            // are appended. So the children B (browsable), N, F come out as N, B, F.
            int Insert = items.Count;
            foreach (IShellItem item in folder.Items())
            {
                if (item.IsFileSystem)
                {
                    if (item.IsFolder)
                    {
                        if (item.IsBrowsable)
                        {
                            items.Add(new LocalFolderItem(item));
                        }
                        else
                        {
                            items.Insert(Insert++, new LocalFolderItem(item));
                        }
                    }
                    else
                    {
                        items.Add(new LocalFileItem(item));
                    }
                }
            }

            return items;
        }

		/// <summary>
		/// 拷贝集合中的文件到本文件夹
		/// </summary>
		public bool CopyHere(FileItems items)
		{
            // The return value reflects only this check; the outcome of the dialog is not
            // inspected.
            if (!FileOperation.CanCopyItemsTo(items, this))
            {
                return false;
            }
                		
			FileOperation dlg = new FileOperation(FileOperation.CopyFiles);
			dlg.Show(Operations.Copy, items, this);

			return true;
		}

		/// <summary>
		/// 移动集合中的文件到本文件夹
		/// </summary>
		public bool MoveHere(FileItems items)
		{
            // Moving uses the same CanCopyItemsTo check as copying.
            if (!FileOperation.CanCopyItemsTo(items, this))
            {
                return false;
            }
                		
			FileOperation dlg = new FileOperation(FileOperation.MoveFiles);
			dlg.Show(Operations.Move, items, this);

			return true;
		}
	}
}
