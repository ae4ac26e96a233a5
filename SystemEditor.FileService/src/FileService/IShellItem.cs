/*
 * COM dispatch interface for one shell item, either a file or a folder. Read-only flags tell what
 * kind of item it is, and Path, Size and Type describe it. Name and ModifyDate are the only
 * properties with setters. Verbs lists the item's commands as IShellItemVerbs, and InvokeVerb or
 * InvokeVerbEx runs a verb that is passed as a VARIANT.
 */
using System;

using System.Runtime.InteropServices;

namespace SystemEditor.FileService
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("EDC817AA-92B8-11D1-B075-00C04FC33AA5")]    
    public interface IShellItem
    {
        [DispId(0x60020000)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020006)]
        object GetFolder
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020005)]
        object GetLink
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x6002000A)]
        bool IsBrowsable
        {
            get;
        }

        [DispId(0x60020009)]
        bool IsFileSystem
        {
            get;
        }

        [DispId(0x60020008)]
        bool IsFolder
        {
            get;
        }

        [DispId(0x60020007)]
        bool IsLink
        {
            get;
        }

        /// <summary>
        /// Both accessors are declared, so an assignment here is sent to the COM object through
        /// IDispatch, not kept locally.
        /// </summary>
        [DispId(0x6002000B)]
        DateTime ModifyDate
        {
            get;
            set;
        }

        /// <summary>
        /// Settable as well; the new name is marshaled as a BSTR, the same as the getter's result.
        /// </summary>
        [DispId(0x00000000)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x60020001)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020004)]
        string Path
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x6002000D)]
        int Size
        {
            get;
        }

        [DispId(0x6002000E)]
        string Type
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60030001)]
        object ExtendedProperty(string bstrPropName);

        [DispId(0x60020010)]
        void InvokeVerb(object vVerb);

        /// <summary>
        /// Same as InvokeVerb, plus vArgs, another untyped VARIANT that is handed to the verb.
        /// </summary>
        [DispId(0x60030000)]
        void InvokeVerbEx(object vVerb, object vArgs);

        [DispId(0x6002000F)]
        IShellItemVerbs Verbs();
    }
}
