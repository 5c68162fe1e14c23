/*
 * Carries one PlayDesignerUsers row as text, plus an int ID and a Permissions object. Every other
 * property declared here is a string that starts empty, so numbers, flags and times stay text
 * until something converts them. UserType keeps Pricing, AX, PM and Active as int instead. The
 * hardware fields mirror HardwareCredentials, but the CPU field is CPU_ID here and CPUID there, so
 * copying between the two goes property by property.
 */
using PlayLauncher.Utilities;

namespace PlayLauncher.DataStructures
{
    /// <summary>
    /// One row of the PlayDesignerUsers table. The company, user name and BIOS fields come from
    /// BIOSdata.
    /// </summary>
    public class PlayDesignerUser : BIOSdata
    {
        private int _ID = 0;
        public int ID { get { return _ID; } set { _ID = value; } }
        private string _AccountNum = string.Empty;
        public string AccountNum { get { return _AccountNum; } set { _AccountNum = value; } }
        private string _Company_Abbrev = string.Empty;
        public string Company_Abbrev { get { return _Company_Abbrev; } set { _Company_Abbrev = value; } }
        private string _SerialNumber = string.Empty;
        public string SerialNumber { get { return _SerialNumber; } set { _SerialNumber = value; } }
        private string _Contact_ID = string.Empty;
        public string Contact_ID { get { return _Contact_ID; } set { _Contact_ID = value; } }
        private string _Email = string.Empty;
        public string Email { get { return _Email; } set { _Email = value; } }
        private string _Cypher = string.Empty;
        public string Cypher { get { return _Cypher; } set { _Cypher = value; } }
        private string _Department = string.Empty;
        public string Department { get { return _Department; } set { _Department = value; } }
        /// <summary>
        /// HardwareID, CPU_ID, HDD_Serial, HDD_Name and HDD_ID line up with HardwareCredentials.
        /// There HardwareID is CPUID followed by HDD_Serial, so a HardwareID built the same way
        /// changes when either the CPU or the volume serial changes.
        /// </summary>
        private string _HardwareID = string.Empty;
        public string HardwareID { get { return _HardwareID; } set { _HardwareID = value; } }
        private string _CPU_ID = string.Empty;
        public string CPU_ID { get { return _CPU_ID; } set { _CPU_ID = value; } }
        private string _CPU_Name = string.Empty;
        public string CPU_Name { get { return _CPU_Name; } set { _CPU_Name = value; } }
        private string _CPU_Family = string.Empty;
        public string CPU_Family { get { return _CPU_Family; } set { _CPU_Family = value; } }
        /// <summary>
        /// CPU_Cores, CPU_Score, HDD_Space and SystemMemory are text even though they hold numbers,
        /// so they have to be parsed before they are compared: as strings, "16" sorts before "8".
        /// </summary>
        private string _CPU_Cores = string.Empty;
        public string CPU_Cores { get { return _CPU_Cores; } set { _CPU_Cores = value; } }
        private string _CPU_Score = string.Empty;
        public string CPU_Score { get { return _CPU_Score; } set { _CPU_Score = value; } }
        private string _HDD_Serial = string.Empty;
        public string HDD_Serial { get { return _HDD_Serial; } set { _HDD_Serial = value; } }
        private string _HDD_Name = string.Empty;
        public string HDD_Name { get { return _HDD_Name; } set { _HDD_Name = value; } }
        private string _HDD_Space = string.Empty;
        public string HDD_Space { get { return _HDD_Space; } set { _HDD_Space = value; } }
        private string _HDD_ID = string.Empty;
        public string HDD_ID { get { return _HDD_ID; } set { _HDD_ID = value; } }
        private string _SystemMemory = string.Empty;
        public string SystemMemory { get { return _SystemMemory; } set { _SystemMemory = value; } }
        private string _UserLibrary = string.Empty;
        public string UserLibrary { get { return _UserLibrary; } set { _UserLibrary = value; } }
        private string _UserFeatures = string.Empty;
        public string UserFeatures { get { return _UserFeatures; } set { _UserFeatures = value; } }
        private string _UserClass = string.Empty;
        public string UserClass { get { return _UserClass; } set { _UserClass = value; } }
        private string _UserType = string.Empty;
        public string UserType { get { return _UserType; } set { _UserType = value; } }
        /// <summary>
        /// UserType and TrueUserType are stored apart, and nothing here keeps them in step.
        /// </summary>
        private string _TrueUserType = string.Empty;
        public string TrueUserType { get { return _TrueUserType; } set { _TrueUserType = value; } }
        private string _RegNumber = string.Empty;
        public string RegNumber { get { return _RegNumber; } set { _RegNumber = value; } }
        /// <summary>
        /// Kept as text. Utilities.ConvertVersionToInt turns it into a number from its digits, so
        /// "1.7.4.7.8" gives 17478.
        /// </summary>
        private string _Version = string.Empty;
        public string Version { get { return _Version; } set { _Version = value; } }
        /// <summary>
        /// Both timestamps are text. StringUtilities.ConvertStringToDateTime reads them as US dates
        /// and gives DateTime.MinValue for text that is no date, including the empty default.
        /// </summary>
        private string _TimeStamp = string.Empty;
        public string TimeStamp { get { return _TimeStamp; } set { _TimeStamp = value; } }
        private string _ActivityTimeStamp = string.Empty;
        public string ActivityTimeStamp { get { return _ActivityTimeStamp; } set { _ActivityTimeStamp = value; } }
        private string _PriceAdjustment = string.Empty;
        public string PriceAdjustment { get { return _PriceAdjustment; } set { _PriceAdjustment = value; } }
        /// <summary>
        /// Pricing, Active, AX and PM are text here but int in UserType, so moving a row across
        /// needs a conversion, and int.Parse throws on the empty default.
        /// </summary>
        private string _Pricing = string.Empty;
        public string Pricing { get { return _Pricing; } set { _Pricing = value; } }
        private string _Active = string.Empty;
        public string Active { get { return _Active; } set { _Active = value; } }
        private string _AX = string.Empty;
        public string AX { get { return _AX; } set { _AX = value; } }
        private string _PM = string.Empty;
        public string PM { get { return _PM; } set { _PM = value; } }
        /// <summary>
        /// Starts as an empty PlayDesignerPermissions, never null, so flags can be read before any
        /// are assigned.
        /// </summary>
        private PlayDesignerPermissions _Permissions = new PlayDesignerPermissions();
        public PlayDesignerPermissions Permissions { get { return _Permissions; } set { _Permissions = value; } }
    }
}
