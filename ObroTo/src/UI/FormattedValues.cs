namespace ObroTo.UI
{
	public class FormattedValues
	{
		public static string GetFileSizeString(ulong fileSize)
		{
			// Rounds up to whole KB, e.g. 1 byte gives "1 KB", 1025 bytes gives "2 KB" and 0 gives
			// "0 KB".
			ulong size = ((fileSize + 1024 - 1) / 1024); // size in KB, rounded up.
			return string.Format("{0:N0} KB", size);
		}
	}
}
