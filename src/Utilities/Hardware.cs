/*
 * Queries WMI in root\CIMV2 through one helper, Read, which returns the named properties of the
 * first object found and leaves empty text for anything it cannot read. GetPlayDesignerCredentials
 * chains two associator queries, from drive letter to partition and from partition to physical
 * disk, to get the disk's serial. It also joins the CPU's ProcessorId with the volume serial into
 * HardwareID. The other methods format disk and CPU values as "Name=value; " text.
 */
using System;
using System.Management;
using PlayLauncher.DataStructures;

namespace PlayLauncher.Utilities
{
	/// <summary>
	/// Reads this machine through WMI. The credentials identify the machine to the
	/// PlayDesignerUsers table, so they come from the machine alone.
	/// </summary>
	public static class Hardware
	{
		/// <summary>
		/// drive is a bare letter: "C" makes the query match DeviceID 'C:'.
		/// </summary>
		public static string getVolumeName(string drive)
		{
			return Read($"SELECT VolumeName FROM Win32_LogicalDisk WHERE DeviceID = '{drive}:'", "VolumeName")[0];
		}

		public static string getHDDInfo(string drive)
		{
			string[] disk = Read($"SELECT VolumeName, VolumeSerialNumber, Size FROM Win32_LogicalDisk WHERE DeviceID = '{drive}:'", "VolumeName", "VolumeSerialNumber", "Size");
			return $"VolumeName={disk[0]}; VolumeSerialNumber={disk[1]}; Size={disk[2]}";
		}

		public static string getCPUInfo()
		{
			string[] cpu = Read("SELECT Name, ProcessorId FROM Win32_Processor", "Name", "ProcessorId");
			return $"Name={cpu[0]}; ProcessorId={cpu[1]}";
		}

		public static HardwareCredentials GetPlayDesignerCredentials(string drive)
		{
			string[] disk = Read($"SELECT VolumeName, VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = '{drive}:'", "VolumeName", "VolumeSerialNumber");
			// The partition's DeviceID found here is the starting point of the disk query below.
			// If no partition is found it stays empty, and the second associator query has nothing
			// to start from.
			string partition = Read($"ASSOCIATORS OF {{Win32_LogicalDisk.DeviceID='{drive}:'}} WHERE AssocClass = Win32_LogicalDiskToPartition", "DeviceID")[0];
			string[] bios = Read("SELECT SerialNumber, Caption, Manufacturer, SMBIOSBIOSVersion FROM Win32_BIOS", "SerialNumber", "Caption", "Manufacturer", "SMBIOSBIOSVersion");

			HardwareCredentials credentials = new HardwareCredentials();
			credentials.CPUID = Read("SELECT ProcessorId FROM Win32_Processor", "ProcessorId")[0];
			credentials.HDD_Name = disk[0];
			credentials.HDD_Serial = disk[1];
			credentials.HDD_ID = Read($"ASSOCIATORS OF {{Win32_DiskPartition.DeviceID='{partition}'}} WHERE AssocClass = Win32_DiskDriveToDiskPartition", "SerialNumber")[0];
			credentials.BIOS_Serial = bios[0];
			credentials.BIOS_Caption = bios[1];
			credentials.BIOS_Maker = bios[2];
			credentials.BIOS_SM = bios[3];
			// An empty CPUID leaves HardwareID as the volume serial alone.
			credentials.HardwareID = $"{credentials.CPUID}{credentials.HDD_Serial}";
			return credentials;
		}

		/// <summary>
		/// The given properties of the first object that the query finds; a value that cannot be
		/// read stays empty.
		/// </summary>
		private static string[] Read(string query, params string[] properties)
		{
			string[] values = new string[properties.Length];
			// Filled first so that a failed query or an empty result returns empty strings rather
			// than nulls.
			Array.Fill(values, string.Empty);

			try
			{
				var searcher = new ManagementObjectSearcher("root\\CIMV2", query);
				foreach (ManagementObject item in searcher.Get())
				{
					for (int i = 0; i < properties.Length; i++)
						values[i] = Convert.ToString(item[properties[i]]).Trim();
					// Only the first object counts, so on a machine with two processors the first
					// one's values are used.
					break;
				}
			}
			catch (ManagementException mex)
			{
				// Only ManagementException is caught; the message is printed and the method still
				// returns the defaults.
				Console.WriteLine(mex.Message);
			}
			return values;
		}
	}
}
