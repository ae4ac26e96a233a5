/*
 * Interop types whose sequential layout keeps fields in declared order for native memory;
 * NmIPAddress starts with an Nmhdr, so one pointer can be read as either.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Permissions;

namespace SystemEditor.Controls
{
	public enum IPField
	{
		OctetOne,
		OctetTwo,
		OctetThree,
		OctetFour
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct Nmhdr
	{
		public IntPtr HWndFrom;
		public IntPtr IdFrom;
		public int Code;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct InitCommonControlsEX
	{
		public int Size;
		public int Icc;
	}
    
	[StructLayout(LayoutKind.Sequential)]
	public struct NmIPAddress
	{
		public Nmhdr Hdr;
		public int Field;
		public int Value;
	}
}
