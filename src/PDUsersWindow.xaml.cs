/*
 * Lists the users of the current user's company as a grid of read-only, fixed-width text boxes,
 * with an option to export them as a tab-delimited text file. The constructor loads the users into
 * _UserDictionary and builds a header row plus one row per user inside the scroller. The export
 * handler later reads the same dictionary, so the file matches what is on screen. Users of class
 * "REP" get a fixed-height window with the distributor combo row collapsed. All other users get
 * the combo filled with active distributors, with their own company preselected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using PlayLauncher.DataStructures;
using PlayLauncher.Utilities;
namespace PlayLauncher
{
    /// <summary>
    /// Interaction logic for PDUsersWindow.xaml
    /// </summary>
    public partial class PDUsersWindow : Window
    {
        #region Declarations & Instantiations
        /// <summary>
        /// Filled once by PopulateList in the constructor and read again by ExportBtn_Click, so the
        /// display and the export share one snapshot.
        /// </summary>
        private Dictionary<string, PlayDesignerUserExt> _UserDictionary = new Dictionary<string, PlayDesignerUserExt>();
        /// <summary>
        /// Field name passed to the dictionary loader as its key definition.
        /// </summary>
        private string _KeyDefinition = "User_Name";

        #endregion

        public PDUsersWindow()
        {
            InitializeComponent();
            Topmost = true;
            PopulateList();
            // The comparison is case-insensitive, so "rep" and "Rep" also take this branch.
            if (PDU.Instance.UserClass.ToUpper() == "REP")
            {
                //collapse the distributor combobox row so the list will only pertain to the user's company
                this.Height = 410;
                // Setting MinHeight and MaxHeight equal to Height locks the window's vertical size
                // at 410.
                this.MinHeight = 410;
                this.MaxHeight = 410;
                // A zero-height row hides the distributor combo. PopulateDistComboBox is not
                // called in this branch, so the combo stays empty.
                OptionalRow.Height = new GridLength(0);
            }
            else
            {
                PopulateDistComboBox();
            }
        }

        #region Functions
        private void PopulateDistComboBox()
        {
            Dictionary<string, DistributorCompanyExt> dists = GTPDBSRV1_Quavivan.GetDistributorCompanies(PDU.Instance.DistributorCompaniesTable, true);
            DistComboBox.Items.Clear();
            // The counter advances only for added (active) companies, so it matches the combo
            // index. For example, with active companies sorted A, B, C and the user's company B,
            // selected becomes 1. If there is no match, -1 leaves the combo with no selection.
            int counter = 0;
            int selected = -1;
            // Items are ordered by abbreviation but display the full name, so the visible list can
            // look unsorted by name.
            foreach (DistributorCompanyExt dist in dists.Values.OrderBy(dist => dist.Company_Name_Abbrev))
            {
                if(dist.Active == "1")
                {
                    DistComboBox.Items.Add(dist.Company_Name);
                    // The match ignores case; if several active companies match, the last one
                    // wins.
                    if (dist.Company_Name.ToUpper() == PDU.Instance.Company_Name.ToUpper()) selected = counter;
                    counter++;
                }
            }
            DistComboBox.SelectedIndex = selected;
        }
        private void PopulateList()
        {
            _UserDictionary = GTPDBSRV1_Quavivan.GetPlayDesignerUserExtDictionary(PDU.Instance.UserTable, _KeyDefinition, PDU.Instance.Company_Name);
            // enter field widths here to assure alignment
            double userNameWidth = 150;
            // Each column width is shared by its header box and every row box, so the columns line
            // up; the monospaced Courier New font keeps text lengths predictable.
            double cidWidth = 45;
            double hwIdWidth = 100;
            double cpuIdWidth = 95;
            double hddIdWidth = 65;
            double descWidth = 290;
            double linkWidth = 60;

            double rowHeight = 24;
            double fontSize = 11;
            FontFamily fontFamily = new FontFamily("Courier New");
            Brush txtColor = Brushes.Black;
            StackPanel rowsPan = new StackPanel() { Orientation = Orientation.Vertical, Margin = new Thickness(0, 0, 0, 0) };

            // Header cells are borderless, transparent, read-only and not tab stops, so they look
            // like labels. Hit testing is left on, so their text can still be selected.
            TextBox headerUserNameTb = new TextBox() { Text = "UserName", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(0, 0, 0, 0), Height = rowHeight, Width = userNameWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerUserNameTb);
            TextBox headerCIDTb = new TextBox() { Text = "CID", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(0, 0, 0, 0), Height = rowHeight, Width = cidWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerCIDTb);
            // The first two columns have no left margin and the rest have 5. The rows use the same
            // margins, so for example HardwareID starts at 150 + 45 + 5 = 200 in both the header
            // and every row.
            TextBox headerHardwareIDTb = new TextBox() { Text = "HardwareID", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = hwIdWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerHardwareIDTb);
            TextBox headerCPUIDTb = new TextBox() { Text = "CPU ID", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = cpuIdWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerCPUIDTb);
            TextBox headerHDDIDTb = new TextBox() { Text = "HDD ID", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = hddIdWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerHDDIDTb);
            TextBox headerDescTb = new TextBox() { Text = "CPU Description", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = descWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerDescTb);
            TextBox headerPMTb = new TextBox() { Text = "PM", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = linkWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
            HeaderRow.Children.Add(headerPMTb);

            // Rows appear in the dictionary's enumeration order; no sorting is applied.
            foreach (KeyValuePair<string, PlayDesignerUserExt> p in _UserDictionary)
            {
                // Each row gets a 3-unit top gap from the row above.
                StackPanel sPan = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 3, 0, 0) };

                TextBox userNameTb = new TextBox() { Text = p.Value.User_Name, FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(0, 0, 0, 0), Height = rowHeight, Width = userNameWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(userNameTb);
                // Only the CID column substitutes "---" for an empty value; the other columns show
                // their values as they are.
                TextBox cIDTb = new TextBox() { Text = (p.Value.Contact_ID != string.Empty ? p.Value.Contact_ID : "---"), FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(0, 0, 0, 0), Height = rowHeight, Width = cidWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(cIDTb);
                TextBox hardwareIdTb = new TextBox() { Text = p.Value.HardwareID, FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = hwIdWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(hardwareIdTb);
                TextBox cPUIDTb = new TextBox() { Text = p.Value.CPU_ID, FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = cpuIdWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(cPUIDTb);
                TextBox hDDIDTb = new TextBox() { Text = p.Value.HDD_Serial, FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = hddIdWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(hDDIDTb);
                TextBox descTb = new TextBox() { Text = p.Value.CPU_Name, FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = descWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(descTb);
                // PM shows "Yes" only for the exact string "1"; anything else shows "No".
                TextBox pMTb = new TextBox() { Text = p.Value.PM == "1" ? "Yes" : "No", FontFamily = fontFamily, FontSize = fontSize, BorderThickness = new Thickness(0), Background = Brushes.Transparent, Foreground = txtColor, Margin = new Thickness(5, 0, 0, 0), Height = rowHeight, Width = linkWidth, IsTabStop = false, IsReadOnly = true, IsHitTestVisible = true };
                sPan.Children.Add(pMTb);

                rowsPan.Children.Add(sPan);
            }
            // Replaces the scroller's content with the freshly built rows; the header row lives
            // outside the scroller.
            PDUserScroller.Content = rowsPan;
        }
        #endregion
        #region EVENT HANDLERS
        private void ExportBtn_Click(object sender, RoutedEventArgs e)
        {
            // The header names match the on-screen column titles, and each line ends with a
            // newline.
            string expString = "UserName\tCID\tHardwareID\tCPU ID\tHDD ID\tCPU Description\tPM\n";
            foreach (KeyValuePair<string,PlayDesignerUserExt> kvp in _UserDictionary)
            {
                PlayDesignerUserExt p = kvp.Value;
                // Unlike the display, an empty Contact_ID is exported as an empty field, and PM is
                // written as "Y" or "N".
                expString += string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\n", p.User_Name, p.Contact_ID, p.HardwareID, p.CPU_ID, p.HDD_Serial, p.CPU_Name, p.PM == "1" ? "Y" : "N");
            }
            string copyTo = "File";
            if (copyTo == "File")
            {
                // The filter and default extension steer the user toward a .txt file name.
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    Filter = "Tab-Delimited Text File|*.txt",
                    DefaultExt = ".txt"
                };

                // call dialog
                bool? results = saveFileDialog.ShowDialog();

                // process results
                if (results.HasValue && results.Value)
                {
                    // file name and path
                    if (saveFileDialog.FileName != null && saveFileDialog.FileName != string.Empty)
                    {
                        // The writer below opens the file in append mode. Without this delete,
                        // exporting over an existing file would add to its old contents instead of
                        // replacing them.
                        if (System.IO.File.Exists(saveFileDialog.FileName)) System.IO.File.Delete(saveFileDialog.FileName);

                        System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog.FileName, true);
                        // WriteLine adds one more line break after the string's own trailing
                        // newline, so the file ends with an empty line.
                        sw.WriteLine(expString);
                        sw.Close();
                    }
                    else
                        return;
                }
                else
                    return;

            }
            if (copyTo == "Clipboard")
            {
                Clipboard.SetData(DataFormats.Text, expString);
                Console.Beep(800, 40);
                Console.Beep(1000, 40);

            }
        }
        private string DrawDash(int qty)
        {
            string dash = string.Empty;
            for (int i = 0; i < qty; i++)
            {
                dash += "-";
            }
            return dash;
        }
        /// <summary>
        /// Closes the window; nothing here is saved.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
