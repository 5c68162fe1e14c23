/*
 * Shows the details of the signed-in user's distributor company. On construction it loads the
 * company record by PDU.Instance.Company_Name from the distributor companies table. It stores that
 * record on the parent MainWindow's Distributor, which other code can read, and fills the text
 * fields from it. Administrators also get a button stack that opens the user list modally.
 */
using System.Windows;
using PlayLauncher.DataStructures;
using PlayLauncher.Utilities;

namespace PlayLauncher
{
    /// <summary>
    /// Interaction logic for DistributorInfoWindow.xaml
    /// </summary>
    public partial class DistributorInfoWindow : Window
    {
        #region Declarations & Instantiations

        /// <summary>
        /// DistributorInfoWindow parents class
        /// </summary>
        private MainWindow _MainWindow;
        #endregion

        /// <summary>
        /// The parent must be assigned before PopulateFields runs, because PopulateFields writes
        /// the loaded company into _MainWindow.Distributor.
        /// </summary>
        public DistributorInfoWindow(MainWindow mw)
        {
            InitializeComponent();
            _MainWindow = mw;
            Topmost = true;
            PopulateFields();
        }

        #region Functions
        /// <summary>
        /// Populates the TextBoxes with corresponding values from the user's distributor company
        /// </summary>
        private void PopulateFields()
        {
            string distTbl = PDU.Instance.DistributorCompaniesTable;
            // Each opening of this window reloads the record and replaces the parent's
            // Distributor, so later readers of that property see the fresh copy.
            _MainWindow.Distributor = GTPDBSRV1_Quavivan.GetDistributorCompanyByName(distTbl, PDU.Instance.Company_Name);
            DistributorCompanyExt distPop = _MainWindow.Distributor;
            // Empty values are shown as "---", unlike ContactDetailsWindow, which keeps the XAML
            // text instead.
            CompanyNameTb.Text = distPop.Company_Name != string.Empty ? distPop.Company_Name : "---";
            AbbrevTb.Text = distPop.Company_Name_Abbrev != string.Empty ? distPop.Company_Name_Abbrev : "---";
            AccountIDTb.Text = distPop.AccountNum != string.Empty ? distPop.AccountNum : "---";
            TerritoryTb.Text = distPop.Company_Territories != string.Empty ? distPop.Company_Territories : "---";
            PhoneTb.Text = distPop.Company_Phone != string.Empty ? distPop.Company_Phone : "---";
            FaxTb.Text = distPop.Company_Fax != string.Empty ? distPop.Company_Fax : "---";
            EmailTb.Text = distPop.Company_Email != string.Empty ? distPop.Company_Email : "---";
            AddressLine1Tb.Text = distPop.Company_Address != string.Empty ? distPop.Company_Address : "---";
            AddressLine2Tb.Text = distPop.Company_Address_Line2 != string.Empty ? distPop.Company_Address_Line2 : "---";
            CityTb.Text = distPop.Company_City != string.Empty ? distPop.Company_City : "---";
            StateTb.Text = distPop.Company_State != string.Empty ? distPop.Company_State : "---";
            ZipTb.Text = distPop.Company_Zip != string.Empty ? distPop.Company_Zip : "---";
            CountryTb.Text = distPop.Company_Country != string.Empty ? distPop.Company_Country : "---";
            // Collapsed rather than hidden, so non-admin users get no empty space where the
            // buttons would be.
            if (PDU.Instance.DistAdminUser)
            {
                AdminButtonStack.Visibility = Visibility.Visible;
            }
            else
            {
                AdminButtonStack.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        private void PDUserListBtn_Click(object sender, RoutedEventArgs e)
        {
            PDUsersWindow usersWindow = new PDUsersWindow();
            // ShowDialog blocks until the users window closes.
            usersWindow.ShowDialog();
        }
        #region EVENT HANDLERS
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
