/*
 * PDU holds a single process-wide user object, built once by the static readonly _Instance field
 * when the type initializes; the private constructor stops other code from creating more. Clone
 * overwrites that one object's base-user properties with values read from another
 * PlayDesignerUser, one assignment per property. Settings that only PlayDesignerUserExt declares,
 * such as DevUser, DistAdminUser and the table names, are not touched by Clone and keep whatever
 * values they already had.
 */
namespace PlayLauncher.DataStructures
{
    internal class PDU : PlayDesignerUserExt
    {
        
        /// <summary>
        /// The constructor is private, so _Instance is the only PDU that can exist and every caller
        /// shares it.
        /// </summary>
        private PDU()
        {
        }
        /// <summary>
        /// Always returns the same object, and never null, because _Instance is assigned during
        /// type initialization before this getter can run.
        /// </summary>
        public static PDU Instance
        {
            get
            {
                return _Instance;
            }
        }
        /// <summary>
        /// A later call replaces every property listed here, so the instance always reflects the
        /// last user passed in. A null user throws NullReferenceException on the first read, and no
        /// property has changed at that point. Dev will then compare the new User_Name with the
        /// DevUser value that was set earlier, because DevUser is not copied.
        /// </summary>
        static public void Clone(PlayDesignerUser user)
        {
            Instance.BIOS_Caption = user.BIOS_Caption;
            Instance.BIOS_Caption = user.BIOS_Caption;
            Instance.BIOS_Maker = user.BIOS_Maker;
            Instance.BIOS_ID = user.BIOS_ID;
            Instance.SystemMemory = user.SystemMemory;
            Instance.UserClass = user.UserClass;
            Instance.UserLibrary = user.UserLibrary;
            Instance.UserFeatures = user.UserFeatures;
            Instance.UserType = user.UserType;
            Instance.TrueUserType = user.TrueUserType;
            Instance.RegNumber = user.RegNumber;
            Instance.PriceAdjustment = user.PriceAdjustment;
            Instance.Pricing = user.Pricing;
            Instance.Active = user.Active;
            Instance.AX = user.AX;
            Instance.PM = user.PM;
            Instance.Permissions = user.Permissions;
            Instance.Version = user.Version;
            Instance.BIOS_Serial = user.BIOS_Serial;
            Instance.BIOS_SM = user.BIOS_SM;
            Instance.HDD_ID = user.HDD_ID;
            Instance.HDD_Space = user.HDD_Space;
            Instance.ID = user.ID;
            Instance.Company_Name = user.Company_Name;
            Instance.AccountNum = user.AccountNum;
            Instance.Contact_ID = user.Contact_ID;
            Instance.Company_Abbrev = user.Company_Abbrev;
            Instance.SerialNumber = user.SerialNumber;
            Instance.User_Name = user.User_Name;
            Instance.Email = user.Email;
            Instance.TimeStamp = user.TimeStamp;
            Instance.Cypher = user.Cypher;
            Instance.HardwareID = user.HardwareID;
            Instance.CPU_Name = user.CPU_Name;
            Instance.CPU_Family = user.CPU_Family;
            Instance.CPU_Cores = user.CPU_Cores;
            Instance.CPU_Score = user.CPU_Score;
            Instance.CPU_ID = user.CPU_ID;
            Instance.HDD_Serial = user.HDD_Serial;
            Instance.HDD_Name = user.HDD_Name;
            Instance.Department = user.Department;
            Instance.ActivityTimeStamp = user.ActivityTimeStamp;
        }
        /// <summary>
        /// This runs once at type initialization. The PDU constructor also runs the instance
        /// initializers, such as BinariesPath, at that moment.
        /// </summary>
        private static readonly PDU _Instance = new PDU();
    }
}
