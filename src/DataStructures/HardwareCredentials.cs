/*
 * Holds the identity of this machine: CPU and volume identifiers, plus the BIOS fields inherited
 * from BIOSdata. Hardware.GetPlayDesignerCredentials sets each field declared here.
 */
using PlayLauncher.Utilities;

namespace PlayLauncher.DataStructures
{
    /// <summary>
    /// What this machine is known by in the PlayDesignerUsers table.
    /// </summary>
    public class HardwareCredentials : BIOSdata
    {
        /// <summary>
        /// Hardware builds this as CPUID followed directly by HDD_Serial, with no separator, so an
        /// empty CPUID leaves just the serial.
        /// </summary>
        private string _HardwareID = string.Empty;
        public string HardwareID { get { return _HardwareID; } set { _HardwareID = value; } }
        private string _CPUID = string.Empty;
        public string CPUID { get { return _CPUID; } set { _CPUID = value; } }
        private string _HDD_Name = string.Empty;
        public string HDD_Name { get { return _HDD_Name; } set { _HDD_Name = value; } }
        private string _HDD_Serial = string.Empty;
        public string HDD_Serial { get { return _HDD_Serial; } set { _HDD_Serial = value; } }
        private string _HDD_ID = string.Empty;
        public string HDD_ID { get { return _HDD_ID; } set { _HDD_ID = value; } }
    }
}
