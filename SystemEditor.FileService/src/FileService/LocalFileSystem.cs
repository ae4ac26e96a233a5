/*
 * Provides the local-machine implementation of IFileService together with static helpers for shell
 * lookups, file-name checks, size and type formatting, and a native folder picker. Folder and file
 * items come from one shared IShellDispatch object and are wrapped in LocalFolderItem or
 * LocalFileItem, while direct Shell32 calls serve the folder dialog and file type names.
 * GetInstance creates the hidden control that the Fire methods use to move ItemRemoved,
 * ItemCreated and ItemChanged onto the thread that first called GetInstance. Connection state is
 * fixed: Connect always succeeds, Status is always Connected and StatusChanged never fires.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Res=SystemEditor.FileService.Properties.Resources;

namespace SystemEditor.FileService
{
	public class LocalFileSystem : IFileService
	{
		/// <summary>
		/// Private backing events for the explicit IFileService events further down; subscribers
		/// are reached only through the FireItem...Event methods.
		/// </summary>
		private event FileItemEventHandler ItemRemoved;
		private event FileItemEventHandler ItemCreated;
		private event FileItemEventHandler ItemChanged;
		
		#region API definitions
		/// <summary>
		/// Field order and the fixed string sizes must match the native structure, because
		/// SHGetFileInfo fills it by layout and is given Marshal.SizeOf of this struct as its size
		/// argument.
		/// </summary>
		private struct SHFILEINFO 
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public String szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public String szTypeName ;

			/// <summary>
			/// The bool argument is only there because a C# struct of this kind cannot declare a
			/// parameterless constructor; its value is ignored.
			/// </summary>
			public SHFILEINFO(bool b)
			{
				hIcon=IntPtr.Zero;
				iIcon=0;
				dwAttributes=0;
				szDisplayName="";
				szTypeName="";
			}
		};
		/// <summary>
		/// Values are combined as bit flags; LARGEICON is zero, so a request gets the large icon
		/// whenever SMALLICON is left out.
		/// </summary>
		private enum SHGFI : int 
		{
			ICON = 0x000000100,     // get icon
			DISPLAYNAME = 0x000000200,     // get display name
			TYPENAME = 0x000000400,     // get type name
			ATTRIBUTES = 0x000000800,     // get attributes
			ICONLOCATION = 0x000001000,     // get icon location
			EXETYPE = 0x000002000,     // return exe type
			SYSICONINDEX = 0x000004000,     // get system icon index
			LINKOVERLAY = 0x000008000,     // put a link overlay on icon
			SELECTED = 0x000010000,     // show icon in selected state
			ATTR_SPECIFIED = 0x000020000,     // get only specified attributes
			LARGEICON = 0x000000000,     // get large icon
			SMALLICON = 0x000000001,     // get small icon
			OPENICON = 0x000000002,     // get open icon
			SHELLICONSIZE= 0x000000004,     // get shell size icon
			PIDL = 0x000000008,     // pszPath is a pidl
			USEFILEATTRIBUTES = 0x000000010     // use passed dwFileAttribute
		};

		/// <summary>
		/// Two overloads of the same entry point: this one takes a path string, the next takes a
		/// PIDL pointer and is used together with SHGFI.PIDL.
		/// </summary>
		[DllImport("Shell32.dll")]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
					out SHFILEINFO psfi, uint cbfileInfo, SHGFI uFlags);
		[DllImport("shell32.dll")]
		private static extern IntPtr SHGetFileInfo(IntPtr pszPath, uint dwFileAttributes,
					out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);
		
		[DllImport("Shell32.DLL")]
		private static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

		/// <summary>
		/// Used as the character capacity of the path StringBuilder and the size of the
		/// display-name buffer in SelectFolder.
		/// </summary>
		private static readonly int MAX_PATH = 260;
		
		[DllImport("shell32.dll")]
		private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO bi);
		
		/// <summary>
		/// Passed by reference to SHBrowseForFolder, so field order and types must follow the
		/// native structure exactly.
		/// </summary>
		private struct BROWSEINFO 
		{
			public IntPtr hwndOwner;
			public IntPtr pidlRoot;
			public IntPtr pszDisplayName;
			public string lpszTitle;
			public int ulFlags;
			public IntPtr lpfn;
			public IntPtr lParam;
			public int iImage;
		};
		
		private enum BrowseFlags :int  
		{ 
			BIF_DEFAULT             = 0x0000, // Does not include the new UI. 
			BIF_BROWSEFORCOMPUTER   = 0x1000, // Browsing for Computers. 
			BIF_BROWSEFORPRINTER    = 0x2000, // Browsing for Printers. 
			 BIF_BROWSEINCLUDEFILES  = 0x4000, // Browsing for Everything 
		 BIF_BROWSEINCLUDEURLS   = 0x0080, // If the user types
		// a URL 
		 BIF_DONTGOBELOWDOMAIN   = 0x0002, // Browse your network neighbourhood 
		 BIF_EDITBOX             = 0x0010, // Lets you edit the folder name 
		 BIF_NEWDIALOGSTYLE      = 0x0040, // New UI. Use OleInitialize() or 
		// CoInitializeEx() 
		 BIF_NONEWFOLDERBUTTON   = 0x0200, // No "Make New Folder" button 
		 BIF_RETURNFSANCESTORS   = 0x0008, // Returns File System ancestors. 
		 BIF_RETURNONLYFSDIRS    = 0x0001, // Returns only if folder is FS 
		 BIF_SHAREABLE           = 0x8000, // Mutant, use with BIF_USENEWUI 
		 BIF_STATUSTEXT          = 0x0004, // No bottom text window 
		 BIF_UAHINT              = 0x0100, // Hint in place of OK button 
		 BIF_VALIDATE            = 0x0020, // When typed in edit, return WM_CANCELMODE 
		 BIF_NOTRANSLATETARGETS  = 0x0400
		}; 

		[DllImport("Shell32.DLL")]
		public static extern int SHGetMalloc(out IMalloc ppMalloc);
		
		/// <summary>
		/// Declared as an IUnknown-based COM interface; PreserveSig keeps each native return value
		/// instead of turning failure codes into exceptions.
		/// </summary>
		[Guid("00000002-0000-0000-C000-000000000046")]
		[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IMalloc 
		{
                [PreserveSig]
                IntPtr Alloc( [In]Int32 cb);
                [PreserveSig]
                IntPtr Realloc([In]IntPtr pv,[In]Int32 cb);
                [PreserveSig]
                void Free([In]IntPtr pv);
                [PreserveSig]
                Int32 GetSize([In]IntPtr pv);
                [PreserveSig]
                Int32 DidAlloc(IntPtr pv);
                [PreserveSig]
                void HeapMinimize();
        };
        
        [DllImport("Shell32.DLL")]
        public static extern int SHGetPathFromIDList(IntPtr pidl, System.Text.StringBuilder Path);
        
        [DllImport("User32.DLL")]
        public static extern IntPtr GetActiveWindow();
		#endregion
		#region IFileSystem 成员

		string IFileService.Name
		{
			get { return "LocalSystem"; }
		}

		string IFileService.DisplayName
		{
			get { return Res.FileServiceName; }
		}

		ServiceStatus IFileService.Status
		{
			get { return ServiceStatus.Connected; }
		}

		// Answers whether the filesystem can show an about dialog
		bool IFileService.HasAbout
		{
			get { return false; }
		}
		/// <summary>
		/// The accessors discard every handler, so subscribing has no effect and no status
		/// notification is ever delivered.
		/// </summary>
		event ServiceStatusHandler IFileService.StatusChanged
		{
		    add{}
		    remove{}
		}

		// Shows an about page
		void IFileService.About()
		{
		}

		// Force the filesystem to connect
		bool IFileService.Connect()
		{
			return true;
		}

		// Force the filesystem to disconnect
		void IFileService.Disconnect()
		{
		}

		// Answers whether the filesystem is remote or local
		bool IFileService.IsInternetFileSystem
		{
			get { return false; }
		}

		// The root level item of the filesystem
		IFolderItem IFileService.SystemRoot
		{
			// Builds a new folder item on every read; the result is null when the shell cannot
			// resolve the MyComputer namespace.
			get { return GetFolder(SpecialFolder.MyComputer); }
        }

		#endregion

        /// <summary>
        /// Single shell automation object shared by GetFolder and GetFile; it is created when the
        /// class is first used.
        /// </summary>
        private static IShellDispatch ShellDispatch = new ShellDispatchClass();

        private static LocalFileSystem TheInstance = null;
		/// <summary>
		/// Hidden control whose handle belongs to the thread that first called GetInstance; the
		/// Fire methods use it to marshal events to that thread.
		/// </summary>
		private static Control UiThreadControl = null;

		/// <summary>
		/// Lazily creates the single instance on the first call. The first call should come from
		/// the UI thread, since that thread ends up owning UiThreadControl's handle.
		/// </summary>
		public static LocalFileSystem GetInstance()
		{
			if ( TheInstance == null )
			{
				UiThreadControl = new Control();
				// Forces the window handle to exist now; without a handle InvokeRequired reports
				// false on every thread and events would run on the raising thread.
				UiThreadControl.CreateControl();

				TheInstance = new LocalFileSystem();
			}
			return TheInstance;
		}

		/// <summary>
		/// Returns only a free folder name, not a full path. Example: if "New Folder" already
		/// exists under path, the loop tries "New Folder (2)", "New Folder (3)" and so on, and
		/// returns the first one for which Directory.Exists is false. Null for either argument
		/// gives null.
		/// </summary>
		public static string GetNewFolderName(string path, string prefer)
		{
			if ( path==null || prefer==null )
				return null;

			string line = Path.Combine(path, prefer);
			if ( !Directory.Exists(line) )
				return Path.GetFileName(line);
		
			// Numbering starts at 2, since the unnumbered name counts as the first.
			int i=2;
			
			do
			{
				line = Path.Combine(path, string.Format("{0} ({1})", prefer, i));

				if ( !Directory.Exists(line) )
					return Path.GetFileName(line);

				i++;
			} while( true );
		}

		/// <summary>
		/// Returns a trimmed name or null when it cannot be used. Examples: "  report.. " keeps its
		/// trailing space through the first TrimEnd, passes the checks and the final Trim gives
		/// "report"; ".cfg" is rejected for the leading dot; "a:b" is rejected for the colon; "   "
		/// trims to an empty string and is rejected by the length check.
		/// </summary>
		public static string NormalizeFileName(string name)
		{
			if ( name==null || name==string.Empty )
				return null;

			name = name.TrimStart();	//删除开始处的空格
			
			name = name.TrimEnd(new char[]{'.'});	//删除结尾处的"."
			if ( name.StartsWith(".") )				//不能以"."开头
				return null;
			
			// A backslash, slash, angle brackets, pipe, double quote, question mark, asterisk or
			// colon anywhere in the name rejects it.
			if ( name.IndexOfAny(@"\/<>|""?*:".ToCharArray())!=-1 )	//对于不允许出现的字符
				return null;
			
			// The second trim also removes spaces and dots that the earlier steps left, such as a
			// trailing space before a dot.
			name = name.Trim(new char[]{' ','.'});	//删除前后的空格和"."
			if ( name.Length <=0 )					//文件长度必须大于0
				return null;
			
			return name;
		}

		/// <summary>
		/// Shows the shell folder browser owned by the active window and returns the chosen
		/// file-system path, or an empty string when the dialog is cancelled or the chosen item has
		/// no file-system path.
		/// </summary>
		public static string SelectFolder(string InitPath)
		{
			BROWSEINFO bi = new BROWSEINFO();
			bi.lpfn=System.IntPtr.Zero;
			bi.lParam=System.IntPtr.Zero;

		    bi.lpszTitle = Res.FolderDlgTitle;
			bi.hwndOwner = GetActiveWindow();

            IntPtr pszPath = Marshal.AllocHGlobal(MAX_PATH);
            bi.pszDisplayName = pszPath;
            IntPtr pidl = IntPtr.Zero;
            
            pidl = SHBrowseForFolder(ref bi);
            // The display-name buffer is only needed while the dialog is open; the path is read
            // from the returned PIDL afterwards.
            Marshal.FreeHGlobal(pszPath);
            
            if (pidl == IntPtr.Zero)
            {
                return "";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(MAX_PATH);
            // A zero result means the selected item could not be converted to a file-system path.
            if (SHGetPathFromIDList(pidl, sb) == 0)
            {
                return "";
            }
            string Path = sb.ToString();
            return Path;
		}
		/// <summary>
		/// Resolves the path through the shell namespace and wraps the folder's own item; returns
		/// null when NameSpace cannot resolve the path.
		/// </summary>
		public static IFolderItem GetFolder(string path)
		{
            IShellFolder shellFolder = ShellDispatch.NameSpace(path);
            if (shellFolder == null)
            {
                return null;
            }
            return new LocalFolderItem(shellFolder.Self);
		}

		public static IFolderItem GetFolder(SpecialFolder folder)
		{
            IShellFolder shellFolder = ShellDispatch.NameSpace(folder);
            if (shellFolder == null)
            {
                return null;
            }
            return new LocalFolderItem(shellFolder.Self);
        }

		/// <summary>
		/// Parses the path relative to the Desktop namespace. The result is a folder item only when
		/// the shell reports a folder and a directory also exists on disk; every other parsed item,
		/// including shell folders without a directory, becomes a LocalFileItem. Returns null when
		/// parsing yields nothing.
		/// </summary>
		public static IFileItem GetFile(string path)
		{
            IShellFolder folder = ShellDispatch.NameSpace(SpecialFolder.Desktop);

            IShellItem item = folder.ParseName(path);
            if (item == null)
            {
                return null;
            }

            if (item.IsFolder && Directory.Exists(path))
            {
                return new LocalFolderItem(item);
            }
            return new LocalFileItem(item);
		}




        /// <summary>
        /// Shell namespace paths compared by exact string equality in CLSIDToSpecialFolder and the
        /// Is... helpers.
        /// </summary>
        private static readonly string MY_COMPUTER = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
        private static readonly string NETWORK_FOLDER = @"::{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}";
        private static readonly string CONTROL_PANNEL = @"::{26EE0668-A00A-44D7-9371-BEB064C98683}";
        private static readonly string CONTROL_PANNEL2 = @"::{5399E694-6CE5-4D6C-8FCE-1D8870FDCBA0}";
        private static readonly string RECYCKE_BIN = @"::{645FF040-5081-101B-9F08-00AA002F954E}";
        
        /// <summary>
        /// Maps a namespace path to a SpecialFolder; two different control panel paths both map to
        /// ControlPanel, and any other string, including a differently cased one, gives Unknown.
        /// </summary>
        public static SpecialFolder CLSIDToSpecialFolder(string clsid)
        {
            if (clsid == MY_COMPUTER)
            {
                return SpecialFolder.MyComputer;
            }
            else if (clsid == NETWORK_FOLDER)
            {
                return SpecialFolder.Network;
            }
            else if (clsid == CONTROL_PANNEL)
            {
                return SpecialFolder.ControlPanel;
            }
            else if (clsid == CONTROL_PANNEL2)
            {
                return SpecialFolder.ControlPanel;
            }
            else if (clsid == RECYCKE_BIN)
            {
                return SpecialFolder.RecycleBin;
            }
            else
            {
                return SpecialFolder.Unknown;
            }

        }

        /// <summary>
        /// False for any item that is not a LocalFileItem, whatever its path.
        /// </summary>
        public static bool IsFileSystem(IFileItem item)
        {
            return (item is LocalFileItem) && ((LocalFileItem)item).ShellItem.IsFileSystem;
        }
		
        /// <summary>
        /// Exact, case-sensitive comparison of the item's Path; item must not be null.
        /// </summary>
        public static bool IsMyComputer(IFileItem item)
        {
            // MY_COMPUTER = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
            return item.Path == LocalFileSystem.MY_COMPUTER;
        }

        public static bool IsControlPanel(IShellItem item)
        {
            // CONTROL_PANNEL = "::{26EE0668-A00A-44D7-9371-BEB064C98683}";
            return item.Path == CONTROL_PANNEL;
        }

        /// <summary>
        /// Same check as the IShellItem overload, for callers holding an IFileItem.
        /// </summary>
        public static bool IsControlPanel(IFileItem item)
        {
            // CONTROL_PANNEL = "::{26EE0668-A00A-44D7-9371-BEB064C98683}";
            return item.Path == CONTROL_PANNEL;
        }
        public static bool IsRecycleBin(IFileItem item)
        {
            // RECYCKE_BIN = "::{645FF040-5081-101B-9F08-00AA002F954E}";
            return item.Path == RECYCKE_BIN;
        }
        
		/// <summary>
		/// Negative sizes give the NA resource text. Up to 10 KB, details gives the exact byte
		/// count, otherwise the result is "1" KB for any non-zero size and "0" for zero. Larger
		/// sizes are scaled to KB, MB or GB, each upper bound inclusive. Example: 5,000,000 bytes
		/// exceeds 10240 and is at most 10485760, so it becomes 4882.8125 KB, shown as "4882.81 KB
		/// (5,000,000 Bytes)" with details and "4883 KB" without, unit text taken from resources.
		/// </summary>
		public static string FormatFileSize(long size, bool details)
		{
			if ( size < 0 )
				return Res.NA;
			
			float fsize = size;
			string unit = Res.Bytes;

			if ( fsize <= 10*1024 )
			{
				if ( details )
					return string.Format("{0:N0} {1}", size, Res.Bytes);
				else
					return string.Format("{0} {1}", size>0?1:0, Res.KBytes);
			}
			else if ( fsize > 10*1024 && fsize <= 10*1024*1024 )
			{
				fsize /= 1024;
				unit = Res.KBytes;
			}
			else if ( fsize > 10*1024*1024 && fsize <= (long)10*1024*1024*1024 )
			{
				fsize /= 1024*1024;
				unit = Res.MBytes;
			}
		    else
            {
				fsize /= 1024*1024*1024;
				unit = Res.GBytes;
            }
			
			if ( details )
				return string.Format("{0:F2} {1} ({2:N0} {3})", fsize, unit, size, Res.Bytes);
			else
				return string.Format("{0:F0} {1}", fsize, unit);
		}
	
		/// <summary>
		/// Asks the shell for the type name of a path or extension; an empty path is replaced by
		/// ".*". With USEFILEATTRIBUTES the shell uses the passed attribute instead of touching the
		/// file, so the path need not exist.
		/// </summary>
		public static string GetFileType(string path)
		{
			if ( path == string.Empty )
				path = ".*";

			SHFILEINFO shfi = new SHFILEINFO(true);
			int cbFileInfo = Marshal.SizeOf(shfi);
			SHGFI flags = SHGFI.TYPENAME | SHGFI.USEFILEATTRIBUTES;

			SHGetFileInfo(path, (uint)FileAttributes.Temporary, out shfi, (uint)cbFileInfo, flags);

			// A null type name from the call is returned as an empty string.
			if ( shfi.szTypeName != null )
				return shfi.szTypeName;

			return string.Empty;
		}

		/// <summary>
		/// Keeps trying random names under the temp folder until one can be created. Only a name
		/// clash leads to another attempt; any other failure is thrown to the caller.
		/// </summary>
		public static string GetTempFolderName()
		{
			string temppath = Path.GetTempPath();
			string tname;
			string tpath;
			
			do
			{
				// GetRandomFileName yields a random name under the temp path, so a clash with an
				// existing entry is rare.
				tname = Path.GetRandomFileName();
				tpath = Path.Combine(temppath, tname);
				
				try
				{
					Directory.CreateDirectory(tpath);
					
					return tpath;
				}
				catch
				{
				    // The attempt is retried only when something already exists at that path; any
				    // other failure is rethrown to the caller.
				    if ( !File.Exists(tpath) && !Directory.Exists(tpath) )
				        throw;
				    continue;
				}
				
			} while(true);
		}

		#region IFileSystem 成员
		/// <summary>
		/// Public member separate from the explicit interface Name; the two return different
		/// strings.
		/// </summary>
		public string Type
		{
			get
			{
				return "LocalFileSys";
			}
		}

		#endregion

		#region IFileSystem 成员
        event FileItemEventHandler IFileService.ItemRemoved
        {
            add { ItemRemoved += value; }
            remove { ItemRemoved -= value; }
        }

        event FileItemEventHandler IFileService.ItemCreated
        {
            add { ItemCreated += value; }
            remove { ItemCreated -= value; }
        }

        event FileItemEventHandler IFileService.ItemChanged
        {
            add { ItemChanged += value; }
            remove { ItemChanged -= value; }
        }

        /// <summary>
        /// Does nothing when there are no subscribers. Otherwise, from a worker thread the handlers
        /// run on the thread that owns UiThreadControl, and Control.Invoke blocks the caller until
        /// they finish; on that thread they run directly.
        /// </summary>
        internal void FireItemRemovedEvent(object sender, IFileItem item)
        {
            if (ItemRemoved != null)
            {
                if (UiThreadControl.InvokeRequired)
                    UiThreadControl.Invoke(ItemRemoved, sender, item);
                else
                    ItemRemoved(sender, item);
            }
        }
        /// <summary>
        /// Same marshalling rule as FireItemRemovedEvent, for ItemCreated.
        /// </summary>
        internal void FireItemCreatedEvent(object sender, IFileItem item)
        {
            if (ItemCreated != null)
            {
                if (UiThreadControl.InvokeRequired)
                    UiThreadControl.Invoke(ItemCreated, sender, item);
                else
                    ItemCreated(sender, item);
            }
        }
        /// <summary>
        /// Same marshalling rule as FireItemRemovedEvent, for ItemChanged.
        /// </summary>
        internal void FireItemChangedEvent(object sender, IFileItem item)
        {
            if (ItemChanged != null)
            {
                if (UiThreadControl.InvokeRequired)
                    UiThreadControl.Invoke(ItemChanged, sender, item);
                else
                    ItemChanged(sender, item);
            }
        }

		#endregion
    }
}
