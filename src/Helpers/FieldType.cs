namespace PlayLauncher.Helpers
{
    /// <summary>
    /// One field of a UserPromptWindow: its Description labels a box FieldWidth wide that holds
    /// its Value.
    /// </summary>
    public class FieldType
    {
        private string _Name = string.Empty;
        public string Name { get { return _Name; } set { _Name = value; } }
        private string _Description = string.Empty;
        public string Description { get { return _Description; } set { _Description = value; } }
        private string _Value = string.Empty;
        public string Value { get { return _Value; } set { _Value = value; } }
        private double _FieldWidth = 100;
        public double FieldWidth { get { return _FieldWidth; } set { _FieldWidth = value; } }
    }
}
