/*
 * Holds the settings the launcher works from: server and SFTP connection values, application and
 * launcher versions with their update file names, install, support and library paths, view
 * presets, display preferences and client letterhead details. Each setting is a private field with
 * a default and a public property whose setter only assigns the field, with no validation or
 * notification. Two static fields are filled once, when the class is first touched. One is the
 * local application-data folder, which roots the per-user paths. The other is a version record
 * fetched through GTPDBSRV1 after a table name is decrypted with its salt, and every instance
 * shares the internal and IT paths derived from it.
 */
using System;
using Color = System.Drawing.Color;
using PlayLauncher.Utilities;

namespace PlayLauncher.DataStructures
{
    public class PlayDesignerConfig
    {
        #region _VARIABLES
        /// <summary>
        /// Default server address, held as text and never parsed or checked here, so a malformed
        /// value reaches callers unchanged.
        /// </summary>
        private string _QuavivanServerIP = "203.0.113.10";
        public string QuavivanServerIP { get { return _QuavivanServerIP; } set { _QuavivanServerIP = value; } }

        /// <summary>
        /// Resolved once, at type initialization; static initializers finish before any instance is
        /// built, so every per-user path default below can safely start from this folder.
        /// </summary>
        private static string ApplicationDataLocal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

        #region SFTP

        /// <summary>
        /// Forwards to GTPDBSRV1.Salt on each read instead of keeping its own field, so it returns
        /// whatever that member yields at the time.
        /// </summary>
        public static string Salt { get { return GTPDBSRV1.Salt; } }

        /// <summary>
        /// The host, port and credential defaults are kept exactly as written; nothing in this
        /// class transforms them, so any conversion is left to the code reading the properties.
        /// </summary>
        private string _SFTP_Host = "MB/cdhtu4ZmdUf7TDBcRV2LEu7l9IzoPGyJLylkBDy4=";
        public string SFTP_Host { get { return _SFTP_Host; } set { _SFTP_Host = value; } }

        /// <summary>
        /// The port is a string like the other SFTP values, so callers must convert it to a number
        /// themselves.
        /// </summary>
        private string _SFTP_Port = "J4o7hxUArHKWiajPN2BB5A==";
        public string SFTP_Port { get { return _SFTP_Port; } set { _SFTP_Port = value; } }

        #region Credentials
        // Update
        private string _Update_SFTP_Username = "th3/653dHeA/2x1wSWfM4w==";
        /// <summary>
        /// Each area (update, XML, library, specs, images) has its own username and password pair;
        /// each setter changes one half only, so switching accounts means setting both.
        /// </summary>
        public string Update_SFTP_Username { get { return _Update_SFTP_Username; } set { _Update_SFTP_Username = value; } }

        private string _Update_SFTP_Password = "hPQ+1Y3k9Mk/LnKNVh9mxP==";
        public string Update_SFTP_Password { get { return _Update_SFTP_Password; } set { _Update_SFTP_Password = value; } }

        // XML
        private string _XML_SFTP_Username = "3I+9D2QBH5KZgRCCH/IICw==";
        public string XML_SFTP_Username { get { return _XML_SFTP_Username; } set { _XML_SFTP_Username = value; } }

        private string _XML_SFTP_Password = "eEdAUi/PgIOhF6GXC39unEe4/ffEm7LLL573CJ2mWfj=";
        public string XML_SFTP_Password { get { return _XML_SFTP_Password; } set { _XML_SFTP_Password = value; } }

        // LIBRARY
        private string _LIBRARY_SFTP_Username = "JypEBpxkaHGGSAxZc5imUgizRAasllzZBQIdP6wsyM0=";
        public string LIBRARY_SFTP_Username { get { return _LIBRARY_SFTP_Username; } set { _LIBRARY_SFTP_Username = value; } }

        private string _LIBRARY_SFTP_Password = "fhgDvP5b5Ra1euAvVaURRAkyQU0ycnrBGCF9uEo8eew=";
        public string LIBRARY_SFTP_Password { get { return _LIBRARY_SFTP_Password; } set { _LIBRARY_SFTP_Password = value; } }

        // SPECS
        private string _SPECS_SFTP_Username = "YNyDIyXlY5euqOM+TNq8zY7D2iDyjXfszV2XCBW55Tw=";
        public string SPECS_SFTP_Username { get { return _SPECS_SFTP_Username; } set { _SPECS_SFTP_Username = value; } }

        private string _SPECS_SFTP_Password = "hws21Gpb9WCduSPs0uZmwKSClvYhN6+uHqNBg43w4SS=";
        public string SPECS_SFTP_Password { get { return _SPECS_SFTP_Password; } set { _SPECS_SFTP_Password = value; } }

        // IMAGES
        private string _IMAGES_SFTP_Username = "xL2kVpWNf/CPI+zQr5rFeQ==";
        public string IMAGES_SFTP_Username { get { return _IMAGES_SFTP_Username; } set { _IMAGES_SFTP_Username = value; } }

        private string _IMAGES_SFTP_Password = "IlxKvOpDHE/Dzs7wPHNCqG==";
        public string IMAGES_SFTP_Password { get { return _IMAGES_SFTP_Password; } set { _IMAGES_SFTP_Password = value; } }

        #endregion
        #endregion
        #region Application

        private string _SearchDirectory = string.Empty;
        public string SearchDirectory { get { return _SearchDirectory; } set { _SearchDirectory = value; } }

        private string _UserTypeOverride = String.Empty;
        public string UserTypeOverride { get { return _UserTypeOverride; } set { _UserTypeOverride = value; } }

        /// <summary>
        /// Version and AppAlpha together spell the default update file names below (1.7.4.7.7 plus
        /// G gives PD_Update1.7.4.7.7G.exe), but nothing links them, so setting the version leaves
        /// every filename property unchanged.
        /// </summary>
        private string _ApplicationVersion = "1.7.4.7.7";
        public string ApplicationVersion { get { return _ApplicationVersion; } set { _ApplicationVersion = value; } }
        /// <summary>
        /// Each Local_ property has the same default as its counterpart; the class never compares
        /// or copies between the two, so keeping them apart or in step is up to callers.
        /// </summary>
        private string _Local_ApplicationVersion = "1.7.4.7.7";
        public string Local_ApplicationVersion { get { return _Local_ApplicationVersion; } set { _Local_ApplicationVersion = value; } }

        private string _AppAlpha = "G";
        public string AppAlpha { get { return _AppAlpha; } set { _AppAlpha = value; } }
        private string _Local_AppAlpha = "G";
        public string Local_AppAlpha { get { return _Local_AppAlpha; } set { _Local_AppAlpha = value; } }

        /// <summary>
        /// The IT and Internal names share one default, while the Rep name adds _Full before the
        /// extension.
        /// </summary>
        private string _ApplicationFilenameIT = "PD_Update1.7.4.7.7G.exe";
        public string ApplicationFilenameIT { get { return _ApplicationFilenameIT; } set { _ApplicationFilenameIT = value; } }
        private string _Local_ApplicationFilenameIT = "PD_Update1.7.4.7.7G.exe";
        public string Local_ApplicationFilenameIT { get { return _Local_ApplicationFilenameIT; } set { _Local_ApplicationFilenameIT = value; } }

        private string _ApplicationFilenameInternal = "PD_Update1.7.4.7.7G.exe";
        public string ApplicationFilenameInternal { get { return _ApplicationFilenameInternal; } set { _ApplicationFilenameInternal = value; } }
        private string _Local_ApplicationFilenameInternal = "PD_Update1.7.4.7.7G.exe";
        public string Local_ApplicationFilenameInternal { get { return _Local_ApplicationFilenameInternal; } set { _Local_ApplicationFilenameInternal = value; } }

        private string _ApplicationFilenameRep = "PD_Update1.7.4.7.7G_Full.exe";
        public string ApplicationFilenameRep { get { return _ApplicationFilenameRep; } set { _ApplicationFilenameRep = value; } }
        private string _Local_ApplicationFilenameRep = "PD_Update1.7.4.7.7G_Full.exe";
        public string Local_ApplicationFilenameRep { get { return _Local_ApplicationFilenameRep; } set { _Local_ApplicationFilenameRep = value; } }

        /// <summary>
        /// LauncherFilename embeds this version the same way and is likewise not updated when the
        /// version changes.
        /// </summary>
        private string _LauncherVersion = "1.1.8.2";
        public string LauncherVersion { get { return _LauncherVersion; } set { _LauncherVersion = value; } }
        private string _LauncherFilename = "PlayDesignerLauncher_1.1.8.2.exe";
        public string LauncherFilename { get { return _LauncherFilename; } set { _LauncherFilename = value; } }

        /// <summary>
        /// The defaults are just the labels CPU and HDD; nothing here reads hardware.
        /// </summary>
        private string _CPUproperties = "CPU";
        public string CPUproperties { get { return _CPUproperties; } set { _CPUproperties = value; } }
        private string _HDDproperties = "HDD";
        public string HDDproperties { get { return _HDDproperties; } set { _HDDproperties = value; } }

        #region _INSTALL_PATHS
        /// <summary>
        /// The property sits above its backing field, which is harmless because the initializer
        /// depends only on the static folder. Every per-user path default ends with a backslash, so
        /// callers can append file names directly.
        /// </summary>
        public string PlayDesignerInstallPath { get { return _PlayDesignerInstallPath; } set { _PlayDesignerInstallPath = value; } }
        private string _PlayDesignerInstallPath = ApplicationDataLocal + "\\PlayDesigner\\BINARIES\\";


        private string _SupportPath_Reps = ApplicationDataLocal + "\\PlayDesigner\\SUPPORT\\";
        public string SupportPathReps { get { return _SupportPath_Reps; } set { _SupportPath_Reps = value; } }

        /// <summary>
        /// Read-only and backed by a static field, so every instance returns the same record,
        /// loaded at type initialization.
        /// </summary>
        public VersionType PlayDesigner_Versions
        {
            get { return _PlayDesigner_Versions; }
        }

        /// <summary>
        /// Must stay above _PlayDesigner_Versions, because static initializers run in textual order
        /// and moving it below would pass null to the lookup. If decryption or the lookup throws,
        /// the runtime raises a TypeInitializationException and the class stays unusable for the
        /// rest of the process, even for plain construction.
        /// </summary>
        private static string PD_AppDataTable = Security.Decrypt("PLKHQ+0hOgvaV3nuNRlooqfm90wn5/xC9+Huma6z+Zg=", GTPDBSRV1.Salt);
        private static VersionType _PlayDesigner_Versions = GTPDBSRV1.GetPlayDesignerApplicationData(PD_AppDataTable);

        /// <summary>
        /// Both support paths come straight from the shared version record, so they cannot be set
        /// per instance.
        /// </summary>
        public string SupportPathInternal { get { return PlayDesigner_Versions.Internal_XML_Path; } }
        public string SupportPathIT { get { return PlayDesigner_Versions.IT_XML_Path; } }
        private string _SupportPath_Internal = "\\\\fileserver2.example\\Share_PlayDesigner\\Internal\\SUPPORT\\";
        private string _SupportPath_IT = "\\\\fileserver2.example\\Share_PlayDesigner\\Dev\\VAULT\\SUPPORT\\";


        /// <summary>
        /// Nests under the per-user support folder default but is its own field, so changing
        /// SupportPathReps does not move it.
        /// </summary>
        private string _LibraryPath_Reps = ApplicationDataLocal + "\\PlayDesigner\\SUPPORT\\LIBRARY\\";
        public string LibraryPathReps { get { return _LibraryPath_Reps; } set { _LibraryPath_Reps = value; } }

        /// <summary>
        /// Appends LIBRARY and a backslash without adding a separator first, so the result is well
        /// formed only if the record's path ends in a backslash; X\SUPPORT\ becomes
        /// X\SUPPORT\LIBRARY\.
        /// </summary>
        public string LibraryPathInternal { get { return SupportPathInternal + "LIBRARY" + "\\"; } }
        public string LibraryPathIT { get { return SupportPathIT + "LIBRARY" + "\\"; } }
        #endregion

        #region CONFIG

        /// <summary>
        /// Website defaults are plain strings; no URL checking is done.
        /// </summary>
        private string _DefaultWebsite = "http://www.quavivansystems.example";
        public string DefaultWebsite { get { return _DefaultWebsite; } set { _DefaultWebsite = value; } }
        private string _DefaultWebsiteSearch = "http://www.quavivansystems.example/login/repsearch/systemsearch.php";
        public string DefaultWebsiteSearch { get { return _DefaultWebsiteSearch; } set { _DefaultWebsiteSearch = value; } }


        /// <summary>
        /// Each preset has five semicolon-separated fields: a label, a comma-separated triple, two
        /// numbers and a final signed value. The four presets differ only in label and that last
        /// value (125, 55, -125, -55), and callers parsing them depend on this field order.
        /// </summary>
        private string _SWView = "SW View;0,0,0;1000;20;125";
        public string SWView { get { return _SWView; } set { _SWView = value; } }
        private string _SEView = "SE View;0,0,0;1000;20;55";
        public string SEView { get { return _SEView; } set { _SEView = value; } }
        private string _NWView = "NW View;0,0,0;1000;20;-125";
        public string NWView { get { return _NWView; } set { _NWView = value; } }
        private string _NEView = "NE View;0,0,0;1000;20;-55";
        public string NEView { get { return _NEView; } set { _NEView = value; } }

        #region Preferences

        /// <summary>
        /// Raw ints with no range checks: a setter accepts any value, negatives included, so
        /// consumers must validate against their own option lists.
        /// </summary>
        private int _AgeRangeDefault = 1;
        public int AgeRangeDefault { get { return _AgeRangeDefault; } set { _AgeRangeDefault = value; } }
        private int _SystemTypeDefault = 1;
        public int SystemTypeDefault { get { return _SystemTypeDefault; } set { _SystemTypeDefault = value; } }
        private int _MountingTypeDefault = 0;
        public int MountingTypeDefault { get { return _MountingTypeDefault; } set { _MountingTypeDefault = value; } }
        private int _ProductTypeDefault = 0;
        public int ProductTypeDefault { get { return _ProductTypeDefault; } set { _ProductTypeDefault = value; } }

        /// <summary>
        /// Alpha 255 makes the three design-tab backgrounds fully opaque and the same grey; each
        /// can be changed independently.
        /// </summary>
        private Color _DesignTabBackground = Color.FromArgb(255, 144, 144, 144);
        public Color DesignTabBackground { get { return _DesignTabBackground; } set { _DesignTabBackground = value; } }

        private Color _DesignTab2DBackground = Color.FromArgb(255, 144, 144, 144);
        public Color DesignTab2DBackground { get { return _DesignTab2DBackground; } set { _DesignTab2DBackground = value; } }

        private Color _DesignTab3DBackground = Color.FromArgb(255, 144, 144, 144);
        public Color DesignTab3DBackground { get { return _DesignTab3DBackground; } set { _DesignTab3DBackground = value; } }

        /// <summary>
        /// Color is a struct, so callers receive a copy and altering it does not touch this
        /// instance.
        /// </summary>
        private Color _MainMenuBarColor = Color.Red;
        public Color MainMenuBarColor { get { return _MainMenuBarColor; } set { _MainMenuBarColor = value; } }
        #endregion
        #endregion
        #region CLIENT INFORMATION
        /// <summary>
        /// Letterhead fields are free text with no format checks, so phone, zip and email values
        /// are stored as typed; all but the name and abbreviation start empty.
        /// </summary>
        private string _CompanyName = "Quavivan Systems";
        public string CompanyName { get { return _CompanyName; } set { _CompanyName = value; } }

        private string _RepAbbrev = "XYZ";
        public string RepAbbrev { get { return _RepAbbrev; } set { _RepAbbrev = value; } }

        private string _LogoImagePath = string.Empty;
        public string LogoImagePath { get { return _LogoImagePath; } set { _LogoImagePath = value; } }

        private string _SalesContact = string.Empty;
        public string SalesContact { get { return _SalesContact; } set { _SalesContact = value; } }

        private string _AddressLine1 = string.Empty;
        public string AddressLine1 { get { return _AddressLine1; } set { _AddressLine1 = value; } }

        private string _AddressLine2 = string.Empty;
        public string AddressLine2 { get { return _AddressLine2; } set { _AddressLine2 = value; } }

        private string _AddressCity = string.Empty;
        public string AddressCity { get { return _AddressCity; } set { _AddressCity = value; } }

        private string _AddressState = string.Empty;
        public string AddressState { get { return _AddressState; } set { _AddressState = value; } }

        private string _AddresssZip = string.Empty;
        public string AddresssZip { get { return _AddresssZip; } set { _AddresssZip = value; } }

        private string _PhoneNumber = string.Empty;
        public string PhoneNumber { get { return _PhoneNumber; } set { _PhoneNumber = value; } }

        private string _CellNumber = string.Empty;
        public string CellNumber { get { return _CellNumber; } set { _CellNumber = value; } }

        private string _FaxNumber = string.Empty;
        public string FaxNumber { get { return _FaxNumber; } set { _FaxNumber = value; } }

        private string _EmailAddress = string.Empty;
        public string EmailAddress { get { return _EmailAddress; } set { _EmailAddress = value; } }

        /// <summary>
        /// Setting this replaces the whole letter body; an empty value is stored as is.
        /// </summary>
        private string _ClientLetterBody = "We are delighted to provide you with this playground equipment proposal. This design was developed with your specific needs in mind, and we look forward to discussing this project further with you to ensure your complete satisfaction.  We are confident that this proposal will satisfy your functional, environmental, and safety requirements -- and most importantly -- bring joy and excitement to the children and families directly benefiting from your new playground. You have our personal commitment to support this project and your organization in every manner possible, and we look forward to continue developing a long-standing relationship with you. We appreciate your consideration and value this opportunity to earn your business.";
        public string ClientLetterBody { get { return _ClientLetterBody; } set { _ClientLetterBody = value; } }

        /// <summary>
        /// Username and serial number are stored as given, like the SFTP values, and are not
        /// transformed here.
        /// </summary>
        private string _PD_Username = "PCnuD43N+IX6RaRQqDbVKA==";
        public string PD_Username { get { return _PD_Username; } set { _PD_Username = value; } }

        private string _PD_SerialNumber = "RT9jceer7gCDn+Gjo8R0jopf+pgHSRcvkTFT7RLe8J4=";
        public string PD_SerialNumber { get { return _PD_SerialNumber; } set { _PD_SerialNumber = value; } }
        #endregion
         
        private string _KCDFilename = string.Empty;
        public string KCDFilename { get { return _KCDFilename; } set { _KCDFilename = value; } }

        private Boolean _SystemSave = true;
        public Boolean SystemSave { get { return _SystemSave; } set { _SystemSave = value; } }

        /// <summary>
        /// A double defaulting to 1.0 with no bounds, so zero or negative values are accepted.
        /// </summary>
        private Double _PriceAdjustment = 1.0;
        public Double PriceAdjustment { get { return _PriceAdjustment; } set { _PriceAdjustment = value; } }

        private Boolean _UpdateLibraryTree = true;
        public Boolean UpdateLibraryTree { get { return _UpdateLibraryTree; } set { _UpdateLibraryTree = value; } }

        private int _RoofHeightOverride = 0;
        public int RoofHeightOverride { get { return _RoofHeightOverride; } set { _RoofHeightOverride = value; } }

        private Boolean _ShowPricing = true;
        public Boolean ShowPricing { get { return _ShowPricing; } set { _ShowPricing = value; } }

        private Boolean _MetricUnits = false;
        public Boolean MetricUnits { get { return _MetricUnits; } set { _MetricUnits = value; } }



        /// <summary>
        /// The text multiplier and the 2D and 3D int multipliers all default to 5 but are
        /// independent: updating one leaves the others alone, and the string form must be parsed by
        /// whoever uses it.
        /// </summary>
        private string _OutputMultiplier = "5";
        public string OutputMultiplier { get { return _OutputMultiplier; } set { _OutputMultiplier = value; } }

        private int _Output2DMultiplier = 5;
        public int Output2DMultiplier { get { return _Output2DMultiplier; } set { _Output2DMultiplier = value; } }

        private int _Output3DMultiplier = 5;
        public int Output3DMultiplier { get { return _Output3DMultiplier; } set { _Output3DMultiplier = value; } }

        private Boolean _ColorWarning = true;
        public Boolean ColorWarning { get { return _ColorWarning; } set { _ColorWarning = value; } }

        /// <summary>
        /// Kept as a string rather than a DateTime, so its format is whatever was assigned; nothing
        /// here parses or compares it.
        /// </summary>
        private string _LastDataUpdate = "9/24/2019";
        public string LastDataUpdate { get { return _LastDataUpdate; } set { _LastDataUpdate = value; } }

        private Boolean _HWAcceleration = true;
        public Boolean HWAcceleration { get { return _HWAcceleration; } set { _HWAcceleration = value; } }
        
        /// <summary>
        /// Like every setter in this class, this one only stores the value and raises no event, so
        /// a view showing the grid must re-read it to notice a change.
        /// </summary>
        private Boolean _GridBackground = false;
        public Boolean GridBackground { get { return _GridBackground; } set { _GridBackground = value; } }
        #endregion
        #endregion
        #region _METHODS
        #endregion
    }
}
