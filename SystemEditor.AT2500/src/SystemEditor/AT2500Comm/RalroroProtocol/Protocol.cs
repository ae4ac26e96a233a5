namespace SystemEditor.AT2500Comm.RalroroProtocol
{
	public enum MessageTypes
	{
		None = 0,

		Ack = 1,
		Nack = 2,
		Logon = 3,
		Logoff = 4,

		// Measurement data messages:
		ImageSpectrum = 5,
		ControlSpectrum = 6,
		QAM = 7,
		DCP = 8,
		TDMA = 9,
		SMxTrace = 10,
		SMnTrace = 11,

		DM = 12,
		NI = 13,

		// Server commands:
		GeneralCommand = 20,	// Sub-command type is defined by @GeneralMessageTypes:.  Response type is also GeneralCommand
		NewTraceMessage = 25,

		XMLMessage = 50,

		RemoteTCPIPCommand = 79,
		SwitchCommand = 80,

		// Unsolicited messages from the server:
		Polling = 89,
		Monitoring = 90,
		SystemError = 91,
		DiskError = 92,
		SwitchError = 93,
		NewMode = 94,
		UpdateSofware = 95,
		Battlow = 96,
		ShutoffServer = 97,
		Trigger = 98,
		GetParamsSystem = 99,
	};

	/// <summary>
	/// These numbers go on the wire as the sub-type, so existing values must stay fixed.
	/// </summary>
	public enum GeneralMessageTypes
	{
		None = 0,
		GetSettings = 1,
		SetSettings = 2,	// No response
		Ping = 3,

		// Response is @GetFirmwareVersionResponse
		FirmwareVersion = 4,

		// Response is @GetDateTimeResponse
		GetDateTime = 5,
		// No response
		SetDateTime = 6,

		// Response is @GetHardwareInfoResponse
		GetHardwareConfig = 7,

		// Response is @GetTemperatureResponse
		GetTemperature = 8,

		/// <summary>
		/// Start, block and close steps of a file transfer; the device answers InitFileTransfer
		/// with an InitFileTransferResponse.
		/// </summary>
		InitFileTransfer = 9,
		FileTransfer = 10,
		CloseFileTransfer = 11,

		// Response is @GetServerInfoResponse
		GetServerInfo = 12,

		SyncRequest = 13,

		TextMessage = 14,

		RebootRequest = 15,

		GetConnectionInfo = 16,

		GetAlarmThreshold = 17,

		GetFileCRC32 = 18,

		ReloadChannelPlan = 19,

		GetDeviceList = 20,

		GetNodeNames = 21,

		RenameFile = 22,

		DeleteFile = 23,

		RemoteIPConfigCommit = 24,

		TransactionRequest = 25,
	};

	/// <summary>
	/// Values are bit patterns sent to the device, not sequential indices, so they must not be
	/// renumbered.
	/// </summary>
	public enum RebootTypes
	{
		RebootSystem = (int)0x55,
		RebootApplication = (int)0xAA,
		RebootNetwork = (int)0x88
	};
}
