/*
 * COM dispatch collection of IShellItemVerb objects returned by IShellItem.Verbs, which can be
 * read with Count and Item(index) or with foreach.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace SystemEditor.FileService
{
    [ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("1F8352C0-50B0-11CF-960C-0080C7F4EE85")]
    public interface IShellItemVerbs : IEnumerable
    {
        [DispId(0x60020001)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.Interface)]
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
        /// DispId -4 is the standard COM enumerator id, and new hides IEnumerable's member, so
        /// foreach over this type uses the COM object's enumerator.
        /// </summary>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        [DispId(0x60020003)]
        IShellItemVerb Item(object index);
    }
}
