using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace PlayLauncher.Helpers
{
    /// <summary>
    /// Interaction logic for UserPromptWindow.xaml
    /// </summary>
    public partial class UserPromptWindow : Window
    {
        #region Declarations & Instantiations
        /// <summary>
        /// The prompted fields keyed by Name. OK writes each box back into its field's Value.
        /// </summary>
        public Dictionary<string, FieldType> Fields { get { return _Fields; } }
        private Dictionary<string, FieldType> _Fields = new Dictionary<string, FieldType>();
        private Dictionary<string, TextBox> _Boxes = new Dictionary<string, TextBox>();

        public bool OkayPressed { get { return _OkayPressed; } }
        private bool _OkayPressed = false;
        /// <summary>
        /// Read once the window has closed: any close but OK, by the Cancel button or the title
        /// bar alike, counts as Cancel.
        /// </summary>
        public bool Cancel { get { return !_OkayPressed; } }
        #endregion

        /// <summary>
        /// One row per field. With readOnly the values can only be read; with topmost the window
        /// stays above all others.
        /// </summary>
        public UserPromptWindow(string title, List<FieldType> fields, bool readOnly, bool topmost)
        {
            InitializeComponent();
            Title = title;
            Topmost = topmost;

            foreach (FieldType field in fields)
            {
                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
                row.Children.Add(new Label() { Content = field.Description, Width = 250 });
                TextBox box = new TextBox() { Text = field.Value, Width = field.FieldWidth, IsReadOnly = readOnly, VerticalContentAlignment = VerticalAlignment.Center };
                row.Children.Add(box);
                FieldsStack.Children.Add(row);

                _Fields[field.Name] = field;
                _Boxes[field.Name] = box;
            }
        }

        #region EVENT HANDLERS
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            foreach (KeyValuePair<string, TextBox> kvp in _Boxes)
                _Fields[kvp.Key].Value = kvp.Value.Text;
            _OkayPressed = true;
            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
