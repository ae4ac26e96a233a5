/*
 * Static front for one shared ApplicationDataFile: the getters only read from it, while the
 * setters write the change and then save the whole file before returning. The type path helpers
 * are static calls that never open the file.
 */
using System.IO;
using System.Windows.Forms;

namespace ObroTo
{
	/// <summary>
	/// The application's settings file: one ApplicationDataFile, Settings.xml in the user's
	/// application data folder. Every change is saved at once.
	/// </summary>
	public static class ApplicationSettings
	{
		private static ApplicationDataFile mFile;

		private static ApplicationDataFile File
		{
			get
			{
				// Made on first use, so the user data folder is resolved only when a setting is
				// first read or written.
				if (mFile == null)
					mFile = new ApplicationDataFile(Path.Combine(Application.LocalUserAppDataPath, "Settings.xml"));
				return mFile;
			}
		}

		public static string GetTypeXmlPath(System.Type type)
		{
			return ApplicationDataFile.GetTypeXmlPath(type);
		}

		public static string GetTypeXmlNodeName(System.Type type)
		{
			return ApplicationDataFile.GetTypeXmlNodeName(type);
		}

		public static object GetObject(object objectToFill, string strObjectPath)
		{
			return File.GetObject(objectToFill, strObjectPath);
		}

		public static void SetObject(string strObjectPath, object obj)
		{
			File.SetObject(strObjectPath, obj);
			File.Save();
		}

		public static string GetPropertyString(string name, string defaultValue)
		{
			return File.GetPropertyString(name, defaultValue);
		}

		public static void SetPropertyString(string name, string value)
		{
			File.SetPropertyString(name, value);
			File.Save();
		}
	}
}
