using System;
using System.Runtime.InteropServices;//Needed for DllImport
using System.Reflection;
using System.Text;
using System.IO;	


namespace ObroTo
{
	/// <summary>
	/// Summary description for AvPaths.
	/// </summary>
	public class AvPaths
	{
		[DllImport("KERNEL32.DLL", SetLastError=true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern int GetModuleFileName(IntPtr hmodule, byte[] path, int pathlen);


		public static string GetApplicationPathFromCurrentModule()
		{
			// Directory of the executing assembly's first module, without a trailing separator,
			// unlike GetApplicationPath.
			string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			return path;
		}

		/// <summary>
		/// Remove the last Path Leg
		/// E.g: "C:\\mydir1\\mydir2\\" => "C:\\mydir1\\"
		/// If a directory separator char is on the end of the path it is removed before.
		/// </summary>
		/// <param name="path">The valid directory path, must end with a directory separator char (excpet single leg path)</param>
		/// <returns>A valid directory path, the last path leg removed and replaced with a directory separator char</returns>
		public static string RemoveLastPathLeg(string path)
		{
			char[] intCharMyPath = {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar};
			int index;
			
			//If last char is a dir separator, remove it before continuing (ex: and required to be valid path : C:\\mydir\\. )
			index = path.LastIndexOfAny(intCharMyPath);
			if (index == path.Length - 1)
			{
				// The trailing separator is dropped first so the search finds the one before the
				// last leg: "C:\\a\\b\\" becomes "C:\\a\\b", then "C:\\a\\".
				path = path.Substring(0, path.Length - 1);
				index = path.LastIndexOfAny(intCharMyPath);
			}

			//Remove last leg if it isn't the hard disk
			if (index > 0)
			{
				// Only reached when a separator lies past index 0. "C:\\" instead returns "C:"
				// without a separator.
				path = path.Substring(0,index)+Path.DirectorySeparatorChar;
			}

			return path;
		}

		public static string GetApplicationPath()
		{
			string strModule = string.Empty;
			char[] AltDirectorySeparatorChar = {Path.DirectorySeparatorChar,Path.AltDirectorySeparatorChar};

			byte[] path = new byte[1024];
			// The length is given in UTF-16 characters, so 1024 bytes hold 512.
			int l = path.Length / 2;
			GetModuleFileName(IntPtr.Zero, path, l);
			strModule = Encoding.Unicode.GetString(path);
			// Cuts after the last separator, keeping it.
			strModule = strModule.Substring(0,strModule.LastIndexOfAny(AltDirectorySeparatorChar)+1);
			return strModule;
		}
	}
}
