/*
 * Shows a summary of the current user's account in a window that stays on top. The constructor
 * stores the main window and fills the text blocks once. Account values come from the PDU
 * singleton, while contact and library-path settings come from the main window. The installed
 * executable's version is read from its file metadata. One button opens a linked-account dialog
 * and the other closes the window.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using PlayLauncher.DataStructures;

namespace PlayLauncher
{
    /// <summary>
    /// Interaction logic for UserInfoWindow.xaml
    /// </summary>
    public partial class UserInfoWindow : Window
    {
        // reference to the MainWindow
        // use this to register a linked account
        private MainWindow _MainWindow;

        public UserInfoWindow(MainWindow mw)
        {
            InitializeComponent();

            _MainWindow = mw;

            // keep this always on top
            Topmost = true;

            // Must run after InitializeComponent and the _MainWindow assignment, because it reads
            // both the named controls and the main window's Contact.
            PopulateFields();
        }
        
        private void PopulateFields()
        {
            // With no contact set, every field keeps its default XAML content.
            if (_MainWindow.Contact != null)
            {
                // Department and feature rows stay visible for only one user class, compared by
                // upper-casing, so "quavivan" also matches.
                if (PDU.Instance.UserClass.ToUpper() != "QUAVIVAN")
                {
                    DepartmentStack.Visibility = System.Windows.Visibility.Collapsed;
                    FeaturesStack.Visibility = System.Windows.Visibility.Collapsed;
                }

                CompanyNameTb.Text = PDU.Instance.Company_Name;
                UserNameTb.Text = PDU.Instance.User_Name;
                UserIDTb.Text = PDU.Instance.Contact_ID;
                ContactNameTb.Text = string.Format("{0} {1}", _MainWindow.Contact.Contact_First_Name, _MainWindow.Contact.Contact_Last_Name);
                UserClassTb.Text = PDU.Instance.UserClass;
                DepartmentTb.Text = PDU.Instance.Department;
                UserTypeTb.Text = PDU.Instance.UserType;
                UserFeaturesTb.Text = PDU.Instance.UserFeatures;

                UserLibraryTb.Text = PDU.Instance.UserLibrary;
                // A library value other than "Local" or "Auto" leaves the path box unchanged.
                switch (PDU.Instance.UserLibrary)
                {
                    case "Local":
                        LibraryPathTb.Text = _MainWindow.PlayDesignerConfigSettings.LibraryPathReps;
                        break;

                    case "Auto":
                        // Only the "Admin" feature selects the IT path, and any other value falls
                        // to the internal path.
                        switch (PDU.Instance.UserFeatures)
                        {
                            case "Admin":
                                LibraryPathTb.Text = _MainWindow.PlayDesignerConfigSettings.LibraryPathIT;
                                break;
                            default:
                                LibraryPathTb.Text = _MainWindow.PlayDesignerConfigSettings.LibraryPathInternal;
                                break;
                        }
                        break;
                }

                // BinariesPath is joined with no separator, so it must already end with one.
                string exePath = string.Format("{0}{1}", PDU.Instance.BinariesPath, "PlayDesigner.exe");

                if (File.Exists(exePath))
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(exePath);
                    // The Comments metadata is split by position and needs at least ten
                    // characters: the first nine become the version type and the tenth the number.
                    string versionType = versionInfo.Comments.Substring(0, 9);
                    string versionNo = versionInfo.Comments.Substring(9, 1);
                    PDVersionTb.Text = string.Format("{0} {1}", versionType, versionNo);

                    PDInstallTimestampTb.Text = PDU.Instance.TimeStamp;
                }
            }
        }

        private void LinkedAccountBtn_Click(object sender, RoutedEventArgs e)
        {
            ContactDetailsWindow contactDetailsWindow = new ContactDetailsWindow(_MainWindow, _MainWindow.Distributor, _MainWindow.Contact);
            // Blocks until the contact dialog closes.
            contactDetailsWindow.ShowDialog();
        }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
