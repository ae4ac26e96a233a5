/*
 * Declares a native GetDiskFreeSpaceEx entry point from CoreeDll.dll, returning three byte counts
 * through out parameters.
 */
using System.Runtime.InteropServices;

namespace ObroTo.NativeAdapters
{
	public class MemoryManagement
	{
		/// <summary>
		/// SetLastError lets Marshal.GetLastWin32Error read the native error code after a call.
		/// </summary>
		[DllImport("CoreeDll.dll", SetLastError=true)]
		public static extern int GetDiskFreeSpaceEx(
			string DirectoryName,                 
			out ulong FreeBytesAvailable,         
			out ulong TotalNumberOfBytes,         
			out ulong TotalNumberOfFreeBytes);

		public MemoryManagement()
		{
		}
	}
}
