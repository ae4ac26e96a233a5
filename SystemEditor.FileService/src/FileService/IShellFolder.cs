/*
 * COM dispatch interface for a shell folder. Items lists its contents as IShellItems, and
 * ParseName looks up one child by name as an IShellItem. CopyHere, MoveHere and NewFolder change
 * the folder's contents. ParentFolder lets a caller step up the tree, and Self lets it treat the
 * folder as an item. As with the other dispatch interfaces here, calls bind by DispId, not by
 * declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace SystemEditor.FileService
{
    [ComImport,
    Guid("F0D2D8EF-3890-11D2-BF8B-00C04FB93661"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IShellFolder
    {
        [DispId(0x60020001)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x00000001)]
        bool HaveToShowWebViewBarricade
        {
            get;
        }

        [DispId(0x60030001)]
        int OfflineStatus
        {
            get;
        }

        [DispId(0x60020002)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020003)]
        IShellFolder ParentFolder
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x60030000)]
        IShellItem Self
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x00000000)]
        string Title
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Both arguments are object and marshal as VARIANTs, so nothing is type-checked in managed
        /// code; a wrong value only fails inside the COM call, the same as for MoveHere and
        /// NewFolder's options.
        /// </summary>
        [DispId(0x60020008)]
        void CopyHere(object vItem, object vOptions);

        [DispId(0x60030004)]
        void DismissedWebViewBarricade();

        [DispId(0x60020009)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDetailsOf(object vItem, int iColumn);

        [DispId(0x60020004)]
        IShellItems Items();

        [DispId(0x60020007)]
        void MoveHere(object vItem, object vOptions);

        [DispId(0x60020006)]
        void NewFolder([MarshalAs(UnmanagedType.BStr)] string bName, object vOptions);

        [DispId(0x60020005)]
        IShellItem ParseName([MarshalAs(UnmanagedType.BStr)] string bName);

        [DispId(0x60030002)]
        void Synchronize();
    }
}
