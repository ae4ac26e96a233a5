/*
 * Shared argument, delegate, collection and enum types used by the document, file service and
 * option page contracts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
namespace SystemEditor
{
    public class BeforeSaveCancelArgs
    {
        /// <summary>
        /// A BeforeSaveHandler receives this object and can set Cancel or Path, which start as
        /// false and null.
        /// </summary>
        public bool Cancel = false;
        public string Path = null;
    }

    public delegate void BeforeSaveHandler(BeforeSaveCancelArgs e);
    public delegate void AfterSavedHandler();
    
    public class Documents : List<IDocument>
    {
        public Documents() : base() { }
    }

    public class TemplateInfo
    {
        public string Name;
        public string Description;
        public string Path;
    }

    /*
     * provide access-right
     */
    [Flags]
    public enum AccessRight
    {
        None = 0x0000,
        List = 0x0001,
        Read = 0x0002,
        Write = 0x0004,
        Append = 0x0008,
        Remove = 0x0010,
        Modify = 0x0020,
        /// <summary>
        /// All is 0x3F, the six rights below System, so System 0x40 is left out and a check against
        /// All does not cover it.
        /// </summary>
        All = List|Read|Write|Append|Remove|Modify,
        System = 0x0040,
    }

    /*
     * provide type of access mode 
     */
    [Flags]
    public enum AccessMode
    {
        Read = 1,
        Write = 2,
        /// <summary>
        /// ReadWrite equals Read | Write, so (mode &amp; AccessMode.Write) != 0 holds for both
        /// Write and ReadWrite.
        /// </summary>
        ReadWrite = 3,
    }
    
    [Flags]
    public enum OpenDocFlags {
        /// <summary>
        /// Normal is zero and means no flag is set; combine Template and Detect with | and test
        /// them with &amp;.
        /// </summary>
        Normal = 0,
        Template = 1,
        Detect = 2,
    }

    public delegate void ValidityEventHandler(object sender, ValidityEventArgs e);

    public class ValidityEventArgs : EventArgs
    {
        public bool Valid;
        public ValidityEventArgs(bool value) { Valid = value; }
    }

    public enum ServiceStatus
    {
        /// <summary>
        /// Disconnected comes first, so an unset ServiceStatus defaults to it.
        /// </summary>
        Disconnected,
        Connected,
    }

    public class ServiceStatusArgs : EventArgs
    {
        public ServiceStatus Status;
        public ServiceStatusArgs(ServiceStatus status)
        {
            Status = status;
        }
    }

    // status changed event handler
    public delegate void ServiceStatusHandler(object sender, ServiceStatusArgs e);
}
