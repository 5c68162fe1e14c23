using System.Windows.Documents;
using System.Windows.Markup;

namespace PlayLauncher.DataStructures
{
    /// <summary>
    /// One row of the announcements table. The stored Content is a FlowDocument written as XAML.
    /// </summary>
    public class AnnouncementData
    {
        private string _AnnouncementID = string.Empty;
        public string AnnouncementID { get { return _AnnouncementID; } set { _AnnouncementID = value; } }
        private string _Date = string.Empty;
        public string Date { get { return _Date; } set { _Date = value; } }
        private string _Title = string.Empty;
        public string Title { get { return _Title; } set { _Title = value; } }
        private int _SortOrder = 0;
        public int SortOrder { get { return _SortOrder; } set { _SortOrder = value; } }
        private FlowDocument _ContentFD = new FlowDocument();
        public FlowDocument ContentFD { get { return _ContentFD; } set { _ContentFD = value; } }

        /// <summary>
        /// Text that does not parse gives an empty FlowDocument, so one bad row does not fail the
        /// whole read.
        /// </summary>
        public FlowDocument DeSerializeFD(string content)
        {
            try
            {
                return (FlowDocument)XamlReader.Parse(content);
            }
            catch
            {
                return new FlowDocument();
            }
        }
    }
}
