using System;
using System.Management;

namespace PlayLauncher.Utilities
{
	public class GetMemory
	{
		//1 GB = 1.073741824E+09 bytes
		//otherwise 7.99 GB will often display as 8 GB
		//some utilities divide by 1.074E+09 to get an approximation.
		//thus, 7.99 re-calcs to 8.003013
        public static uint DisplayTotalRam()
		{
			uint totalMemory = 0;

			try
			{
				using var searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");
				using ManagementObjectCollection results = searcher.Get();
				foreach (ManagementObject item in results)
				{
					double bytes;
					if (double.TryParse((Convert.ToString(item["TotalPhysicalMemory"])), out bytes))
					{
						totalMemory = (Convert.ToUInt32((bytes / 1.073741824E+009)));
						return totalMemory;
					}
				}
			}
			catch (ManagementException mex)
			{
				Console.WriteLine(mex.Message);
			}
			return totalMemory;
		}
	}
}
