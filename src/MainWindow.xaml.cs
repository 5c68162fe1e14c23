/*
 * Runs a launcher window that checks the local install, identifies the user, keeps a per-user XML
 * settings file up to date, and then hands control to one of several companion executables. During
 * construction it loads the settings file and looks up the user by hardware credentials. It copies
 * that user into the shared PDU.Instance object, enables or disables buttons from the user's
 * fields, rewrites the settings file and shows announcements from the database. For REP users it
 * also re-fetches support XML files over SFTP when their embedded versions differ from the
 * database record. Settings live in the static _PlayDesignerConfigSettings field, which
 * LoadPlayDesignerConfig replaces and StaticSavePlayDesignerConfig serializes, so every instance
 * and both static methods share one copy. Button handlers compare installed and published
 * versions, start the chosen program or an updater, and usually end this process right after.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Drawing.Color;
using PlayLauncher.DataStructures;
using PlayLauncher.Helpers;
using PlayLauncher.Utilities;
using PlayLauncher.Utilities.SpeechFunctions;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;

namespace PlayLauncher
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    #region SET DESIGNER VARIABLES

    /// <summary>
    /// Static so the static load and save methods can read and replace it. LoadPlayDesignerConfig
    /// assigns a fresh object here on every full load, and the instance property below exposes that
    /// same shared object to any code holding this window.
    /// </summary>
    private static PlayDesignerConfig _PlayDesignerConfigSettings = new PlayDesignerConfig();
    /// <summary>
    /// Starts true and becomes false only when the user's PM field is "0".
    /// CreateDesktopShortcutsBtn_Click uses it to decide whether the purchase-manager field is
    /// offered and read.
    /// </summary>
    private bool _CanCreatePMShortcut = true;

    /// <summary>
    /// Instance wrapper over the static field, so a set through any window replaces the settings
    /// that every window and both static methods use.
    /// </summary>
    public PlayDesignerConfig PlayDesignerConfigSettings
    {
      get { return _PlayDesignerConfigSettings; }
      set { _PlayDesignerConfigSettings = value; }
    }

    /// <summary>
    /// Database record of published versions, alphas, update filenames and per-file XML versions.
    /// InitializeSecuritySettings sets it and the constructor sets it again; WriteAppVersionToFile,
    /// DownloadXMLFilesAsNeeded and CheckPlayDesignerVersion all read it.
    /// </summary>
    private VersionType _PlayDesignerVersion = new VersionType();

    public VersionType PlayDesignerVersion
    {
      get { return _PlayDesignerVersion; }
      set { _PlayDesignerVersion = value; }
    }

    /// <summary>
    /// Set in InitializeSecuritySettings and copied to PDU.Instance.DevUser.
    /// CheckPlayDesignerVersion compares the current user name with that copy to pick the IT
    /// version track.
    /// </summary>
    private string _DevUser = string.Empty;

    public string DevUser
    {
      get { return _DevUser; }
      set { _DevUser = value; }
    }

    /// <summary>
    /// Milliseconds GetAnnouncements waits before its single retry. The default 3000 gives a
    /// three-second pause.
    /// </summary>
    private int _repeatTime = 3000;

    public int RepeatTime
    {
      get { return _repeatTime; }
      set { _repeatTime = value; }
    }

    /// <summary>
    /// When true, GetAnnouncements beeps once before retrying, as an audible sign that the first
    /// database read returned null.
    /// </summary>
    private bool _debugBeep = false;

    public bool DebugBeep
    {
      get { return _debugBeep; }
      set { _debugBeep = value; }
    }

    /// <summary>
    /// Replaced as a whole by GetAnnouncements only when a database read succeeds. If both reads
    /// fail, the previous list stays in place.
    /// </summary>
    private List<AnnouncementData> _Announcements = new List<AnnouncementData>();

    public List<AnnouncementData> Announcements
    {
      get { return _Announcements; }
      set { _Announcements = value; }
    }

    /// <summary>
    /// Used as the folder name and file stem for the .filename handoff that GetAttributeFilename
    /// reads, and as the stem of the executable that CreatePDShortcut targets.
    /// </summary>
    private readonly string _PlayDesignerName = "ZenviVex";
    private string _PDUsersTableName = "PlayDesignerUsers";

    public string PDUsersTableName
    {
      get { return _PDUsersTableName; }
      set { _PDUsersTableName = value; }
    }

    /// <summary>
    /// Starts as an empty record and is replaced by DetermineUserType. The constructor calls
    /// ToUpper on its UserType and UserLibrary, so the lookup must leave both non-null.
    /// </summary>
    private PlayDesignerUser UserInformation = new PlayDesignerUser();
    /// <summary>
    /// Holds the hardware ID captured in DetermineUserType.
    /// </summary>
    private string _compID = string.Empty;

    /// <summary>
    /// Filled only by PlayDesignerBtn_Click from the first nine characters of the executable's
    /// Comments text. It stays empty until that handler runs.
    /// </summary>
    private string _AppVersion = string.Empty;

    public string APPVersion
    {
      get { return _AppVersion; }
    }

    /// <summary>
    /// Set together with _AppVersion by PlayDesignerBtn_Click from the tenth Comments character. It
    /// is empty when Comments has nine characters or fewer.
    /// </summary>
    private string _AppAlpha = string.Empty;

    public string APPAlpha
    {
      get { return _AppAlpha; }
      set { _AppAlpha = value; }
    }

    private bool ApplyDevRule = true;
    private string _CurrentAppVersion = string.Empty;

    private string _Internal_PlayDesigner_Version = string.Empty;
    /// <summary>
    /// These update-filename mirrors are written by WriteAppVersionToFile from the database version
    /// record, alongside the same values stored in the settings.
    /// </summary>
    private string _Internal_PlayDesignerUpdateFilename = string.Empty;
    private string _Current_Internal_Update_Filename = string.Empty;
    private string _Internal_Update_Date = string.Empty;

    private string _IT_PlayDesigner_Version = string.Empty;
    private string _IT_PlayDesignerUpdateFilename = string.Empty;
    private string _Current_IT_Update_Filename = string.Empty;
    private string _IT_Update_Date = string.Empty;

    private string _Rep_PlayDesigner_Version = string.Empty;
    private string _Rep_PlayDesignerUpdateFilename = string.Empty;
    private string _Current_Rep_Update_Filename = string.Empty;
    private string _Rep_Update_Date = string.Empty;

    /// <summary>
    /// Distributor and Contact are filled during InitializeSecuritySettings by database lookups
    /// keyed on the user's company name and contact ID.
    /// </summary>
    private DistributorCompanyExt _Distributor = new DistributorCompanyExt();
    public DistributorCompanyExt Distributor
    {
      get { return _Distributor; }
      set { _Distributor = value; }
    }
    private DistributorContactExt _Contact = new DistributorContactExt();
    public DistributorContactExt Contact
    {
      get { return _Contact; }
      set { _Contact = value; }
    }

    #endregion

    #region CONSTRUCTORS & INITIALIZERS

    /// <summary>
    /// Order matters. InitializeComponent must run first because InitializeSecuritySettings sets
    /// opacity and IsEnabled on buttons and GetAnnouncements adds children to the announcement
    /// stack, and all of these are XAML elements.
    /// </summary>
    public MainWindow()
    {
      // This call is required by the designer.
      InitializeComponent();

      // Loads settings, resolves the user and sets button access. If the designer executable is
      // missing, it ends the process before anything below runs.
      InitializeSecuritySettings();
      // Load Announcements
      GetAnnouncements();

      // DownloadXMLFilesAsNeeded compares each local XML file's embedded version against this
      // record, so the record must be set before that call.
      PlayDesignerVersion = GetPlayDesignerVersionFromDatabase();

      // ToUpper throws on null, so the user lookup must fill both fields. The called method only
      // does work when UserType is REP, so a LOCAL library alone reaches it but downloads nothing.
      if (UserInformation.UserType.ToUpper() == "REP" || UserInformation.UserLibrary.ToUpper() == "LOCAL")
      {
        DownloadXMLFilesAsNeeded("/", UserInformation);
      }

      // Shows the launcher's own entry-assembly version, not the designer executable's, and the
      // current date in the current culture's short date format.
      LauncherVersionTb.Text = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
      CurrentDateTb.Text = DateTime.Now.ToShortDateString();
    }
    /// <summary>
    /// Everything here depends on the designer executable existing under PDU.Instance.BinariesPath.
    /// The path is built by plain concatenation, so BinariesPath has to end with a directory
    /// separator.
    /// </summary>
    private void InitializeSecuritySettings()
    {
      string _PlayDesignerExe = $"{PDU.Instance.BinariesPath}PlayDesigner.exe";
      if (File.Exists(_PlayDesignerExe))
      {
        // The settings must load before DetermineUserType, because that method passes the loaded
        // RepAbbrev into the user lookup.
        PlayDesignerConfigSettings = LoadPlayDesignerConfig();

        UserInformation = DetermineUserType();

        // Copies the resolved user into the shared PDU.Instance. The contact lookup,
        // CheckPlayDesignerVersion and the path-building code read these values there, not from
        // UserInformation.
        PDU.Instance.Company_Name = UserInformation.Company_Name;
        PDU.Instance.User_Name = UserInformation.User_Name;
        PDU.Instance.UserLibrary = UserInformation.UserLibrary;
        PDU.Instance.UserFeatures = UserInformation.UserFeatures;
        PDU.Instance.UserClass = UserInformation.UserClass;
        PDU.Instance.UserType = UserInformation.UserType;
        PDU.Instance.Department = UserInformation.Department;
        PDU.Instance.UserLibrary = UserInformation.UserLibrary;
        PDU.Instance.Contact_ID = UserInformation.Contact_ID;
        PDU.Instance.TimeStamp = UserInformation.TimeStamp;

        // The contact is fetched by contact ID. Its ID, sales and admin values are then
        // overwritten from a second query returning a tuple: Item1 is the contact ID, Item2 the
        // sales value and Item3 the admin value.
        Contact = GTPDBSRV1_Quavivan.GetDistributorContactByID(PDU.Instance.DistributorContactsTable, PDU.Instance.Contact_ID);
        var contactExt = GTPDBSRV1_Quavivan.GetContactExtByContactID(PDU.Instance.Contact_ID);

        Contact.ContactID = contactExt.Item1;
        Contact.Admin = contactExt.Item3;
        Contact.Sales = contactExt.Item2;

        // The admin value is also stored on the shared instance, separately from the Contact
        // object.
        PDU.Instance.DistAdminUser = contactExt.Item3;

        // The distributor company is matched by the user's company name, not by an ID, so the name
        // must match the companies table exactly.
        Distributor = GTPDBSRV1_Quavivan.GetDistributorCompanyByName(PDU.Instance.DistributorCompaniesTable, PDU.Instance.Company_Name);

        // A key is assembled from three slices of EncryptedKey: four characters from index 8, then
        // two from index 24 and two from index 31. It decrypts a stored value that then serves as
        // the key for the user-name checks below.
        string EncryptedKey = "KEY_MATERIAL_PLACEHOLDER_0000000000000000";
        string FakeKey = EncryptedKey.Substring(8, 4);
        string ivSplit0 = EncryptedKey.Substring(24, 2);
        string ivSplit1 = EncryptedKey.Substring(31, 2);
        string ivString = Security.Decrypt("tfHn0TgmUxmMf/SVsZCHgQ==", $"{FakeKey}{ivSplit0}{ivSplit1}");

        List<string> Devs = new List<string>() { "VOb5CIuw+vbshkzvu0pUbA==", "mdggKf3KVbMhZnS6c607uw==", "+TU8Wbryzq8JDGulEd0Phg==" };
        // The user name is encrypted with that key and compared with the stored ciphertexts, so a
        // match needs encrypted output identical to one list entry. On a match the user becomes
        // DevUser; otherwise DevUser is decrypted from a stored value.
        if (Devs.Contains(Security.Encrypt(UserInformation.User_Name, ivString)))
          DevUser = UserInformation.User_Name;
        else
          DevUser = Security.Decrypt("ENCRYPTED_DEV_USER", ivString);
        // CheckPlayDesignerVersion treats a user whose name equals this DevUser like an
        // administrator and checks them against the IT version.
        PDU.Instance.DevUser = DevUser;

        PlayDesignerVersion = GetPlayDesignerVersionFromDatabase();

        // PM values other than "0" and "1" leave the button as the XAML defined it and keep
        // _CanCreatePMShortcut at its initial true.
        if (UserInformation.PM == "0")
        {
          PurchaseManagerBtn.Opacity = 0.3;
          PurchaseManagerBtn.IsEnabled = false;
          _CanCreatePMShortcut = false;
        }
        else if (UserInformation.PM == "1")
        {
          PurchaseManagerBtn.Opacity = 1;
          PurchaseManagerBtn.IsEnabled = true;
          _CanCreatePMShortcut = true;
        }

        // The library manager button is enabled for a LOCAL library, compared without regard to
        // case through ToUpper. It is also enabled for any user name in this fixed list, and
        // List.Contains matches those names exactly, case included.
        List<string> LibraryManagerAllowedDevelopers = new List<string>() { "AlexK1", "AlexK2", "Sam.Porter" };
        if (PDU.Instance.UserLibrary.ToUpper() != "LOCAL" && !LibraryManagerAllowedDevelopers.Contains(PDU.Instance.User_Name))
        {
          LibraryManagerBtn.Opacity = 0.3;
          LibraryManagerBtn.IsEnabled = false;
        }
        else
        {
          LibraryManagerBtn.Opacity = 1;
          LibraryManagerBtn.IsEnabled = true;
        }

        // Rewrites the settings file with the version already stored there plus the update
        // filenames from the version record just fetched. The file's filename fields therefore
        // follow the database on each launch.
        WriteAppVersionToFile(PlayDesignerConfigSettings.ApplicationVersion, false);
      }
      else
        KillApp("PlayDesigner Not Found");
    }

    #endregion

    #region SECURITY SETTINGS METHODS

    /// <summary>
    /// Reads hardware identifiers for drive "C" and hands a user record holding only those fields
    /// to PDU.Clone before the database lookup runs.
    /// </summary>
    private PlayDesignerUser DetermineUserType()
    {
      HardwareCredentials hardwareCredentials = Hardware.GetPlayDesignerCredentials("C");

      PDU.Clone(new PlayDesignerUser()
      {
        HardwareID = hardwareCredentials.HardwareID,
        CPU_ID = hardwareCredentials.CPUID,
        HDD_Name = hardwareCredentials.HDD_Name,
        HDD_Serial = hardwareCredentials.HDD_Serial,
        BIOS_SM = hardwareCredentials.BIOS_SM,
        BIOS_Serial = hardwareCredentials.BIOS_Serial,
        BIOS_Caption = hardwareCredentials.BIOS_Caption,
        BIOS_Maker = hardwareCredentials.BIOS_Maker
      });


      // Keeps the hardware ID on this window.
      _compID = hardwareCredentials.HardwareID;

      // The record comes from the users table named on PDU.Instance. This window and the loaded
      // RepAbbrev are passed in too, which makes LoadPlayDesignerConfig a prerequisite.
      return GTPDBSRV1.GetPlayDesignerUserData(PDU.Instance.PDUsersTableName, this, _PlayDesignerConfigSettings.RepAbbrev);
    }

    /// <summary>
    /// Serializes the static settings object to PlayDesigner.config in a folder under
    /// LocalApplicationData, creating the folder first and replacing the whole file on each call.
    /// CPU and disk details are refreshed before writing, so those fields reflect this machine
    /// rather than the loaded values. Any failure shows its message, then throws a new generic
    /// exception that drops the original exception type.
    /// </summary>
    public static void StaticSavePlayDesignerConfig()
    {
      try
      {
        string _PlayDesignerName = "PlayDesigner";
        string _LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        string _pdConfigPath = $"{_LocalAppData}\\{_PlayDesignerName}\\{_PlayDesignerName}.config";
        string _saltString = GTPDBSRV1.Salt;
        GetHardwareInfo();
        if (!Directory.Exists($"{_LocalAppData}\\{_PlayDesignerName}"))
        {
          Directory.CreateDirectory($"{_LocalAppData}\\{_PlayDesignerName}");
        }

        string _DesignTabBackgroundColor =
            $"{_PlayDesignerConfigSettings.DesignTab2DBackground.A},{_PlayDesignerConfigSettings.DesignTab2DBackground.R},{_PlayDesignerConfigSettings.DesignTab2DBackground.G},{_PlayDesignerConfigSettings.DesignTab2DBackground.B}";

        string _DesignTab2DBackground =
            $"{_PlayDesignerConfigSettings.DesignTab2DBackground.A},{_PlayDesignerConfigSettings.DesignTab2DBackground.R},{_PlayDesignerConfigSettings.DesignTab2DBackground.G},{_PlayDesignerConfigSettings.DesignTab2DBackground.B}";

        // Colors are written as decimal "A,R,G,B". For example, opaque mid grey is written
        // "255,128,128,128", and LoadPlayDesignerConfig splits on commas in the same order.
        string _DesignTab3DBackground =
            $"{_PlayDesignerConfigSettings.DesignTab3DBackground.A},{_PlayDesignerConfigSettings.DesignTab3DBackground.R},{_PlayDesignerConfigSettings.DesignTab3DBackground.G},{_PlayDesignerConfigSettings.DesignTab3DBackground.B}";

        string _MainMenuBarColor =
            $"{_PlayDesignerConfigSettings.MainMenuBarColor.A},{_PlayDesignerConfigSettings.MainMenuBarColor.R},{_PlayDesignerConfigSettings.MainMenuBarColor.G},{_PlayDesignerConfigSettings.MainMenuBarColor.B}";

        string _UserTypeOverride = string.Empty;
        // An empty override is written as an empty element. Only a non-empty override is encrypted
        // with the salt, and the load side decrypts only non-empty text.
        if (_PlayDesignerConfigSettings.UserTypeOverride != string.Empty)
          _UserTypeOverride = Security.Encrypt(_PlayDesignerConfigSettings.UserTypeOverride, _saltString);
        int len = _PlayDesignerConfigSettings.LauncherFilename.Length;
        if (_PlayDesignerConfigSettings.LauncherFilename.Substring(len - 11, 7) != _PlayDesignerConfigSettings.LauncherVersion)
          _PlayDesignerConfigSettings.LauncherFilename = $"PlayDesignerLauncher_{_PlayDesignerConfigSettings.LauncherVersion}.exe";

        // LoadPlayDesignerConfig reads Root.Element("Settings") and then descendants by these
        // exact names, including the spelling AddresssZip. Renaming an element here means the
        // loader no longer finds it.
        var configRoot = new XDocument(new XElement("PlayDesignerConfig"));

        // An SFTP credential containing "=" is written unchanged, and any other value is encrypted
        // with the salt; the "=" test is how this file tells stored ciphertext from plain text.
        // XElement writes booleans as lowercase "true"/"false", which the loader's exact "true"
        // comparisons depend on. SitePlan3D is always written as true.
        XElement parentElement = new XElement("Settings",
            new XElement("Version",
                new XElement("ApplicationVersion", _PlayDesignerConfigSettings.ApplicationVersion),
                new XElement("UserTypeOverride", _UserTypeOverride),
                new XElement("ApplicationFilenameIT", _PlayDesignerConfigSettings.ApplicationFilenameIT),
                new XElement("ApplicationFilenameInternal", _PlayDesignerConfigSettings.ApplicationFilenameInternal),
                new XElement("ApplicationFilenameRep", _PlayDesignerConfigSettings.ApplicationFilenameRep),
                new XElement("LauncherVersion", _PlayDesignerConfigSettings.LauncherVersion),
                new XElement("LauncherFilename", _PlayDesignerConfigSettings.LauncherFilename)),
            new XElement("SysInfo",
                new XElement("CPUproperties", _PlayDesignerConfigSettings.CPUproperties),
                new XElement("HDDproperties", _PlayDesignerConfigSettings.HDDproperties)
            ),
            new XElement("Server",
                new XElement("Update_SFTP_Username", _PlayDesignerConfigSettings.Update_SFTP_Username.Contains("=") ? _PlayDesignerConfigSettings.Update_SFTP_Username : Security.Encrypt(_PlayDesignerConfigSettings.Update_SFTP_Username, _saltString)),
                new XElement("Update_SFTP_Password", _PlayDesignerConfigSettings.Update_SFTP_Password.Contains("=") ? _PlayDesignerConfigSettings.Update_SFTP_Password : Security.Encrypt(_PlayDesignerConfigSettings.Update_SFTP_Password, _saltString)),
                new XElement("XML_SFTP_Username", _PlayDesignerConfigSettings.XML_SFTP_Username.Contains("=") ? _PlayDesignerConfigSettings.XML_SFTP_Username : Security.Encrypt(_PlayDesignerConfigSettings.XML_SFTP_Username, _saltString)),
                new XElement("XML_SFTP_Password", _PlayDesignerConfigSettings.XML_SFTP_Password.Contains("=") ? _PlayDesignerConfigSettings.XML_SFTP_Password : Security.Encrypt(_PlayDesignerConfigSettings.XML_SFTP_Password, _saltString)),
                new XElement("LIBRARY_SFTP_Username", _PlayDesignerConfigSettings.LIBRARY_SFTP_Username.Contains("=") ? _PlayDesignerConfigSettings.LIBRARY_SFTP_Username : Security.Encrypt(_PlayDesignerConfigSettings.LIBRARY_SFTP_Username, _saltString)),
                new XElement("LIBRARY_SFTP_Password", _PlayDesignerConfigSettings.LIBRARY_SFTP_Password.Contains("=") ? _PlayDesignerConfigSettings.LIBRARY_SFTP_Password : Security.Encrypt(_PlayDesignerConfigSettings.LIBRARY_SFTP_Password, _saltString)),
                new XElement("SPECS_SFTP_Username", _PlayDesignerConfigSettings.SPECS_SFTP_Username.Contains("=") ? _PlayDesignerConfigSettings.SPECS_SFTP_Username : Security.Encrypt(_PlayDesignerConfigSettings.SPECS_SFTP_Username, _saltString)),
                new XElement("SPECS_SFTP_Password", _PlayDesignerConfigSettings.SPECS_SFTP_Password.Contains("=") ? _PlayDesignerConfigSettings.SPECS_SFTP_Password : Security.Encrypt(_PlayDesignerConfigSettings.SPECS_SFTP_Password, _saltString)),
                new XElement("IMAGES_SFTP_Username", _PlayDesignerConfigSettings.IMAGES_SFTP_Username.Contains("=") ? _PlayDesignerConfigSettings.IMAGES_SFTP_Username : Security.Encrypt(_PlayDesignerConfigSettings.IMAGES_SFTP_Username, _saltString)),
                new XElement("IMAGES_SFTP_Password", _PlayDesignerConfigSettings.IMAGES_SFTP_Password.Contains("=") ? _PlayDesignerConfigSettings.IMAGES_SFTP_Password : Security.Encrypt(_PlayDesignerConfigSettings.IMAGES_SFTP_Password, _saltString))
            ),
            new XElement("WebAddresses",
                new XElement("DefaultWebsite", _PlayDesignerConfigSettings.DefaultWebsite),
                new XElement("DefaultWebsiteSearch", _PlayDesignerConfigSettings.DefaultWebsiteSearch),
                new XElement("QuavivanServerIP", _PlayDesignerConfigSettings.QuavivanServerIP)
            ),
            new XElement("Paths",
                new XElement("PlayDesignerInstallPath", _PlayDesignerConfigSettings.PlayDesignerInstallPath),
                new XElement("SupportPathInternal", _PlayDesignerConfigSettings.SupportPathInternal),
                new XElement("SupportPathIT", _PlayDesignerConfigSettings.SupportPathIT),
                new XElement("SupportPathReps", _PlayDesignerConfigSettings.SupportPathReps),
                new XElement("LibraryPathInternal", _PlayDesignerConfigSettings.LibraryPathInternal),
                new XElement("LibraryPathIT", _PlayDesignerConfigSettings.LibraryPathIT),
                new XElement("LibraryPathReps", _PlayDesignerConfigSettings.LibraryPathReps),
                new XElement("SearchDirectory", _PlayDesignerConfigSettings.SearchDirectory)
            ),
            new XElement("Views",
                new XElement("SWView", _PlayDesignerConfigSettings.SWView),
                new XElement("SEView", _PlayDesignerConfigSettings.SEView),
                new XElement("NWView", _PlayDesignerConfigSettings.NWView),
                new XElement("NEView", _PlayDesignerConfigSettings.NEView)
            ),
            new XElement("DistributorInfo",
                new XElement("CompanyName", _PlayDesignerConfigSettings.CompanyName),
                new XElement("RepAbbrev", _PlayDesignerConfigSettings.RepAbbrev),
                new XElement("LogoImagePath", _PlayDesignerConfigSettings.LogoImagePath),
                new XElement("SalesContact", _PlayDesignerConfigSettings.SalesContact),
                new XElement("PhoneNumber", _PlayDesignerConfigSettings.PhoneNumber),
                new XElement("CellNumber", _PlayDesignerConfigSettings.CellNumber),
                new XElement("FaxNumber", _PlayDesignerConfigSettings.FaxNumber),
                new XElement("EmailAddress", _PlayDesignerConfigSettings.EmailAddress),
                new XElement("AddressLine1", _PlayDesignerConfigSettings.AddressLine1),
                new XElement("AddressLine2", _PlayDesignerConfigSettings.AddressLine2),
                new XElement("AddressCity", _PlayDesignerConfigSettings.AddressCity),
                new XElement("AddressState", _PlayDesignerConfigSettings.AddressState),
                new XElement("AddresssZip", _PlayDesignerConfigSettings.AddresssZip),
                new XElement("ClientLetterBody", _PlayDesignerConfigSettings.ClientLetterBody)
            ),
            new XElement("Credentials",
                new XElement("PD_SerialNumber", _PlayDesignerConfigSettings.PD_SerialNumber),
                new XElement("PD_Username", _PlayDesignerConfigSettings.PD_Username)
            ),
            new XElement("ListDefaults",
                new XElement("AgeRangeDefault", _PlayDesignerConfigSettings.AgeRangeDefault),
                new XElement("MountingTypeDefault", _PlayDesignerConfigSettings.MountingTypeDefault),
                new XElement("SystemTypeDefault", _PlayDesignerConfigSettings.SystemTypeDefault),
                new XElement("ProductTypeDefault", _PlayDesignerConfigSettings.ProductTypeDefault)),
            new XElement("Pricing",
                new XElement("PriceAdjustment", _PlayDesignerConfigSettings.PriceAdjustment)),
            new XElement("Misc",
                new XElement("RoofHeightOverride", _PlayDesignerConfigSettings.RoofHeightOverride),
                new XElement("UpdateLibraryTree", _PlayDesignerConfigSettings.UpdateLibraryTree),
                new XElement("ShowPricing", _PlayDesignerConfigSettings.ShowPricing),
                new XElement("ColorWarning", _PlayDesignerConfigSettings.ColorWarning),
                new XElement("GridBackground", _PlayDesignerConfigSettings.GridBackground),
                new XElement("OutputMultiplier", _PlayDesignerConfigSettings.OutputMultiplier),
                new XElement("Output2DMultiplier", _PlayDesignerConfigSettings.Output2DMultiplier),
                new XElement("Output3DMultiplier", _PlayDesignerConfigSettings.Output3DMultiplier),
                new XElement("SystemSave", _PlayDesignerConfigSettings.SystemSave),
                new XElement("KCDFilename", _PlayDesignerConfigSettings.KCDFilename),
                new XElement("LastDataUpdate", _PlayDesignerConfigSettings.LastDataUpdate)),
            new XElement("UI",
                new XElement("DesignTabBackground", _DesignTabBackgroundColor),
                new XElement("DesignTab2DBackground", _DesignTab2DBackground),
                new XElement("DesignTab3DBackground", _DesignTab3DBackground),
                new XElement("MainMenuBarColor", _MainMenuBarColor),
                new XElement("SitePlan3D", true),
                new XElement("HWAcceleration", _PlayDesignerConfigSettings.HWAcceleration)));

        // The root receives only this one Settings child, so the saved document holds exactly one
        // Settings element.
        configRoot.Root.Add(parentElement);
        configRoot.Save(_pdConfigPath);
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
        throw new Exception("Error writing to PlayDesigner.config file.");
      }
    }

    /// <summary>
    /// Resets the static settings, reads the XML file and returns that same static object. If the
    /// designer executable is missing, it reads nothing and returns the current settings untouched.
    /// An element read with First() alone must exist, or InvalidOperationException ends the load.
    /// Elements guarded by Count() are optional and keep the PlayDesignerConfig default when
    /// absent.
    /// </summary>
    public static PlayDesignerConfig LoadPlayDesignerConfig()
    {
      string _PlayDesignerName = "PlayDesigner";
      string _LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      string _pdConfigPath = $"{_LocalAppData}\\{_PlayDesignerName}\\{_PlayDesignerName}.config";
      string _saltString = GTPDBSRV1.Salt;
      string _PlayDesignerExe = $"{PDU.Instance.BinariesPath}PlayDesigner.exe";
      if (!File.Exists(_PlayDesignerExe)) return _PlayDesignerConfigSettings;
      // The reset happens before the missing-file check. On a first run the defaults are therefore
      // saved as the new file and then read straight back.
      _PlayDesignerConfigSettings = new PlayDesignerConfig();
      if (!Directory.Exists($"{_LocalAppData}\\{_PlayDesignerName}"))
      {
        Directory.CreateDirectory($"{_LocalAppData}\\{_PlayDesignerName}");
      }

      // Writing a file from defaults when none exists means every required element below is
      // present when it is read.
      if (!File.Exists(_pdConfigPath))
      {
        StaticSavePlayDesignerConfig();
      }

      XDocument configRoot = XDocument.Load(_pdConfigPath);
      // Version data comes from the executable's Comments field when that is non-empty. Only when
      // it is empty do the version and filenames come from the saved XML.
      FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(_PlayDesignerExe);

      if (versionInfo.Comments != string.Empty)
      {
        // The first nine characters are the version and the tenth is the alpha suffix. Comments
        // "123456789b" gives version "123456789" and alpha "b". A nine-character value gives no
        // alpha, and characters after the tenth are dropped from both.
        _PlayDesignerConfigSettings.Local_ApplicationVersion = versionInfo.Comments.Length > 9 ? $"{versionInfo.Comments.Substring(0, 9)}" : versionInfo.Comments;
        var appAlpha = string.Empty;

        if (versionInfo.Comments.Length > 9)
          appAlpha = $"{versionInfo.Comments.Substring(9, 1)}";

        _PlayDesignerConfigSettings.Local_AppAlpha = appAlpha;
        // The update filenames keep the full Comments text. "123456789b" yields
        // PD_Update123456789b_Full.exe for Rep and PD_Update123456789b.exe for both IT and
        // Internal.
        string DS_Update_filename = $"PD_Update{versionInfo.Comments}_Full.exe";
        string IT_Update_filename = $"PD_Update{versionInfo.Comments}.exe";

        _PlayDesignerConfigSettings.Local_ApplicationFilenameRep = $"{DS_Update_filename}";
        _PlayDesignerConfigSettings.Local_ApplicationFilenameIT = $"{IT_Update_filename}";
        _PlayDesignerConfigSettings.Local_ApplicationFilenameInternal = $"{IT_Update_filename}";
      }
      else
      {
        // ApplicationVersion, ApplicationFilenameIT and ApplicationFilenameInternal are required
        // here. ApplicationFilenameRep is optional, and the Rep filename keeps its default when
        // that element is absent.
        _PlayDesignerConfigSettings.Local_ApplicationVersion = configRoot.Root.Element("Settings").Descendants("Version").Descendants("ApplicationVersion").First().Value;
        _PlayDesignerConfigSettings.Local_ApplicationFilenameIT = configRoot.Root.Element("Settings").Descendants("Version").Descendants("ApplicationFilenameIT").First().Value;
        _PlayDesignerConfigSettings.Local_ApplicationFilenameInternal = configRoot.Root.Element("Settings").Descendants("Version").Descendants("ApplicationFilenameInternal").First().Value;
        string DS_Filename = "";
        if (configRoot.Root.Element("Settings").Descendants("Version").Descendants("ApplicationFilenameRep").Count() > 0)
        {
          DS_Filename = configRoot.Root.Element("Settings").Descendants("Version").Descendants("ApplicationFilenameRep").First().Value;
          _PlayDesignerConfigSettings.Local_ApplicationFilenameRep = DS_Filename;
        }
      }

      // A missing or empty UserTypeOverride element leaves the override at its default, matching
      // the save side, which writes empty text when there is no override.
      string userTypeOverride = string.Empty;
      if (configRoot.Root.Element("Settings").Descendants("Version").Descendants("UserTypeOverride").Count() > 0)
        userTypeOverride = configRoot.Root.Element("Settings").Descendants("Version").Descendants("UserTypeOverride").First().Value;
      if (userTypeOverride != null && userTypeOverride != string.Empty)
        _PlayDesignerConfigSettings.UserTypeOverride = Security.Decrypt(userTypeOverride, _saltString);

      // LauncherVersion and LauncherFilename are optional. When present they replace the defaults
      // and feed the launcher filename check in the next save.
      string launcherVersion = string.Empty;
      if (configRoot.Root.Element("Settings").Descendants("Version").Descendants("LauncherVersion").Count() > 0)
      {
        launcherVersion = configRoot.Root.Element("Settings").Descendants("Version").Descendants("LauncherVersion").First().Value;
        _PlayDesignerConfigSettings.LauncherVersion = launcherVersion;
      }

      string launcherFilename = string.Empty;
      if (configRoot.Root.Element("Settings").Descendants("Version").Descendants("LauncherFilename").Count() > 0)
      {
        launcherFilename = configRoot.Root.Element("Settings").Descendants("Version").Descendants("LauncherFilename").First().Value;
        _PlayDesignerConfigSettings.LauncherFilename = launcherFilename;
      }

      // Each of the ten server credentials, a username and a password for each of five servers, is
      // optional. When the stored text contains "=", it is decrypted with the salt, which mirrors
      // the save side writing such text unchanged.
      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("Update_SFTP_Username").Count() > 0)
      {
        var Update_SFTP_Username = configRoot.Root.Element("Settings").Descendants("Server").Descendants("Update_SFTP_Username").First().Value;
        if (Update_SFTP_Username.Contains("="))
        {
          _PlayDesignerConfigSettings.Update_SFTP_Username = Security.Decrypt(Update_SFTP_Username, _saltString);
          if (_PlayDesignerConfigSettings.Update_SFTP_Username.Contains("=")) _PlayDesignerConfigSettings.Update_SFTP_Username = Security.Decrypt("Update_SFTP_Username", _saltString);
        }
        else
          _PlayDesignerConfigSettings.Update_SFTP_Username = Security.Decrypt("Update_SFTP_Username", _saltString);
      }
      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("Update_SFTP_Password").Count() > 0)
      {
        var Update_SFTP_Password = configRoot.Root.Element("Settings").Descendants("Server").Descendants("Update_SFTP_Password").First().Value;
        if (Update_SFTP_Password.Contains("="))
        {
          _PlayDesignerConfigSettings.Update_SFTP_Password = Security.Decrypt(Update_SFTP_Password, _saltString);
          if (_PlayDesignerConfigSettings.Update_SFTP_Password.Contains("=")) _PlayDesignerConfigSettings.Update_SFTP_Password = Security.Decrypt("Update_SFTP_Password", _saltString);
        }
        else
          _PlayDesignerConfigSettings.Update_SFTP_Password = Security.Decrypt("Update_SFTP_Password", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("XML_SFTP_Username").Count() > 0)
      {
        var XML_SFTP_Username = configRoot.Root.Element("Settings").Descendants("Server").Descendants("XML_SFTP_Username").First().Value;
        if (XML_SFTP_Username.Contains("="))
        {
          _PlayDesignerConfigSettings.XML_SFTP_Username = Security.Decrypt(XML_SFTP_Username, _saltString);
          if (_PlayDesignerConfigSettings.XML_SFTP_Username.Contains("=")) _PlayDesignerConfigSettings.XML_SFTP_Username = Security.Decrypt("XML_SFTP_Username", _saltString);
        }
        else
          _PlayDesignerConfigSettings.XML_SFTP_Username = Security.Decrypt("XML_SFTP_Username", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("XML_SFTP_Password").Count() > 0)
      {
        var XML_SFTP_Password = configRoot.Root.Element("Settings").Descendants("Server").Descendants("XML_SFTP_Password").First().Value;
        if (XML_SFTP_Password.Contains("="))
        {
          _PlayDesignerConfigSettings.XML_SFTP_Password = Security.Decrypt(XML_SFTP_Password, _saltString);
          if (_PlayDesignerConfigSettings.XML_SFTP_Password.Contains("=")) _PlayDesignerConfigSettings.XML_SFTP_Password = Security.Decrypt("XML_SFTP_Password", _saltString);
        }
        else
          _PlayDesignerConfigSettings.XML_SFTP_Password = Security.Decrypt("XML_SFTP_Password", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("LIBRARY_SFTP_Username").Count() > 0)
      {
        var LIBRARY_SFTP_Username = configRoot.Root.Element("Settings").Descendants("Server").Descendants("LIBRARY_SFTP_Username").First().Value;
        if (LIBRARY_SFTP_Username.Contains("="))
        {
          _PlayDesignerConfigSettings.LIBRARY_SFTP_Username = Security.Decrypt(LIBRARY_SFTP_Username, _saltString);
          if (_PlayDesignerConfigSettings.LIBRARY_SFTP_Username.Contains("=")) _PlayDesignerConfigSettings.LIBRARY_SFTP_Username = Security.Decrypt("LIBRARY_SFTP_Username", _saltString);
        }
        else
          _PlayDesignerConfigSettings.LIBRARY_SFTP_Username = Security.Decrypt("LIBRARY_SFTP_Username", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("LIBRARY_SFTP_Password").Count() > 0)
      {
        var LIBRARY_SFTP_Password = configRoot.Root.Element("Settings").Descendants("Server").Descendants("LIBRARY_SFTP_Password").First().Value;
        if (LIBRARY_SFTP_Password.Contains("="))
        {
          _PlayDesignerConfigSettings.LIBRARY_SFTP_Password = Security.Decrypt(LIBRARY_SFTP_Password, _saltString);
          if (_PlayDesignerConfigSettings.LIBRARY_SFTP_Password.Contains("=")) _PlayDesignerConfigSettings.LIBRARY_SFTP_Password = Security.Decrypt("LIBRARY_SFTP_Password", _saltString);
        }
        else
          _PlayDesignerConfigSettings.LIBRARY_SFTP_Password = Security.Decrypt("LIBRARY_SFTP_Password", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("SPECS_SFTP_Username").Count() > 0)
      {
        var SPECS_SFTP_Username = configRoot.Root.Element("Settings").Descendants("Server").Descendants("SPECS_SFTP_Username").First().Value;
        if (SPECS_SFTP_Username.Contains("="))
        {
          _PlayDesignerConfigSettings.SPECS_SFTP_Username = Security.Decrypt(SPECS_SFTP_Username, _saltString);
          if (_PlayDesignerConfigSettings.SPECS_SFTP_Username.Contains("=")) _PlayDesignerConfigSettings.SPECS_SFTP_Username = Security.Decrypt("SPECS_SFTP_Username", _saltString);
        }
        else
          _PlayDesignerConfigSettings.SPECS_SFTP_Username = Security.Decrypt("SPECS_SFTP_Username", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("SPECS_SFTP_Password").Count() > 0)
      {
        var SPECS_SFTP_Password = configRoot.Root.Element("Settings").Descendants("Server").Descendants("SPECS_SFTP_Password").First().Value;
        if (SPECS_SFTP_Password.Contains("="))
        {
          _PlayDesignerConfigSettings.SPECS_SFTP_Password = Security.Decrypt(SPECS_SFTP_Password, _saltString);
          if (_PlayDesignerConfigSettings.SPECS_SFTP_Password.Contains("=")) _PlayDesignerConfigSettings.SPECS_SFTP_Password = Security.Decrypt("SPECS_SFTP_Password", _saltString);
        }
        else
          _PlayDesignerConfigSettings.SPECS_SFTP_Password = Security.Decrypt("SPECS_SFTP_Password", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("IMAGES_SFTP_Username").Count() > 0)
      {
        var IMAGES_SFTP_Username = configRoot.Root.Element("Settings").Descendants("Server").Descendants("IMAGES_SFTP_Username").First().Value;
        if (IMAGES_SFTP_Username.Contains("="))
        {
          _PlayDesignerConfigSettings.IMAGES_SFTP_Username = Security.Decrypt(IMAGES_SFTP_Username, _saltString);
          if (_PlayDesignerConfigSettings.IMAGES_SFTP_Username.Contains("=")) _PlayDesignerConfigSettings.IMAGES_SFTP_Username = Security.Decrypt("IMAGES_SFTP_Username", _saltString);
        }
        else
          _PlayDesignerConfigSettings.IMAGES_SFTP_Username = Security.Decrypt("IMAGES_SFTP_Username", _saltString);
      }

      if (configRoot.Root.Element("Settings").Descendants("Server").Descendants("IMAGES_SFTP_Password").Count() > 0)
      {
        var IMAGES_SFTP_Password = configRoot.Root.Element("Settings").Descendants("Server").Descendants("IMAGES_SFTP_Password").First().Value;
        if (IMAGES_SFTP_Password.Contains("="))
        {
          _PlayDesignerConfigSettings.IMAGES_SFTP_Password = Security.Decrypt(IMAGES_SFTP_Password, _saltString);
          if (_PlayDesignerConfigSettings.IMAGES_SFTP_Password.Contains("=")) _PlayDesignerConfigSettings.IMAGES_SFTP_Password = Security.Decrypt("IMAGES_SFTP_Password", _saltString);
        }
        else
          _PlayDesignerConfigSettings.IMAGES_SFTP_Password = Security.Decrypt("IMAGES_SFTP_Password", _saltString);
      }
      // From here on, the web addresses, install path, views, most distributor fields,
      // credentials, list defaults, price adjustment, KCDFilename and LastDataUpdate are required
      // elements.
      _PlayDesignerConfigSettings.DefaultWebsite = configRoot.Root.Element("Settings").Descendants("WebAddresses").Descendants("DefaultWebsite").First().Value;
      _PlayDesignerConfigSettings.DefaultWebsiteSearch = configRoot.Root.Element("Settings").Descendants("WebAddresses").Descendants("DefaultWebsiteSearch").First().Value;
      _PlayDesignerConfigSettings.QuavivanServerIP = configRoot.Root.Element("Settings").Descendants("WebAddresses").Descendants("QuavivanServerIP").First().Value;

      // Only the install path and the Reps support and library paths are read back. The Internal
      // and IT path fields keep their PlayDesignerConfig defaults after a load.
      _PlayDesignerConfigSettings.PlayDesignerInstallPath = configRoot.Root.Element("Settings").Descendants("Paths").Descendants("PlayDesignerInstallPath").First().Value;
      _PlayDesignerConfigSettings.SupportPathReps = configRoot.Root.Element("Settings").Descendants("Paths").Descendants("SupportPathReps").First().Value;
      _PlayDesignerConfigSettings.LibraryPathReps = configRoot.Root.Element("Settings").Descendants("Paths").Descendants("LibraryPathReps").First().Value;

      // SearchDirectory is the one path allowed to be missing. Any failure while reading it falls
      // back to an empty string.
      try
      {
        _PlayDesignerConfigSettings.SearchDirectory = configRoot.Root.Element("Settings").Descendants("Paths").Descendants("SearchDirectory").First().Value;
      }
      catch
      {
        _PlayDesignerConfigSettings.SearchDirectory = string.Empty;
      }

      _PlayDesignerConfigSettings.SWView = configRoot.Root.Element("Settings").Descendants("Views").Descendants("SWView").First().Value;
      _PlayDesignerConfigSettings.SEView = configRoot.Root.Element("Settings").Descendants("Views").Descendants("SEView").First().Value;
      _PlayDesignerConfigSettings.NWView = configRoot.Root.Element("Settings").Descendants("Views").Descendants("NWView").First().Value;
      _PlayDesignerConfigSettings.NEView = configRoot.Root.Element("Settings").Descendants("Views").Descendants("NEView").First().Value;

      _PlayDesignerConfigSettings.CompanyName = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("CompanyName").First().Value;
      _PlayDesignerConfigSettings.RepAbbrev = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("RepAbbrev").First().Value;
      _PlayDesignerConfigSettings.LogoImagePath = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("LogoImagePath").First().Value;
      // SalesContact, PhoneNumber, CellNumber, FaxNumber and EmailAddress are optional and default
      // to empty. The address lines and ClientLetterBody that follow are required.
      _PlayDesignerConfigSettings.SalesContact = (configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("SalesContact").Count() > 0) ?
          configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("SalesContact").First().Value : "";
      _PlayDesignerConfigSettings.PhoneNumber = (configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("PhoneNumber").Count() > 0) ?
          configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("PhoneNumber").First().Value : "";
      _PlayDesignerConfigSettings.CellNumber = (configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("CellNumber").Count() > 0) ?
          configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("CellNumber").First().Value : "";
      _PlayDesignerConfigSettings.FaxNumber = (configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("FaxNumber").Count() > 0) ?
          configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("FaxNumber").First().Value : "";
      _PlayDesignerConfigSettings.EmailAddress = (configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("EmailAddress").Count() > 0) ?
          configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("EmailAddress").First().Value : "";
      _PlayDesignerConfigSettings.AddressLine1 = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("AddressLine1").First().Value;
      _PlayDesignerConfigSettings.AddressLine2 = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("AddressLine2").First().Value;
      _PlayDesignerConfigSettings.AddressCity = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("AddressCity").First().Value;
      _PlayDesignerConfigSettings.AddressState = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("AddressState").First().Value;
      _PlayDesignerConfigSettings.AddresssZip = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("AddresssZip").First().Value;
      _PlayDesignerConfigSettings.ClientLetterBody = configRoot.Root.Element("Settings").Descendants("DistributorInfo").Descendants("ClientLetterBody").First().Value;

      _PlayDesignerConfigSettings.PD_SerialNumber = configRoot.Root.Element("Settings").Descendants("Credentials").Descendants("PD_SerialNumber").First().Value;
      _PlayDesignerConfigSettings.PD_Username = configRoot.Root.Element("Settings").Descendants("Credentials").Descendants("PD_Username").First().Value;

      _PlayDesignerConfigSettings.AgeRangeDefault = Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("ListDefaults").Descendants("AgeRangeDefault").First().Value);
      _PlayDesignerConfigSettings.MountingTypeDefault = Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("ListDefaults").Descendants("MountingTypeDefault").First().Value);
      _PlayDesignerConfigSettings.SystemTypeDefault = Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("ListDefaults").Descendants("SystemTypeDefault").First().Value);
      _PlayDesignerConfigSettings.ProductTypeDefault = Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("ListDefaults").Descendants("ProductTypeDefault").First().Value);

      _PlayDesignerConfigSettings.PriceAdjustment = Convert.ToDouble(configRoot.Root.Element("Settings").Descendants("Pricing").Descendants("PriceAdjustment").First().Value);

      // These Misc flags are optional. Convert.ToBoolean accepts "true" or "false" in any letter
      // case and throws on other text.
      if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("UpdateLibraryTree") != null)
        if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("UpdateLibraryTree").Count() > 0)
          _PlayDesignerConfigSettings.UpdateLibraryTree = Convert.ToBoolean(configRoot.Root.Element("Settings").Descendants("Misc").Descendants("UpdateLibraryTree").First().Value);

      if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("RoofHeightOverride") != null)
        if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("RoofHeightOverride").Count() > 0)
          _PlayDesignerConfigSettings.RoofHeightOverride = Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("Misc").Descendants("RoofHeightOverride").First().Value);

      if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("ShowPricing") != null)
        if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("ShowPricing").Count() > 0)
          _PlayDesignerConfigSettings.ShowPricing = Convert.ToBoolean(configRoot.Root.Element("Settings").Descendants("Misc").Descendants("ShowPricing").First().Value);

      if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("SystemSave") != null)
        if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("SystemSave").Count() > 0)
          _PlayDesignerConfigSettings.SystemSave = Convert.ToBoolean(configRoot.Root.Element("Settings").Descendants("Misc").Descendants("SystemSave").First().Value);

      // Missing output multipliers default to 5: the string "5" for OutputMultiplier and the
      // integer 5 for the 2D and 3D values.
      _PlayDesignerConfigSettings.OutputMultiplier = ((configRoot.Root.Element("Settings").Descendants("Misc").Descendants("OutputMultiplier").Count() != 0) ?
          configRoot.Root.Element("Settings").Descendants("Misc").Descendants("OutputMultiplier").First().Value : "5");

      _PlayDesignerConfigSettings.Output2DMultiplier = ((configRoot.Root.Element("Settings").Descendants("Misc").Descendants("Output2DMultiplier").Count() != 0) ?
          Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("Misc").Descendants("Output2DMultiplier").First().Value) : 5);

      _PlayDesignerConfigSettings.Output3DMultiplier = ((configRoot.Root.Element("Settings").Descendants("Misc").Descendants("Output3DMultiplier").Count() != 0) ?
          Convert.ToInt32(configRoot.Root.Element("Settings").Descendants("Misc").Descendants("Output3DMultiplier").First().Value) : 5);

      _PlayDesignerConfigSettings.KCDFilename = configRoot.Root.Element("Settings").Descendants("Misc").Descendants("KCDFilename").First().Value;

      // ColorWarning and GridBackground become true only for the exact lowercase text "true";
      // "True" reads as false. Values saved by this class match, because XElement writes booleans
      // in lowercase.
      if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("ColorWarning").Count() > 0)
        _PlayDesignerConfigSettings.ColorWarning = (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("ColorWarning").First().Value == "true");

      if (configRoot.Root.Element("Settings").Descendants("Misc").Descendants("GridBackground").Count() > 0)
      {
        var gridBackground = configRoot.Root.Element("Settings").Descendants("Misc").Descendants("GridBackground").First().Value;
        _PlayDesignerConfigSettings.GridBackground = (gridBackground == "true");
      }

      _PlayDesignerConfigSettings.LastDataUpdate = configRoot.Root.Element("Settings").Descendants("Misc").Descendants("LastDataUpdate").First().Value;

      // An older file that has DesignTabBackground but no DesignTab2DBackground gets the old color
      // copied into the 2D background. When the 2D element exists, the block below sets the 2D
      // color from it instead.
      if (configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTabBackground").Count() > 0 && configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab2DBackground").Count() == 0)
      {
        string[] colorChars = configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTabBackground").First().Value.Split(',');

        // Each color needs four comma-separated integers in A,R,G,B order; "255,30,30,30" gives
        // opaque dark grey. Fewer parts throw IndexOutOfRangeException, and values outside 0 to
        // 255 make FromArgb throw ArgumentException.
        int Alpha = Convert.ToInt32(colorChars[0]);
        int Red = Convert.ToInt32(colorChars[1]);
        int Green = Convert.ToInt32(colorChars[2]);
        int Blue = Convert.ToInt32(colorChars[3]);

        _PlayDesignerConfigSettings.DesignTab2DBackground = Color.FromArgb(Alpha, Red, Green, Blue);
      }

      if (configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab2DBackground") != null && configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab2DBackground").Count() > 0)
      {
        string[] colorChars = configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab2DBackground").First().Value.Split(',');

        int Alpha = Convert.ToInt32(colorChars[0]);
        int Red = Convert.ToInt32(colorChars[1]);
        int Green = Convert.ToInt32(colorChars[2]);
        int Blue = Convert.ToInt32(colorChars[3]);

        _PlayDesignerConfigSettings.DesignTab2DBackground = Color.FromArgb(Alpha, Red, Green, Blue);
      }

      if (configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab3DBackground") != null && configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab3DBackground").Count() > 0)
      {
        string[] colorChars = configRoot.Root.Element("Settings").Descendants("UI").Descendants("DesignTab3DBackground").First().Value.Split(',');

        int Alpha = Convert.ToInt32(colorChars[0]);
        int Red = Convert.ToInt32(colorChars[1]);
        int Green = Convert.ToInt32(colorChars[2]);
        int Blue = Convert.ToInt32(colorChars[3]);

        _PlayDesignerConfigSettings.DesignTab3DBackground = Color.FromArgb(Alpha, Red, Green, Blue);
      }

      if (configRoot.Root.Element("Settings").Descendants("UI").Descendants("MainMenuBarColor").Count() > 0)
      {
        string[] colorChars = configRoot.Root.Element("Settings").Descendants("UI").Descendants("MainMenuBarColor").First().Value.Split(',');

        int Alpha = Convert.ToInt32(colorChars[0]);
        int Red = Convert.ToInt32(colorChars[1]);
        int Green = Convert.ToInt32(colorChars[2]);
        int Blue = Convert.ToInt32(colorChars[3]);

        _PlayDesignerConfigSettings.MainMenuBarColor = Color.FromArgb(Alpha, Red, Green, Blue);
      }

      // A missing HWAcceleration element sets the flag to false explicitly rather than leaving the
      // default.
      if (configRoot.Root.Element("Settings").Descendants("UI").Descendants("HWAcceleration") != null && configRoot.Root.Element("Settings").Descendants("UI").Descendants("HWAcceleration").Count() > 0)
      {
        _PlayDesignerConfigSettings.HWAcceleration = Convert.ToBoolean(configRoot.Root.Element("Settings").Descendants("UI").Descendants("HWAcceleration").First().Value);
      }
      else
      {
        _PlayDesignerConfigSettings.HWAcceleration = false;
      }

      return _PlayDesignerConfigSettings;
    }

    /// <summary>
    /// Copies the IT, Internal and Rep update filenames from the version record into both the
    /// settings and this window's mirror fields, stamps appVersion as ApplicationVersion and
    /// rewrites the settings file. PlayDesignerVersion must already hold the database record.
    /// Nothing happens when the designer executable is missing.
    /// </summary>
    private void WriteAppVersionToFile(string appVersion, bool updateVersion)
    {
      string _PlayDesignerExe = $"{PDU.Instance.BinariesPath}PlayDesigner.exe";
      if (File.Exists(_PlayDesignerExe))
      {
        _PlayDesignerConfigSettings.ApplicationFilenameIT = PlayDesignerVersion.IT_Application_Filename;
        _IT_PlayDesignerUpdateFilename = PlayDesignerVersion.IT_Application_Filename;

        _PlayDesignerConfigSettings.ApplicationFilenameInternal = PlayDesignerVersion.Internal_Application_Filename;
        _Internal_PlayDesignerUpdateFilename = PlayDesignerVersion.Internal_Application_Filename;

        _PlayDesignerConfigSettings.ApplicationFilenameRep = PlayDesignerVersion.Rep_Application_Filename;
        _Rep_PlayDesignerUpdateFilename = PlayDesignerVersion.Rep_Application_Filename;

        _PlayDesignerConfigSettings.ApplicationVersion = appVersion;
        StaticSavePlayDesignerConfig();
      }
    }

    /// <summary>
    /// Called by the save method, so each write carries the current machine's CPU details and drive
    /// C details.
    /// </summary>
    private static void GetHardwareInfo()
    {
      _PlayDesignerConfigSettings.CPUproperties = Hardware.getCPUInfo();
      _PlayDesignerConfigSettings.HDDproperties = Hardware.getHDDInfo("C");
    }

    #endregion

    #region MAIN METHODS

    /// <summary>
    /// The version table name is stored encrypted and is decrypted with the shared salt before the
    /// query. The returned record feeds the download, filename and version checks.
    /// </summary>
    private VersionType GetPlayDesignerVersionFromDatabase()
    {
      var encryptedTableName = "PLKHQ+0hOgvaV3nuNRlooqfm90wn5/xC9+Huma6z+Zg=";
      var _saltString = GTPDBSRV1.Salt;
      string tableName = Security.Decrypt(encryptedTableName, _saltString);
      return GTPDBSRV1.GetPlayDesignerApplicationData(tableName);
    }

    /// <summary>
    /// Maps the user type, compared in upper case, to a support folder from the settings. DEVELOPER
    /// and REP share the Reps path, ADMINISTRATOR uses IT, and INTERNAL and SOLD use Internal. Any
    /// other type returns an empty string, which makes later file paths relative to the working
    /// directory.
    /// </summary>
    private string GetSupportPath(PlayDesignerUser UserInformation)
    {
      string ReturnValue = string.Empty;

      switch (UserInformation.UserType.ToUpper())
      {
        case "DEVELOPER":
          ReturnValue = _PlayDesignerConfigSettings.SupportPathReps;
          break;
        case "ADMINISTRATOR":
          ReturnValue = _PlayDesignerConfigSettings.SupportPathIT;
          break;
        case "INTERNAL":
          ReturnValue = _PlayDesignerConfigSettings.SupportPathInternal;
          break;
        case "SOLD":
          ReturnValue = _PlayDesignerConfigSettings.SupportPathInternal;
          break;
        case "REP":
          ReturnValue = _PlayDesignerConfigSettings.SupportPathReps;
          break;
      }

      return ReturnValue;
    }

    /// <summary>
    /// Picks the version stamp in this order: the first attribute of a Library child of the root,
    /// then the text of a Version child, then the root's own first attribute. A missing file,
    /// malformed XML, or a chosen element with no attributes, whose null FirstAttribute throws, all
    /// yield "ERROR". That text is then compared against the database value like any other version.
    /// </summary>
    public static string GetXMLVersion(string fileName)
    {
      string returnString;

      if (File.Exists(fileName))
      {
        try
        {
          XDocument xmlFile = XDocument.Load(fileName);
          if (xmlFile != null && xmlFile.Root.Element("Library") != null)
            returnString = xmlFile.Root.Element("Library").FirstAttribute.Value;
          else if (xmlFile != null && xmlFile.Root.Element("Version") != null)
            returnString = xmlFile.Root.Element("Version").Value;
          else if (xmlFile != null)
            returnString = xmlFile.Root.FirstAttribute.Value;
          else
            returnString = "ERROR";
        }
        catch
        {
          returnString = "ERROR";
        }
      }
      else
        returnString = "ERROR";

      return returnString;
    }

    /// <summary>
    /// FileMode.Create creates or truncates the destination before the server is contacted, so a
    /// failed connection or transfer leaves an empty or partial file. Paths are plain
    /// concatenation: SourcePath "/" plus "ColorData.xml" fetches "/ColorData.xml", and
    /// DestinationPath must end with a separator. Any exception is shown in a message box and
    /// reported as false.
    /// </summary>
    public bool SFTPDownloadFile(SFTPCredentials creds, string filename, string SourcePath, string DestinationPath)
    {
      try
      {
        GC.Collect();
        using (FileStream fs = new FileStream(DestinationPath + filename, FileMode.Create))
        {
          // The client is disposed when this block ends and the stream right after it, so the file
          // is written and closed before true is returned.
          using (var client = new Renci.SshNet.SftpClient(creds.Host, creds.Port, creds.UserName, creds.Password))
          {
            client.Connect();
            client.DownloadFile(SourcePath + filename, fs);
          }
        }


        return true;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        return false;
      }
    }

    /// <summary>
    /// Does work only for REP users, against the support folder from GetSupportPath. A first pass
    /// fetches every listed XML file that is missing or empty. A second pass reads each known
    /// file's embedded version and, on a mismatch with the database record, deletes and
    /// re-downloads that file. Failures from the second pass are collected and shown together at
    /// the end.
    /// </summary>
    private void DownloadXMLFilesAsNeeded(string SupportURL, PlayDesignerUser UserInformation)
    {
      if (UserInformation.UserType.ToUpper() == "REP")
      {
        string _SupportPath = GetSupportPath(UserInformation);
        string _ErrorMessages = string.Empty;

        // The host is decrypted from the settings with the shared salt. The XML username and
        // password were already decrypted by LoadPlayDesignerConfig.
        string _host = Security.Decrypt(PlayDesignerConfigSettings.SFTP_Host, GTPDBSRV1.Salt);
        string _port = Security.Decrypt(PlayDesignerConfigSettings.SFTP_Port, GTPDBSRV1.Salt);
        SFTPCredentials creds = new SFTPCredentials()
        {
          Host = _host,
          Port = 22,
          UserName = PlayDesignerConfigSettings.XML_SFTP_Username,
          Password = PlayDesignerConfigSettings.XML_SFTP_Password
        };

        //get all missing or empty files first
        Dispatcher.Invoke(() =>
        {
          // Dispatcher.Invoke waits until this pass has finished, so the version pass below sees
          // the files it fetched. A zero-length file counts as missing, which also restores a file
          // left empty by an earlier failed download.
          foreach (KeyValuePair<string, string> kvp in PDU.Instance.XMLFilenames)
          {
            if (!File.Exists(_SupportPath + kvp.Value) || new FileInfo(_SupportPath + kvp.Value).Length == 0)
            {
              SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
            }
          }
        }, System.Windows.Threading.DispatcherPriority.ContextIdle);

        //check for updates if any
        foreach (KeyValuePair<string, string> kvp in PDU.Instance.XMLFilenames)
        {
          // Files still absent after the first pass are skipped, and a file name that matches no
          // case below is left untouched.
          if (File.Exists(_SupportPath + kvp.Value))
          {
            switch (kvp.Value)
            {
              // On a version mismatch it beeps, deletes the local copy and downloads again. If
              // that fails, the remote path, such as "/ComponentData.xml" for SupportURL "/", is
              // added to the error list.
              case "ComponentData.xml":
                string componentDataVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseComponentDataVersion = PlayDesignerVersion.ComponentDataVersion;
                if (componentDataVersion != dataBaseComponentDataVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }

                break;
              case "FillerData.xml":
                string fillerDataVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBasefillerDataVersion = PlayDesignerVersion.FillerDataVersion;
                if (fillerDataVersion != dataBasefillerDataVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "ColorData.xml":
                string colorDataVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBasecolorDataVersion = PlayDesignerVersion.ColorDataVersion;
                if (colorDataVersion != dataBasecolorDataVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "CustomColorSchemes.xml":
                if (!File.Exists(_SupportPath + kvp.Value))
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "MateTypeRules.xml":
                string mateTypeRulesVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseMateTypeRulesVersion = PlayDesignerVersion.MateTypeRulesVersion;
                if (mateTypeRulesVersion != dataBaseMateTypeRulesVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "ReplacementLog.xml":
                string replacementLogVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseReplacementLogVersion = PlayDesignerVersion.ReplacementLogVersion;
                if (replacementLogVersion != dataBaseReplacementLogVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "RevisionNotes.xml":
                string revisionNotesVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseRevisionNotesVersion = PlayDesignerVersion.RevisionNotesVersion;
                if (revisionNotesVersion != dataBaseRevisionNotesVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              // For CustomData, RotoData and AXData, an empty database version means no refresh,
              // whatever version the local file holds.
              case "CustomData.xml":
                string customDataVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseCustomDataVersion = PlayDesignerVersion.CustomDataVersion;
                if (dataBaseCustomDataVersion != string.Empty && customDataVersion != dataBaseCustomDataVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "RotoData.xml":
                string RotoDataVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseRotoDataVersion = PlayDesignerVersion.RotoDataVersion;
                if (dataBaseRotoDataVersion != string.Empty && RotoDataVersion != dataBaseRotoDataVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
              case "AXData.xml":
                string AXDataVersion = GetXMLVersion(_SupportPath + kvp.Value);
                string dataBaseAXDataVersion = PlayDesignerVersion.AXDataVersion;
                if (dataBaseAXDataVersion != string.Empty && AXDataVersion != dataBaseAXDataVersion)
                {
                  Utilities.Utilities.TripleBeep(1000, 1400, 1200);
                  File.Delete(_SupportPath + kvp.Value);
                  string message = SupportURL + kvp.Value;
                  bool downloaded = SFTPDownloadFile(creds, kvp.Value, SupportURL, _SupportPath);
                  if (downloaded == false) _ErrorMessages += $"{message}\n";
                }
                break;
            }
          }
        }

        // One box lists every failed path, one per line, in addition to the boxes SFTPDownloadFile
        // already showed for each failure.
        if (_ErrorMessages != string.Empty)
        {
          MessageBox.Show(_ErrorMessages, "Download Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
      }
    }

    /// <summary>
    /// Returns the text of the .filename file in the _PlayDesignerName folder under
    /// LocalApplicationData, or the literal "Filename" when that file is absent.
    /// </summary>
    private string GetAttributeFilename()
    {
      string _localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      string _filenameAttributePath = $"{_PlayDesignerName}\\{_PlayDesignerName}.filename";
      string _path = $"{_localAppDataPath}\\{_filenameAttributePath}";

      if (File.Exists(_path))
      {
        return File.ReadAllText(_path);
      }
      else
        return "Filename";
    }

    // method called to check for Play Designer version
    public bool CheckPlayDesignerVersion(string appVersion, string appalpha)
    {
      // Returns true when the installed version may run. Administrators and the DevUser are
      // checked against the IT version, INTERNAL and SOLD users against the Internal version, and
      // everyone else against the general one. Versions are compared as integers from
      // ConvertVersionToInt: a lower local value fails and a higher one passes. On equal numbers,
      // matching alphas pass; differing alphas with a non-empty published alpha are ranked by
      // ConvertAlphaToInt, and a lower local rank fails. Other combinations fall through to false.
      int localVersion = Utilities.Utilities.ConvertVersionToInt(appVersion, 9);
      int pubVersion = Utilities.Utilities.ConvertVersionToInt(PlayDesignerVersion.Application_Version, 9);
      string changeDate = PlayDesignerVersion.Application_Version;
      string alpha = PlayDesignerVersion.Application_Alpha;
      if (PDU.Instance.UserType.ToUpper() == "ADMINISTRATOR" || PDU.Instance.User_Name == PDU.Instance.DevUser)
      {
        pubVersion = Utilities.Utilities.ConvertVersionToInt(PlayDesignerVersion.IT_Application_Version, 9);
        changeDate = PlayDesignerVersion.IT_Application_Version;
        alpha = PlayDesignerVersion.IT_Alpha;
      }
      else if (PDU.Instance.UserType.ToUpper() == "INTERNAL" || PDU.Instance.UserType.ToUpper() == "SOLD")
      {
        pubVersion = Utilities.Utilities.ConvertVersionToInt(PlayDesignerVersion.Internal_Application_Version, 9);
        changeDate = PlayDesignerVersion.Internal_Application_Version;
        alpha = PlayDesignerVersion.Internal_Alpha;
      }

      if (localVersion != pubVersion && localVersion < pubVersion)
      {
        return false;
      }
      else if (localVersion > pubVersion)
        return true;
      else if (localVersion == pubVersion)
      {
        if (appalpha != alpha && alpha != string.Empty)
        {
          int local = Utilities.Utilities.ConvertAlphaToInt(appalpha);
          int publish = Utilities.Utilities.ConvertAlphaToInt(alpha);
          // Console lines trace the alpha comparison only and do not affect the result.
          Console.WriteLine($"Current PD Version: {localVersion}, Published Version: {pubVersion}");
          Console.WriteLine($"Current PD Alpha: {appalpha}({local}), Published Alpha: {alpha}({publish})");

          if (local < publish)
          {
            Console.WriteLine($"\nCurrent PD Alpha {appalpha}({local}) is less than Published Alpha {alpha}({publish})!");
            return false;
          }
          else
            return true;
        }
        else if (appalpha == alpha)
          return true;
      }
      return false;
    }

    #endregion

    #region EVENT HANDLER METHODS

    /// <summary>
    /// Reads version and alpha from the executable's Comments the same way LoadPlayDesignerConfig
    /// does, stores them, and runs the version check. A pass starts the designer and ends the
    /// launcher. A failure starts the forced updater with -SILENT and ends the launcher, or reports
    /// by speech that the updater is missing and stays open. If the designer executable is absent,
    /// the check still runs with the previous values and a pass starts nothing.
    /// </summary>
    private void PlayDesignerBtn_Click(object sender, RoutedEventArgs e)
    {
      string _PlayDesignerExe = $"{PDU.Instance.BinariesPath}PlayDesigner.exe";
      if (File.Exists(_PlayDesignerExe))
      {
        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(_PlayDesignerExe);
        var appVersion = versionInfo.Comments.Length > 9 ? $"{versionInfo.Comments.Substring(0, 9)}" : versionInfo.Comments;
        var appAlpha = versionInfo.Comments.Length > 9 ? $"{versionInfo.Comments.Substring(9, 1)}" : string.Empty;
        _AppVersion = appVersion;
        _AppAlpha = appAlpha;
      }
      bool passedPlaydesignerVersionCheck = CheckPlayDesignerVersion(_AppVersion, _AppAlpha);

      if (passedPlaydesignerVersionCheck)
      {
        if (File.Exists(_PlayDesignerExe))
        {
          Utilities.Utilities.Run(_PlayDesignerExe, "", false);
          KillApp("");
        }
      }
      else
      {
        // The forced updater lives in the PDU subfolder of the binaries path.
        string _PDForceUpdateExe = $"{PDU.Instance.BinariesPath}PDU\\PDForceUpdate.exe";
        if (File.Exists(_PDForceUpdateExe))
        {
          Utilities.Utilities.Run(_PDForceUpdateExe, "-SILENT", false);
          KillApp("");
        }
        else
        {
          Speech.Say("Play Designer Update application not found.");
        }
      }
    }

    /// <summary>
    /// When a .filename handoff file exists in the settings folder under LocalApplicationData, its
    /// text is read and the file is deleted, so each handoff is used once. The text is then passed
    /// as a quoted argument after **[ADD_DESIGNTABS]. Without that file the program starts with no
    /// arguments. Either way the launcher ends, and nothing happens if the executable is missing.
    /// </summary>
    private void PurchaseManagerBtn_Click(object sender, RoutedEventArgs e)
    {
      string _PurchaseManagerExe = $"{PDU.Instance.BinariesPath}PurchaseManager.exe";
      if (File.Exists(_PurchaseManagerExe))
      {
        string _LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        string _PlayDesignerName = "PlayDesigner";
        string _filenameAttributePath = $"{_PlayDesignerName}\\{_PlayDesignerName}.filename";
        string _path = $"{_LocalAppData}\\{_filenameAttributePath}";
        if (File.Exists(_path))
        {
          string fileName = System.IO.File.ReadAllText(_path);
          File.Delete(_path);
          Utilities.Utilities.Run(_PurchaseManagerExe, $"**[ADD_DESIGNTABS] \"{fileName}\"", false);
          KillApp("");
        }
        else
        {
          Utilities.Utilities.Run(_PurchaseManagerExe, "", false);
          KillApp("");
        }
      }
    }

    /// <summary>
    /// Only a Yes answer starts the updater with -SILENT and ends the launcher. A missing updater
    /// is reported by speech and the launcher stays open.
    /// </summary>
    private void UpdatePDBtn_Click(object sender, RoutedEventArgs e)
    {
      MessageBoxResult result = MessageBox.Show($"Close the launcher and download/apply the latest PlayDesigner Update?", "PlayDesigner Update", MessageBoxButton.YesNo, MessageBoxImage.Question);

      if (result == MessageBoxResult.Yes)
      {
        string _PDForceUpdateExe = $"{PDU.Instance.BinariesPath}PDU\\PDForceUpdate.exe";
        if (File.Exists(_PDForceUpdateExe))
        {
          Topmost = false;
          Utilities.Utilities.Run(_PDForceUpdateExe, "-SILENT", false);
          KillApp("");
        }
        else
        {
          Speech.Say("PlayDesigner Update application not found.");
        }
      }
    }

    /// <summary>
    /// Same confirm-then-launch flow as the designer update button, using the purchase-manager
    /// updater in the PDU subfolder.
    /// </summary>
    private void UpdatePMBtn_Click(object sender, RoutedEventArgs e)
    {
      MessageBoxResult result = MessageBox.Show($"Close the launcher and download/apply the latest PurchaseManager Update?", "PurchaseManager Update", MessageBoxButton.YesNo, MessageBoxImage.Question);

      if (result == MessageBoxResult.Yes)
      {
        string _PMForceUpdateExe = $"{PDU.Instance.BinariesPath}PDU\\PMForceUpdate.exe";
        if (File.Exists(_PMForceUpdateExe))
        {
          Topmost = false;
          Utilities.Utilities.Run(_PMForceUpdateExe, "-SILENT", false);
          KillApp("");
        }
        else
        {
          Speech.Say("PurchaseManager Update application not found.");
        }
      }
    }

    /// <summary>
    /// Same confirm-then-launch flow for the repair program two folders below the binaries path.
    /// The not-found message is passed to Speech.Say with 1 and an adult female voice.
    /// </summary>
    private void QuavivanRepairBtn_Click(object sender, RoutedEventArgs e)
    {
      MessageBoxResult result = MessageBox.Show($"Close the launcher and run the Quavivan Repair Application?", "Quavivan Repair", MessageBoxButton.YesNo, MessageBoxImage.Question);

      if (result == MessageBoxResult.Yes)
      {
        string _QuavivanRepairExe = $"{PDU.Instance.BinariesPath}PDU\\QuavivanRepair\\QuavivanRepair.exe";
        if (File.Exists(_QuavivanRepairExe))
        {
          Topmost = false;
          Utilities.Utilities.Run(_QuavivanRepairExe, "", false);
          KillApp("");
        }
        else
        {
          Speech.Say("Quavivan Repair application not found.", 1, VoiceGender.Female, VoiceAge.Adult);
        }
      }
    }

    /// <summary>
    /// Starts this executable if it exists and, unlike the buttons that hand off, leaves the
    /// launcher running.
    /// </summary>
    private void TeamViewerBtn_Click(object sender, RoutedEventArgs e)
    {
      string _TeamViewerExe = $"{PDU.Instance.BinariesPath}Quavivan_TV_QS.exe";
      if (File.Exists(_TeamViewerExe))
      {
        Utilities.Utilities.Run(_TeamViewerExe, "", false);
      }
    }

    /// <summary>
    /// Starts the purchase-manager executable with the **[PROPOSAL_REQUEST] argument, the same
    /// argument the Design Services shortcut carries, then ends the launcher.
    /// </summary>
    private void DesignServicesBtn_Click(object sender, RoutedEventArgs e)
    {
      string _PurchaseManagerExe = $"{PDU.Instance.BinariesPath}PurchaseManager.exe";
      if (File.Exists(_PurchaseManagerExe))
      {
        Topmost = false;
        Utilities.Utilities.Run(_PurchaseManagerExe, $"**[PROPOSAL_REQUEST]", false);
        KillApp("");
      }
    }

    /// <summary>
    /// The launcher keeps running after this launch. Clearing Topmost stops this window from
    /// staying in front of the started program's windows.
    /// </summary>
    private void LibraryManagerBtn_Click(object sender, RoutedEventArgs e)
    {
      string _LibraryManagerExe = $"{PDU.Instance.BinariesPath}LibraryManager.exe";
      if (File.Exists(_LibraryManagerExe))
      {
        Topmost = false;
        Utilities.Utilities.Run(_LibraryManagerExe, "", false);
      }
    }

    /// <summary>
    /// Same flow as the library manager button, for the component data executable.
    /// </summary>
    private void ComponentDataManagerBtn_Click(object sender, RoutedEventArgs e)
    {
      string _ComponentDataManagerExe = $"{PDU.Instance.BinariesPath}ComponentDataManager.exe";
      if (File.Exists(_ComponentDataManagerExe))
      {
        Topmost = false;
        Utilities.Utilities.Run(_ComponentDataManagerExe, "", false);
      }
    }

    /// <summary>
    /// Deletes any existing desktop shortcut first, because CreatePDShortcut only beeps when the
    /// .lnk already exists. Deleting it first means this button always rebuilds the shortcut.
    /// </summary>
    private void CreatePDIconBtn_Click(object sender, RoutedEventArgs e)
    {
      //Create PD_Shortcut
      //file path
      var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\";
      string _shortcut = userPath + $"PlayDesigner.lnk";

      if (File.Exists(_shortcut))
        File.Delete(_shortcut);

      CreatePDShortcut();
    }

    /// <summary>
    /// Removes both the spaced and the unspaced shortcut names, so neither is left behind before
    /// CreatePMShortcut writes the spaced one.
    /// </summary>
    private void CreatePMIconBtn_Click(object sender, RoutedEventArgs e)
    {
      //Create PM_shortcut
      //file path
      var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\";
      string _shortcut = userPath + $"PurchaseManager.lnk";
      string _shortcut2 = userPath + $"Purchase Manager.lnk";

      if (File.Exists(_shortcut))
        File.Delete(_shortcut);
      if (File.Exists(_shortcut2))
        File.Delete(_shortcut2);

      CreatePMShortcut();
    }

    /// <summary>
    /// Same delete-then-create pattern, applied to the Design Services shortcut.
    /// </summary>
    private void CreateDSIconBtn_Click(object sender, RoutedEventArgs e)
    {
      //Create DS_shortcut
      //file path
      var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\";
      string _shortcut = userPath + $"Design Services.lnk";

      if (File.Exists(_shortcut))
        File.Delete(_shortcut);

      CreateDSShortcut();
    }

    /// <summary>
    /// Creates a .lnk at ShortcutPath through the Windows Script Host shell COM object, which is
    /// created from its CLSID. An empty target or description prints a console message and creates
    /// nothing. The icon comes from IconPath when that path ends in .ico or .exe in any case, or
    /// when the file exists; otherwise IconLocation stays unset. Empty arguments and working
    /// directory are also left unset.
    /// </summary>
    public static void CreateIcon(string Description, string ShortcutPath, string TargetPath, string IconPath, string WorkingDirectory, string Arguments)
    {
      // Check if the target path and description are valid
      if (string.IsNullOrEmpty(TargetPath) || string.IsNullOrEmpty(Description))
      {
        Console.WriteLine("Target path or description is empty. Shortcut creation aborted.");
        return;
      }

      // Create a WshShell object to manage shortcut creation
      IWshRuntimeLibrary.WshShell shell = (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(
          System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

      IWshRuntimeLibrary.IWshShortcut shortCut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(ShortcutPath);

      // Set the properties of the shortcut
      shortCut.TargetPath = TargetPath;
      shortCut.Description = Description;

      // Use the given icon path when it names an icon or executable
      if (!string.IsNullOrEmpty(IconPath) && (IconPath.ToUpper().EndsWith(".ICO") || IconPath.ToUpper().EndsWith(".EXE")))
      {
        shortCut.IconLocation = IconPath;
      }

      // Use the given icon path when the file exists
      if (!string.IsNullOrEmpty(IconPath) && System.IO.File.Exists(IconPath))
      {
        shortCut.IconLocation = IconPath;
      }

      // Add arguments and working directory if not null or empty
      if (!string.IsNullOrEmpty(Arguments))
      {
        shortCut.Arguments = Arguments;
      }

      if (!string.IsNullOrEmpty(WorkingDirectory))
      {
        shortCut.WorkingDirectory = WorkingDirectory;
      }

      // Save the shortcut
      shortCut.Save();

      Console.WriteLine("Shortcut created successfully.");
    }

    /// <summary>
    /// Loads icon index 0 of filePath through shell32 and returns a copy sized size by size pixels.
    /// A zero handle throws a generic exception.
    /// </summary>
    private static Icon ExtractIcon(string filePath, int size)
    {
      // Load the icon from the executable file
      IntPtr hIcon = NativeMethods.ExtractIcon(IntPtr.Zero, filePath, 0);

      // Check if the icon was loaded successfully
      if (hIcon != IntPtr.Zero)
      {
        // Convert the icon handle to an Icon object
        Icon icon = System.Drawing.Icon.FromHandle(hIcon);

        // Resize the icon to the desired size
        return new Icon(icon, size, size);
      }
      else
      {
        throw new Exception("Failed to extract icon from file.");
      }
    }

    /// <summary>
    /// Points the desktop shortcut at the executable named by _PlayDesignerName's stem in the
    /// binaries folder and takes the icon from that same file. An existing shortcut is left
    /// untouched and a console beep plays instead, so callers that want a refresh delete the file
    /// first.
    /// </summary>
    private void CreatePDShortcut()
    {
      //file path
      var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\";
      string _shortcut = userPath + $"PlayDesigner.lnk";
      var PlayDesignerFullPath = $"{PDU.Instance.BinariesPath}ZenviVex.exe";
      string _args = string.Empty;
      string appPath = PlayDesignerFullPath;
      if (!System.IO.File.Exists(_shortcut))
      {
        string _workingDirectory = string.Empty;
        CreateIcon("PlayDesigner", _shortcut, PlayDesignerFullPath, appPath, _workingDirectory, _args);
      }
      else
        Console.Beep();
    }

    /// <summary>
    /// Writes the spaced "Purchase Manager.lnk" targeting PurchaseManager.exe, with its icon taken
    /// from that executable. An existing file only causes a beep.
    /// </summary>
    private void CreatePMShortcut()
    {
      //file path
      var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\";
      string _shortcut = userPath + $"Purchase Manager.lnk";
      var PurchaseManagerFullPath = $"{PDU.Instance.BinariesPath}PurchaseManager.exe";

      string _args = string.Empty;
      string appPath = PurchaseManagerFullPath;
      if (!System.IO.File.Exists(_shortcut))
      {
        string _workingDirectory = string.Empty;
        CreateIcon($"Purchase Manager", _shortcut, PurchaseManagerFullPath, appPath, _workingDirectory, _args);
      }
      else
        Console.Beep();
    }

    /// <summary>
    /// Same as the purchase-manager shortcut, but named Design Services and carrying
    /// **[PROPOSAL_REQUEST], so it starts the program the way DesignServicesBtn_Click does.
    /// </summary>
    private void CreateDSShortcut()
    {
      //file path
      var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\";
      string _shortcut = userPath + $"Design Services.lnk";
      var PurchaseManagerFullPath = $"{PDU.Instance.BinariesPath}PurchaseManager.exe";

      string _args = "**[PROPOSAL_REQUEST]";
      string appPath = PurchaseManagerFullPath;
      if (!System.IO.File.Exists(_shortcut))
      {
        string _workingDirectory = string.Empty;
        CreateIcon($"Design Services", _shortcut, PurchaseManagerFullPath, appPath, _workingDirectory, _args);
      }
      else
        Console.Beep();
    }


    /// <summary>
    /// DragMove throws unless the left button is down, so the check is required. It lets the user
    /// drag the window from any area that raises MouseDown.
    /// </summary>
    private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      if (e.LeftButton == MouseButtonState.Pressed)
      {
        this.DragMove();
      }
    }

    #endregion

    #region ANNOUNCEMENTS METHODS

    /// <summary>
    /// Reads announcements from the PurchasesAnnouncements table and retries once after RepeatTime
    /// milliseconds if the first read returns null; the wait blocks the calling thread. On success
    /// the list is replaced, the panel cleared and the entries added oldest first. If both reads
    /// return null, the panel and list keep their earlier content.
    /// </summary>
    public void GetAnnouncements()
    {
      string errorMessage = string.Empty;
      List<AnnouncementData> TempAnnouncements = GTPDBSRV1_Operations.GetAnnouncementDataFromDatabase("PurchasesAnnouncements");

      if (TempAnnouncements == null)
      {
        Thread.Sleep(_repeatTime);
        if (_debugBeep)
          Console.Beep();
        TempAnnouncements = GTPDBSRV1_Operations.GetAnnouncementDataFromDatabase("PurchasesAnnouncements");
      }
      if (TempAnnouncements == null)
      {
        errorMessage = "GetAnnouncementDataFromDatabase Error. Unable to connect to the Quavivan database server.";
      }
      else
      {
        Announcements = TempAnnouncements;

        AnnoucementsVerticalStack.Children.Clear();
        // Dates are parsed in the current culture, and a date it cannot read makes DateTime.Parse
        // throw while the sort runs. Entries dated A, then B, then C are added in that order, each
        // at index 0, which leaves C on top.
        IOrderedEnumerable<AnnouncementData> sortedEnum = Announcements.OrderBy(a => DateTime.Parse(a.Date, CultureInfo.CurrentCulture));

        foreach (var announcement in sortedEnum)
        {
          CreateAnnouncement(announcement);
        }
      }
    }

    /// <summary>
    /// Any string BrushConverter cannot parse, such as a malformed hex color, returns black instead
    /// of throwing.
    /// </summary>
    public static System.Windows.Media.Brush GetBrushFromHexString(string hexString)
    {
      try
      {
        BrushConverter converter = new BrushConverter();
        return (System.Windows.Media.Brush)converter.ConvertFromString(hexString);
      }
      catch
      {
        return Brushes.Black;
      }
    }

    /// <summary>
    /// Builds one announcement row, with a title-and-date column beside the rich-text body, and
    /// inserts it at the top of the stack. Its background alternates against the current top row.
    /// </summary>
    private void CreateAnnouncement(AnnouncementData announcement)
    {
      Brush ColorEVEN = GetBrushFromHexString(@"#FF777777");
      Brush ColorODD = GetBrushFromHexString(@"#FF666666");
      Brush TitleColor = Brushes.Black;
      Brush DateColor = Brushes.Black;

      var stackPanel = new StackPanel
      {
        Orientation = System.Windows.Controls.Orientation.Horizontal,
        Margin = new Thickness(0, 0, 0, 0)
      };

      var dockPanel = new DockPanel();

      var announcementBody = new RichTextBox
      {
        MaxWidth = 380,
        MinHeight = 30,
        FontSize = 13,
        FontWeight = FontWeights.Normal,
        BorderThickness = new Thickness(0),
        Foreground = TitleColor,
        Background = Brushes.Transparent,
        Margin = new Thickness(5, 0, 0, 0),
        Padding = new Thickness(0, 5, 5, 5),
        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left,
        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
        VerticalAlignment = System.Windows.VerticalAlignment.Top,
        VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
        IsHitTestVisible = false
      };


      // A FlowDocument can belong to only one RichTextBox. One already shown elsewhere is detached
      // by giving its old box an empty document before it is reused here. In both branches the
      // body text becomes WhiteSmoke.
      if (announcement.ContentFD.Parent == null)
      {
        announcementBody.Document = announcement.ContentFD;
        announcementBody.Foreground = Brushes.WhiteSmoke;
      }
      else
      {
        RichTextBox oldParentRTB = (announcement.ContentFD.Parent as RichTextBox);

        oldParentRTB.Document = new FlowDocument();

        announcementBody.Document = announcement.ContentFD;
        announcementBody.Foreground = Brushes.WhiteSmoke;
      }

      var back = new StackPanel
      {
        Orientation = System.Windows.Controls.Orientation.Vertical
      };

      var Ytitle = new StackPanel
      {
        Orientation = System.Windows.Controls.Orientation.Horizontal
      };

      // This empty 5-pixel-wide box only adds space to the left of the title and date column.
      var titleRev = new TextBox
      {
        Text = string.Empty,
        Width = 5,
        Height = 26,
        FontSize = 13,
        FontWeight = FontWeights.Normal,
        BorderThickness = new Thickness(0),
        Foreground = TitleColor,
        Background = Brushes.Transparent,
        Margin = new Thickness(0, 0, 0, 0),
        Padding = new Thickness(3, 0, 3, 0),
        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right,
        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
        VerticalAlignment = System.Windows.VerticalAlignment.Top,
        IsHitTestVisible = false
      };

      var titleTB = new TextBox
      {
        Text = announcement.Title,
        Width = 250,
        Height = 30,
        FontSize = 13,
        FontWeight = FontWeights.Bold,
        BorderThickness = new Thickness(0),
        Foreground = TitleColor,
        Background = Brushes.Transparent,
        Margin = new Thickness(0, 0, 0, 0),
        Padding = new Thickness(0, 0, 5, 5),
        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left,
        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
        VerticalAlignment = System.Windows.VerticalAlignment.Top,
        IsHitTestVisible = false
      };

      var titleDT = new TextBox
      {
        Text = announcement.Date,
        Width = 250,
        Height = 30,
        FontSize = 13,
        FontWeight = FontWeights.Normal,
        BorderThickness = new Thickness(0),
        Foreground = DateColor,
        Background = Brushes.Transparent,
        Margin = new Thickness(0, 0, 0, 0),
        Padding = new Thickness(0, 0, 5, 5),
        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left,
        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
        VerticalAlignment = System.Windows.VerticalAlignment.Top,
        IsHitTestVisible = false
      };

      Ytitle.Children.Add(titleRev);
      back.Children.Add(titleTB);
      back.Children.Add(titleDT);
      Ytitle.Children.Add(back);

      stackPanel.Children.Add(Ytitle);

      stackPanel.Children.Add(announcementBody);

      // Compares by ToString because every GetBrushFromHexString call returns a new brush, so
      // reference equality would not match, while a solid brush's text is its color. An empty
      // stack counts as ODD, so the first row is EVEN, the next ODD, then EVEN, and so on.
      var previousBackground = AnnoucementsVerticalStack.Children.Count > 0 ? (AnnoucementsVerticalStack.Children[0] as StackPanel).Background : ColorODD;
      if (previousBackground.ToString() != ColorODD.ToString())
        stackPanel.Background = ColorODD;
      else
        stackPanel.Background = ColorEVEN;

      // Inserting at index 0 and scrolling to the top keeps the most recently added row in view.
      AnnoucementsVerticalStack.Children.Insert(0, stackPanel);
      AnnoucementsVerticalStack.UpdateLayout();
      AnnoucementsScroller.ScrollToTop();
    }

    /// <summary>
    /// Copies a rich text box's content into a new document by getting its RTF text, encoding it as
    /// ASCII and loading it into the empty document's full range. Any failure returns an empty
    /// document.
    /// </summary>
    private FlowDocument CopyFlowDocumentFromRTB(RichTextBox source)
    {
      try
      {
        var copiedDocument = new FlowDocument();

        var stream = new MemoryStream(Encoding.ASCII.GetBytes(StringUtilities.GetRtfStringFromRichTextBox(source)));
        var range = new TextRange(copiedDocument.ContentStart, copiedDocument.ContentEnd);
        range.Load(stream, System.Windows.DataFormats.Rtf);

        return copiedDocument;
      }
      catch
      {
        return new FlowDocument();
      }
    }

    /// <summary>
    /// Prompts with Y/N fields for the desktop shortcuts. The purchase-manager field is inserted at
    /// index 1, between the other two, only when _CanCreatePMShortcut is true, and its lookup is
    /// guarded by that flag so it runs only when the field exists. Shortcuts are made only after OK
    /// without cancel, and answers are compared in upper case, so "y" counts. Existing shortcuts
    /// are not deleted here, so they only beep.
    /// </summary>
    private void CreateDesktopShortcutsBtn_Click(object sender, RoutedEventArgs e)
    {
      List<FieldType> fields = new List<FieldType>()
      {
        new FieldType()
        {
          Name = "CreatePDShortcut",
          Description = "Create PlayDesigner Shortcut (Y/N)",
          FieldWidth = 50,
          Value = "N"
        },
        new FieldType()
        {
          Name = "CreateDSShortcut",
          Description = "Create Design Services Shortcut (Y/N)",
          FieldWidth = 50,
          Value = "N"
        }
      };

      if (_CanCreatePMShortcut)
      {
        FieldType pmShortcutField = new FieldType()
        {
          Name = "CreatePMShortcut",
          Description = "Create Purchase Manager Shortcut (Y/N)",
          FieldWidth = 50,
          Value = "N"
        };

        fields.Insert(1, pmShortcutField);
      }

      UserPromptWindow fcWindow = new UserPromptWindow("Flag Component", fields, false, false);
      fcWindow.ShowDialog();

      if (!fcWindow.Cancel && fcWindow.OkayPressed && (fcWindow.Fields["CreatePDShortcut"].Value.ToUpper() == "Y" ||
        (_CanCreatePMShortcut && fcWindow.Fields["CreatePMShortcut"].Value.ToUpper() == "Y") ||
        fcWindow.Fields["CreateDSShortcut"].Value.ToUpper() == "Y"))
      {
        if (fcWindow.Fields["CreatePDShortcut"].Value.ToUpper() == "Y")
          CreatePDShortcut();

        if (_CanCreatePMShortcut && fcWindow.Fields["CreatePMShortcut"].Value.ToUpper() == "Y")
          CreatePMShortcut();

        if (fcWindow.Fields["CreateDSShortcut"].Value.ToUpper() == "Y")
          CreateDSShortcut();
      }
    }

    /// <summary>
    /// Opens the distributor info window modally and passes it this window.
    /// </summary>
    private void DistributorInfoBtn_Click(object sender, RoutedEventArgs e)
    {
      DistributorInfoWindow distInfoWindow = new DistributorInfoWindow(this);
      distInfoWindow.ShowDialog();
    }

    private void UserInfoBtn_Click(object sender, RoutedEventArgs e)
    {
      UserInfoWindow userInfoWindow = new UserInfoWindow(this);
      userInfoWindow.ShowDialog();
    }

    /// <summary>
    /// Ends through KillApp rather than closing the window normally.
    /// </summary>
    private void CloseBtn_Click(object sender, RoutedEventArgs e)
    {
      KillApp("Close Button");
    }

    /// <summary>
    /// Ends the current process at once through Process.Kill. Handlers call it right after starting
    /// another program to hand control over.
    /// </summary>
    public static void KillApp(string message)
    {
      Process.GetCurrentProcess().Kill();

      GC.Collect();
      System.Windows.Application.Current.Shutdown();
    }

    #endregion

    /// <summary>
    /// P/Invoke declaration for the shell32 ExtractIcon export used by the icon helper.
    /// </summary>
    private static class NativeMethods
    {
      [DllImport("shell32.dll", EntryPoint = "ExtractIcon")]
      public static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);
    }
  }
}
