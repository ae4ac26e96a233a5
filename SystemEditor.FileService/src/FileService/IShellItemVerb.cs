/*
 * COM dispatch interface for one command on a shell item, as handed out by IShellItemVerbs; Name
 * gives its label and DoIt runs it.
 */
using System;
using System.Runtime.InteropServices;

namespace SystemEditor.FileService
{
    [ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("08EC3E00-50B0-11CF-960C-0080C7F4EE85")]
    public interface IShellItemVerb
    {
        [DispId(0x60020000)]
        object Application
        {
            // Unlike the sibling interfaces, Application here is marshaled as Interface, not
            // IDispatch.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x00000000)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60020001)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020003)]
        void DoIt();
    }
}
