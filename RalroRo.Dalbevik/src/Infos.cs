namespace RalroRo.Dalbevik
{
	// The records a search answers with, one field per column of the server's reply.
	public class SystemFileInfo
	{
		public string FileId, FileName, UserId, PublishDate, FileSize;
	}

	public class FirmwareInfo
	{
		public string FileId, Version, Type, UserId, PublishDate, FileSize, FileExt;
	}

	public class TestResultInfo
	{
		public string FileId, FileName, WorkOrder, UserName, SystemFile, DeviceType, SerialNumber, FirmwareVersion,
			Location, SiteName, SiteAddress, CalibrationSite, CalibrationDate, Temperature, FileSize, TestDate, Guid;
	}

	public class SiteFileInfo
	{
		public string FileId, SiteName, SiteIdent, Address, LastUploadded, LastEditTime, LastEditUser, StructureType,
			Longitude, Latitude, MapNumber, PolePedNumber, RackNumber, RackSpace, ManufactureId, DeviceId, DeviceType,
			PowerSupply, SignalSrcSite, SaftyNotes, Comments;
	}

	// What a device tells the server about itself when it logs in.
	public class DeviceInfo
	{
		public string DeviceSerial, DeviceType, FirmwareVersion, HardwareVersion, FirstName, LastName, SystemFile,
			LastCalibration, UserOptions;
	}
}
