/*
 * Shows one distributor contact's details in a window kept above other windows. The constructor
 * stores the parent window, the company and the contact. If the contact has a non-empty ID, it
 * sets the title from the company and contact names and copies the contact's fields into the text
 * boxes. A contact with an empty ID leaves the title and boxes as the XAML sets them. The
 * active-status button is colored to show the contact's state but is made unclickable, and OK
 * simply closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PlayLauncher.DataStructures;

namespace PlayLauncher
{
    /// <summary>
    /// Interaction logic for ContactDetailsWindow.xaml
    /// </summary>
    public partial class ContactDetailsWindow : Window
    {
        #region Declarations & Instantiations

        /// <summary>
        /// ContactDetails parents class
        /// </summary>
        private MainWindow _MainWindow;
        /// <summary>
        /// Contact to be populated and displayed
        /// </summary>
        private DistributorContactExt _Contact = new DistributorContactExt();
        private DistributorCompanyExt _Company;
        /// <summary>
        /// Is the user allowed to access user management controls?
        /// </summary>
        private bool _AdminRights = false;

        private static List<TextBox> TextBoxList = new List<TextBox>();
        private static bool _debugBeep = false;
        public DistributorContactExt UserContact
        {
            get { return _UserContact; }
            set { _UserContact = value; }
        }
        private DistributorContactExt _UserContact = null;
        #endregion

        /// <summary>
        /// The contact must not be null, since its ID is read before anything else touches it. The
        /// company and parent window are only stored here.
        /// </summary>
        public ContactDetailsWindow(MainWindow mw, DistributorCompanyExt company, DistributorContactExt contact)
        {
            InitializeComponent();
            Topmost = true;
            _MainWindow = mw;
            _Contact = contact;
            _Company = company;
            // An empty ID means there is no stored contact to show, so the title and all text
            // boxes keep their XAML defaults.
            if (contact.ID != string.Empty)
            {
                // For example, Company_Name "CompanyA" with first name "First" and last name
                // "Last" gives the title "CompanyA [First Last]".
                Title = string.Format("{0} [{1}]", contact.Company_Name, string.Format("{0} {1}", contact.Contact_First_Name, contact.Contact_Last_Name));
                PopulateFields();
            }
            // Runs in both branches, so the status button never reacts to clicks; it only displays
            // the state set in PopulateFields.
            ActiveBtn.IsHitTestVisible = false;
        }

        #region Functions
        /// <summary>
        /// Populates the TextBoxes with corresponding values from assigned _Contact
        /// </summary>
        private void PopulateFields()
        {
            // Each box is overwritten only when the matching contact field is non-empty; otherwise
            // it keeps its current text, which is the XAML default.
            PositionTb.Text = _Contact.Contact_Position != string.Empty ? _Contact.Contact_Position : PositionTb.Text;
            FirstNameTb.Text = _Contact.Contact_First_Name != string.Empty ? _Contact.Contact_First_Name : FirstNameTb.Text;
            LastNameTb.Text = _Contact.Contact_Last_Name != string.Empty ? _Contact.Contact_Last_Name : LastNameTb.Text;
            PhoneTb.Text = _Contact.Contact_Phone != string.Empty ? _Contact.Contact_Phone : PhoneTb.Text;
            FaxTb.Text = _Contact.Contact_Fax != string.Empty ? _Contact.Contact_Fax : FaxTb.Text;
            CellTb.Text = _Contact.Contact_Cell != string.Empty ? _Contact.Contact_Cell : CellTb.Text;
            EmailTb.Text = _Contact.Contact_Email != string.Empty ? _Contact.Contact_Email : EmailTb.Text;
            AddressTb.Text = _Contact.Contact_Address != string.Empty ? _Contact.Contact_Address : AddressTb.Text;
            CityTb.Text = _Contact.Contact_City != string.Empty ? _Contact.Contact_City : CityTb.Text;
            StateTb.Text = _Contact.Contact_State != string.Empty ? _Contact.Contact_State : StateTb.Text;
            ZipTb.Text = _Contact.Contact_Zip != string.Empty ? _Contact.Contact_Zip : ZipTb.Text;
            CountryTb.Text = _Contact.Contact_Country != string.Empty ? _Contact.Contact_Country : CountryTb.Text;
            MailingAddressTb.Text = _Contact.Contact_MailTo_Address != string.Empty ? _Contact.Contact_MailTo_Address : MailingAddressTb.Text;
            MailingCityTb.Text = _Contact.Contact_MailTo_City != string.Empty ? _Contact.Contact_MailTo_City : MailingCityTb.Text;
            MailingStateTb.Text = _Contact.Contact_MailTo_State != string.Empty ? _Contact.Contact_MailTo_State : MailingStateTb.Text;
            MailingZipTb.Text = _Contact.Contact_MailTo_Zip != string.Empty ? _Contact.Contact_MailTo_Zip : MailingZipTb.Text;
            MailingCountryTb.Text = _Contact.Contact_MailTo_Country != string.Empty ? _Contact.Contact_MailTo_Country : MailingCountryTb.Text;
            // Only the exact string "1" counts as active; "0", an empty string or any other value
            // shows "InActive" on a Salmon background.
            ActiveBtn.Content = _Contact.Active == "1" ? "Active" : "InActive";
            ActiveBtn.Background = _Contact.Active == "1" ? Brushes.LightGreen : Brushes.Salmon;
        }
        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// Nothing reads the text boxes back into the contact, so closing discards any edits.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
