/*
 * Reads the machine's total physical memory through a WMI query and returns it in whole gigabytes,
 * or 0 when the query throws a ManagementException or no result parses as a number.
 */
using System;
using System.Management;

namespace PlayLauncher.DataStructures
{
public class GetMemory
{
    public static UInt32 DisplayTotalRam()
    {
        UInt32 totalMemory = 0;

        try
        {
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2",
                                           "SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");
            using ManagementObjectCollection results = searcher.Get();
            double bytes;
            foreach (ManagementObject item in results)
            {
                if (Double.TryParse(Convert.ToString(item["TotalPhysicalMemory"]), out bytes))
                {
                    // Divides by 1073741824. For example, 17179869184 bytes gives 16; Convert
                    // rounds a fraction to the nearest whole number, so 7.9 becomes 8.
                    totalMemory = Convert.ToUInt32(bytes / (1024 * 1024 * 1024));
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
