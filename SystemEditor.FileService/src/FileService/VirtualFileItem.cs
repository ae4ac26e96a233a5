/*
 * Represents a file item that exists only in memory: every property is a plain field that callers
 * may set, and nothing is read from disk. Icons default at construction to the generic file icon
 * indexes from SystemImages. Open, Delete, Rename and Update throw NotSupportedException unless a
 * derived class overrides them, and HasChild is false.
 */
using System;
using System.IO;

namespace SystemEditor.FileService
{
	public class VirtualFileItem : IFileItem
	{
		// Information define
		protected IFileService m_service;
		protected IFolderItem m_Parent;

		// Delegation information
		protected object m_tag;

		// Properties
		protected bool m_isFolder;
		protected int m_Icon;
		protected int m_OpenedIcon;
		protected int m_LargeIcon;
		protected long m_Size;

		protected string m_Name;
		protected string m_Path;
		protected string m_Type;
		protected DateTime m_Date;
		protected AccessRight m_Access;

		/// <summary>
		/// Size, Type, ModifyDate and Permission keep their default values until set; Parent can
		/// only be given here.
		/// </summary>
		public VirtualFileItem(IFileService service, string name, string path, IFolderItem parent)
		{
			m_service = service;
			
			m_Name = name;
			m_Path = path;
			m_Parent = parent;

			// Closed and opened icons share the same small-list index, and LargeIcon indexes the
			// large list; all three become stale after SystemImages.DiscardImageCache.
			m_Icon = m_OpenedIcon = SystemImages.GetDefaultFileImageIndex(false);
			m_LargeIcon = SystemImages.GetDefaultFileImageIndex(true);
		}

		#region IFileItem 成员

		public IFileService Service
		{
			get { return m_service; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public string Path
		{
			get { return m_Path; }
			set { m_Path = value; }
		}

		public AccessRight Permission
		{
			get { return m_Access; }
			set { m_Access = value; }
		}

		public long Size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		public string Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public DateTime ModifyDate
		{
			get { return m_Date; }
			set { m_Date = value; }
		}

		public int Icon
		{
			get { return m_Icon; }
			set { m_Icon = value; }
		}

		public int OpenedIcon
		{
			get { return m_OpenedIcon; }
			set { m_OpenedIcon = value; }
		}

		public int LargeIcon
		{
			get { return m_LargeIcon; }
			set { m_LargeIcon = value; }
		}

		public IFolderItem Parent
		{
			get { return m_Parent; }
		}

		/// <summary>
		/// Reads m_isFolder, which stays false unless a derived class assigns it.
		/// </summary>
		public virtual bool IsFolder
		{
			get { return m_isFolder; }
		}

		public virtual bool HasChild
		{
			get { return false; }
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag=value; }
		}

		public virtual Stream Open(AccessMode mode)
		{
			throw new NotSupportedException();
		}

		public virtual bool Delete()
		{
			throw new NotSupportedException();
		}

		public virtual bool Rename(string newname)
		{
			throw new NotSupportedException();
		}

		public virtual void Update()
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
