/*
 * Contract for device entries keyed by index: test existence, allocate a new index from a
 * configuration set, update name, address and port, delete.
 */
namespace ObroTo.Xml
{
	/// <summary>
	/// Summary description for IAvDeviceSaver.
	/// </summary>
	public interface IAvDeviceSaver
	{
		bool DeviceExists(uint uiDeviceIndex, AvDeviceConfigurations devices);
		uint CreateNewDeviceIndex(AvDeviceConfigurations devices);
		bool UpdateDeviceEntry(uint uiDeviceIndex, string strDeviceName, string strAddress, ushort uiPort);
		bool DeleteDevice(uint uiDeviceIndex);
	}
}
