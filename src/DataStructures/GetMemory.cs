using System;
using System.Management;

namespace PlayLauncher.DataStructures
{
public class GetMemory
{
    public static UInt32 DisplayTotalRam()
    {
        UInt32 Myvar = 0;

        try
        {
            using ManagementObjectSearcher Showvariable = new ManagementObjectSearcher("root\\CIMV2",
                                           "SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");
            using ManagementObjectCollection Results = Showvariable.Get();
            double dOut;
            foreach (ManagementObject ShowMe in Results)
            {
                if (Double.TryParse(Convert.ToString(ShowMe["TotalPhysicalMemory"]), out dOut))
                {
                    // Convert.ToUInt32 rounds to the nearest whole number, so 8,386,510,848 bytes
                    // (about 7.81 GiB) gives 8.
                    Myvar = Convert.ToUInt32(dOut / (1024 * 1024 * 1024));
                    return Myvar;
                }
            }
        }
        catch (ManagementException mex)
        {
            Console.WriteLine(mex.Message);
        }
        // Zero means the query failed or returned nothing parsable.
        return Myvar;
    }
}
}
