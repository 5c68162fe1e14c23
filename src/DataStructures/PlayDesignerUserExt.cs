/*
 * PlayDesignerUserExt adds application settings to PlayDesignerUser: shared file-share paths and
 * CSV names, database table names, XML file names and UI flags. The static properties and the
 * public static field PDA_TableName are shared across the whole process. Many instance properties,
 * such as subAssemTable, FGD_TableName, the Announcements tables, UserTable, RepeatTime and
 * DebugBeep, are also backed by static fields, so assigning one through any instance changes the
 * value every instance reads. The rest, such as PDMTableName, BinariesPath and XMLFilenames,
 * belong to each object. Dev is the only derived value and is computed from User_Name and DevUser
 * on each read.
 */
using System;
using System.Collections.Generic;

namespace PlayLauncher.DataStructures
{
    public class PlayDesignerUserExt : PlayDesignerUser
    {
        /// <summary>
        /// This is read once when the type initializes. Assigning the property later does not
        /// update BinariesPath on objects that already exist.
        /// </summary>
        private static string _LocalApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// The escaped string starts with two backslashes and ends with one, which makes it a UNC
        /// folder path with a trailing separator. The customer path below follows the same form.
        /// </summary>
        private static string _ZalviRiaItemsSyncPath = "\\\\fileserver.example\\files\\Apps\\AX2012\\PCSItemSync\\";
        private static string _ZalviRiaCustSyncPath = "\\\\fileserver.example\\files\\Apps\\AX2012\\PCSCustomerSync\\";
        private static string _ItemCSV = "ItemsSyncs.csv";
        private static string _CustCSV = "CustSyncs.csv";
        /// <summary>
        /// These setters replace the value for the whole process, not for a single user object.
        /// </summary>
        static public string LocalApplicationDataPath { get { return _LocalApplicationDataPath; } set { _LocalApplicationDataPath = value; } }
        static public string ZalviRiaItemsSyncPath { get { return _ZalviRiaItemsSyncPath; } set { _ZalviRiaItemsSyncPath = value; } }
        static public string ZalviRiaCustSyncPath { get { return _ZalviRiaCustSyncPath; } set { _ZalviRiaCustSyncPath = value; } }
        static public string ItemCSV { get { return _ItemCSV; } set { _ItemCSV = value; } }
        static public string CustCSV { get { return _CustCSV; } set { _CustCSV = value; } }

        //Dev User Stuff
        private string _DevUser = string.Empty;
        public string DevUser { get { return _DevUser; } set { _DevUser = value; } }
        /// <summary>
        /// The comparison is ordinal string equality. With the default empty DevUser, Dev is true
        /// only when User_Name is also an empty string. A null User_Name compared with an empty
        /// DevUser gives false.
        /// </summary>
        public bool Dev { get { if(User_Name == DevUser) return true; return false; } }

        //Admin
        private bool _DistAdminUser = false;
        public bool DistAdminUser { get { return _DistAdminUser; } set { _DistAdminUser = value; } }

        //New Site Plan
        private bool _UseNewSitePlan = false;
        public bool UseNewSitePlan { get { return _UseNewSitePlan; } set { _UseNewSitePlan = value; } }

        //Binaries Path for Printing...
        private string _BinariesPath = LocalApplicationDataPath + "\\PlayDesigner\\BINARIES\\";
        /// <summary>
        /// The default is built from LocalApplicationDataPath when each object is constructed. If
        /// that path is C:\X, this gives C:\X\PlayDesigner\BINARIES\ with a trailing separator.
        /// </summary>
        public string BinariesPath { get { return _BinariesPath; } set { _BinariesPath = value; } }

        ////Pricing DB Tables...
        private string _PlayDesignerPricingTable = "PlayDesignerPricing";
        /// <summary>
        /// This backing field is per instance, unlike the static-backed table names that follow.
        /// </summary>
        public string PlayDesignerPricingTable { get { return _PlayDesignerPricingTable; } set { _PlayDesignerPricingTable = value; } }

        //Manual Export
        private static string _subAssemTable = "PlayDesignerSubAssemblies.Test";
        /// <summary>
        /// The backing field is static. For example, setting PDU.Instance.subAssemTable to "X"
        /// makes every other PlayDesignerUserExt, including new ones, return "X". subCompTable
        /// behaves the same way.
        /// </summary>
        public string subAssemTable { get { return _subAssemTable; } set { _subAssemTable = value; } }
        private static string _subCompTable = "PlayDesignerSubComponents.Test";
        public string subCompTable { get { return _subCompTable; } set { _subCompTable = value; } }

        //Freight Group DB Table...
        private static string _FGD_TableName = "FreightGroupData";
        public string FGD_TableName { get { return _FGD_TableName; } set { _FGD_TableName = value; } }

        //Announcements
        private static string _AnnouncementsTable = "Announcements";
        public string AnnouncementsTable { get { return _AnnouncementsTable; } set { _AnnouncementsTable = value; } }
        private static string _AnnouncementsSubTable = "Announcements_Subdata";
        public string AnnouncementsSubTable { get { return _AnnouncementsSubTable; } set { _AnnouncementsSubTable = value; } }
        private static string _AnnouncementsArchiveTable = "Announcements.Archive";
        public string AnnouncementsArchiveTable { get { return _AnnouncementsArchiveTable; } set { _AnnouncementsArchiveTable = value; } }
        private static string _AnnouncementsSubArchiveTable = "Announcements_Sub.Archive";
        public string AnnouncementsSubArchiveTable { get { return _AnnouncementsSubArchiveTable; } set { _AnnouncementsSubArchiveTable = value; } }

        //DistributorContactList...
        private static string _DistributorContactsTable = "DistributorContacts";
        /// <summary>
        /// These have no setter, so the two distributor table names can only change through their
        /// private static fields.
        /// </summary>
        public string DistributorContactsTable { get { return _DistributorContactsTable; } }
        private static string _DistributorCompaniesTable = "DistributorCompanies";
        public string DistributorCompaniesTable { get { return _DistributorCompaniesTable; } }

        //PDM DB Tables and Reference Paths...
        private string _PDMTableName = "Purchases";
        public string PDMTableName { get { return _PDMTableName; } set { _PDMTableName = value; } }
        private string _VaultTableName = "PurchaseVault";
        public string VaultTableName { get { return _VaultTableName; } set { _VaultTableName = value; } }
        private string _RevTableName = "PurchaseVault.Revisions";
        public string RevTableName { get { return _RevTableName; } set { _RevTableName = value; } }
        private string _PDUsersTableName = "PlayDesignerUsers";
        /// <summary>
        /// This property and UserTable both default to "PlayDesignerUsers" but are stored
        /// separately. Assigning one does not change the other, and UserTable is static-backed
        /// while this one is per instance.
        /// </summary>
        public string PDUsersTableName { get { return _PDUsersTableName; } set { _PDUsersTableName = value; } }
        /// <summary>
        /// This is a plain public static field, not a property, so any code can reassign it
        /// directly.
        /// </summary>
        static public string PDA_TableName = "PlayDesignerApplication";

        //AXData Table
        private static string _UserTable = "PlayDesignerUsers";
        public string UserTable { get { return _UserTable; } set { _UserTable = value; } }

        //.XML File Names...
        private Dictionary<string, string> _XMLFilenames = new Dictionary<string, string>()
                                                            { { "ComponentData", "ComponentData.xml" },
                                                              { "FillerData", "FillerData.xml" },
                                                              { "ColorData", "ColorData.xml" },
                                                              { "MateTypeRules", "MateTypeRules.xml" },
                                                              { "ReplacementLog", "ReplacementLog.xml" },
                                                              { "RevisionNotes", "RevisionNotes.xml" },
                                                              { "CustomData", "CustomData.xml" },
                                                              { "RotoData", "RotoData.xml" },
                                                              { "AXData", "AXData.xml" }
                                                            };
        /// <summary>
        /// Each object gets its own dictionary, keyed by short names such as "AXData". The indexer
        /// throws KeyNotFoundException for a key that is not present. The setter replaces the whole
        /// dictionary and accepts null, and after a null assignment any lookup throws.
        /// </summary>
        public Dictionary<string, string> XMLFilenames { get { return _XMLFilenames; } set { _XMLFilenames = value; } }

        //Loading Spinner
        private static int _repeatTime = 200;
        /// <summary>
        /// This is static-backed and defaults to 200. Changing it through one instance changes it
        /// for all of them, and DebugBeep below works the same way.
        /// </summary>
        public int RepeatTime { get { return _repeatTime; } set { _repeatTime = value; } }
        private static bool _debugBeep = false;
        public bool DebugBeep { get { return _debugBeep; } set { _debugBeep = value; } }

        //Unit Options
        private bool _FOTFeet = true;
        /// <summary>
        /// This is stored per instance and is the only flag in the class that defaults to true.
        /// </summary>
        public bool FOTFeet { get { return _FOTFeet; } set { _FOTFeet = value; } }
        private string _TopViewPaperSizeOverride = string.Empty;
        public string TopViewPaperSizeOverride { get { return _TopViewPaperSizeOverride; } set { _TopViewPaperSizeOverride = value; } }

        //Show Pricing Always or totally FALSE
        private bool _ShowPricing = false;
        public bool ShowPricing { get { return _ShowPricing; } set { _ShowPricing = value; } }
        private bool _ShowPointsOverride = false;
        /// <summary>
        /// ShowPointsOverride and ShowPoints are separate per-instance flags, both false by
        /// default, and nothing in this class links them to each other or to ShowPricing.
        /// </summary>
        public bool ShowPointsOverride { get { return _ShowPointsOverride; } set { _ShowPointsOverride = value; } }
        private bool _ShowPoints = false;
        public bool ShowPoints { get { return _ShowPoints; } set { _ShowPoints = value; } }
    }
}
