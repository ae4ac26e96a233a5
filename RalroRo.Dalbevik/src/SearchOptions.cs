/*
 * Search criteria, one class per kind of record, each made only of public string fields that stay
 * null unless a caller sets them. Empty hands out a new instance on every read, so filling one in
 * never changes another caller's criteria. TestResult can also be seeded from a TestResultInfo
 * record to search for results like that one.
 */
namespace RalroRo.Dalbevik.SearchOptions
{
	/// <summary>
	/// What a search asks for; an empty or null field asks for anything. Comparable fields
	/// (dates, versions) may start with an operator such as ">=".
	/// </summary>
	public class SystemFile
	{
		public string FileName;
		public string Comment;
		public string WorkGroup;
		public string UploadTime;
		public string UserId;
		public string CaseSensitive;

		/// <summary>
		/// A new object per read, so a caller that sets fields on the result changes no shared
		/// instance.
		/// </summary>
		public static SystemFile Empty { get { return new SystemFile(); } }
	}

	public class Firmware
	{
		public string Type;
		public string Version;
		public string UploadTime;
		public string CaseSensitive;

		public static Firmware Empty { get { return new Firmware(); } }
	}

	public class TestResult
	{
		public string WorkOrder;
		public string UserName;
		public string Location;
		public string SerialNumber;
		public string DeviceType;
		public string Guid;
		public string SystemFile;
		public string SiteName;
		public string SiteAddress;
		public string CalibrationSite;
		public string TestDate;
		public string UploadTime;
		public string CaseSensitive;

		public TestResult()
		{
		}

		/// <summary>
		/// Copies the record's descriptive fields only; TestDate, UploadTime and CaseSensitive are
		/// not taken over and stay null, so a search built this way leaves them open. A null info
		/// throws NullReferenceException.
		/// </summary>
		public TestResult(TestResultInfo info)
		{
			WorkOrder = info.WorkOrder;
			UserName = info.UserName;
			Location = info.Location;
			SerialNumber = info.SerialNumber;
			DeviceType = info.DeviceType;
			Guid = info.Guid;
			SystemFile = info.SystemFile;
			SiteName = info.SiteName;
			SiteAddress = info.SiteAddress;
			CalibrationSite = info.CalibrationSite;
		}

		public static TestResult Empty { get { return new TestResult(); } }
	}

	public class SiteFile
	{
		public string SiteName;
		public string SiteIdent;
		public string Address;
		public string LastEditTime;
		public string LastEditUser;
		public string LastUploadded;
		public string StructureType;
		public string Longitude;
		public string Latitude;
		public string MapNumber;
		public string PolePedNumber;
		public string RackNumber;
		public string RackSpace;
		public string ManufactureId;
		public string DeviceId;
		public string DeviceType;
		public string SignalSrcSite;
		public string PowerSupply;
		public string SaftyNotes;
		public string Comments;
		public string CaseSensitive;

		public static SiteFile Empty { get { return new SiteFile(); } }
	}
}
