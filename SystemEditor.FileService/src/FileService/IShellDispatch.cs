/*
 * Declares a late-bound COM automation interface for a shell object, covering window arrangement,
 * dialogs and folder lookup. It is marked InterfaceIsIDispatch, so every call goes through
 * IDispatch using the member's DispId: declaration order does not matter, but each DispId must
 * match the COM object. NameSpace and BrowseForFolder return IShellFolder, which leads on to
 * IShellItems and IShellItem.
 */
using System;

using System.Runtime.InteropServices;

namespace SystemEditor.FileService
{
    [ComImport,
    Guid("D8F015C0-C278-11CE-A49E-444553540000"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IShellDispatch
    {
        [DispId(0x60020000)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(0x60020001)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Title is marshaled as a BSTR and RootFolder as a VARIANT, and the chosen folder comes
        /// back as an IShellFolder.
        /// </summary>
        [DispId(0x60020003)]
        IShellFolder BrowseForFolder(int Hwnd, [MarshalAs(UnmanagedType.BStr)] string Title, int Options, object RootFolder);

        [DispId(0x6002000A)]
        void CascadeWindows();

        [DispId(0x60020016)]
        void ControlPanelItem([MarshalAs(UnmanagedType.BStr)] string szDir);

        [DispId(0x6002000F)]
        void EjectPC();

        [DispId(0x60020006)]
        void Explore(object vDir);

        [DispId(0x60020009)]
        void FileRun();

        [DispId(0x60020014)]
        void FindComputer();

        [DispId(0x60020013)]
        void FindFiles();

        [DispId(0x60020012)]
        void Help();

        [DispId(0x60020007)]
        void MinimizeAll();

        /// <summary>
        /// vDir is an object, so it is marshaled as a VARIANT with no type check on the managed
        /// side; the returned IShellFolder is the entry point to that folder's items.
        /// </summary>
        [DispId(0x60020002)]
        IShellFolder NameSpace(object vDir);

        [DispId(0x60020005)]
        void Open(object vDir);

        [DispId(0x60020015)]
        void RefreshMenu();

        [DispId(0x60020010)]
        void SetTime();

        [DispId(0x6002000D)]
        void ShutdownWindows();

        [DispId(0x6002000E)]
        void Suspend();

        [DispId(0x6002000C)]
        void TileHorizontally();

        [DispId(0x6002000B)]
        void TileVertically();

        [DispId(0x60020011)]
        void TrayProperties();

        [DispId(0x60020008)]
        void UndoMinimizeALL();

        [DispId(0x60020004)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Windows();
    }
}
