/*
 * Reads values from an INI file through the Windows kernel32 profile functions. The constructor
 * stores the path, ReadString fetches one key's value, and ReadSection returns a section's entries
 * as separate strings.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SystemEditor.SystemFile{
	public class IniFile{
		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileSection",
			CallingConvention = CallingConvention.Winapi)]
		private static extern int GetPrivateProfileSection(string section, IntPtr lpReturnedString, int nSize,
			string lpFileName); 

		private string fileName;

		public IniFile(string fileName)	{
			this.fileName = fileName;
		}

		public string ReadString(string section, string key){  
			StringBuilder temp = new StringBuilder(255);
			// A missing key yields the empty default, and values longer than 254 characters come
			// back truncated.
			int i = GetPrivateProfileString(section, key, "", temp, 255, fileName);
			return temp.ToString();
			
		}

		public string[] ReadSection(string section) {
			StringBuilder retVal = new StringBuilder();
			var returned = Marshal.AllocCoTaskMem(2048);
			try {
				int bytes = GetPrivateProfileSection(section, returned, 2048, fileName);
				// Stopping at bytes - 1 skips the last entry's null, so Split adds no trailing
				// empty element: "a=1\0b=2\0" with bytes 8 gives ["a=1","b=2"].
				for (var i = 0; i < bytes - 1; i++) {
					retVal.Append((char) Marshal.ReadByte(returned, i));
				}
			}
			finally {
				Marshal.FreeCoTaskMem(returned);
			}
			var values = retVal.ToString();
			return (values.Split('\0'));
		}
	}
}
