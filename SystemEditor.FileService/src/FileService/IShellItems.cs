/*
 * COM dispatch collection of IShellItem objects returned by IShellFolder.Items, which can be read
 * with Count and Item(index) or with foreach.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace SystemEditor.FileService
{
    [ComImport,
    Guid("744129E0-CBE5-11CE-8350-444553540000"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IShellItems : IEnumerable
    {
        [DispId(0x60020001)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020000)]
        int Count { get; }

        [DispId(0x60020002)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// As in IShellItemVerbs, DispId -4 binds GetEnumerator to the COM enumerator, and that
        /// enumerator is what foreach walks.
        /// </summary>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        [DispId(0x60020003)]
        IShellItem Item(object index);
    }
}
