/*
 * Holds a registered user in typed form, together with the HardwareCredentials of the user's
 * machine. Unlike PlayDesignerUser, it keeps Pricing, AX, PM and Active as int and the kind of
 * user as a UserEnum, while ID stays text. A new instance holds an empty HardwareCredentials
 * rather than null, so its fields can be read right away.
 */
namespace PlayLauncher.DataStructures
{
    /// <summary>
    /// A registered user as GTPDBSRV1_Quavivan reads it, with the machine it is registered on.
    /// </summary>
    public class UserType
    {
        /// <summary>
        /// ID is text here but int in PlayDesignerUser, so carrying it across needs a conversion.
        /// </summary>
        private string _ID = string.Empty;
        public string ID { get { return _ID; } set { _ID = value; } }
        private string _CompanyName = string.Empty;
        public string CompanyName { get { return _CompanyName; } set { _CompanyName = value; } }
        private string _CompanyAbbrev = string.Empty;
        public string CompanyAbbrev { get { return _CompanyAbbrev; } set { _CompanyAbbrev = value; } }
        private string _CompanySerial = string.Empty;
        public string CompanySerial { get { return _CompanySerial; } set { _CompanySerial = value; } }
        private string _UserName = string.Empty;
        public string UserName { get { return _UserName; } set { _UserName = value; } }
        private string _Cypher = string.Empty;
        public string Cypher { get { return _Cypher; } set { _Cypher = value; } }
        private string _Department = string.Empty;
        public string Department { get { return _Department; } set { _Department = value; } }
        private string _UserClass = string.Empty;
        public string UserClass { get { return _UserClass; } set { _UserClass = value; } }
        private string _TrueUserType = string.Empty;
        public string TrueUserType { get { return _TrueUserType; } set { _TrueUserType = value; } }
        private string _RegNumber = string.Empty;
        public string RegNumber { get { return _RegNumber; } set { _RegNumber = value; } }
        private string _PriceAdjustment = string.Empty;
        public string PriceAdjustment { get { return _PriceAdjustment; } set { _PriceAdjustment = value; } }
        private HardwareCredentials _UserCredentials = new HardwareCredentials();
        public HardwareCredentials UserCredentials { get { return _UserCredentials; } set { _UserCredentials = value; } }
        /// <summary>
        /// Defaults to Rep, the first UserEnum value, so a user whose kind is never set counts as
        /// Rep.
        /// </summary>
        private UserEnum _User = UserEnum.Rep;
        public UserEnum User { get { return _User; } set { _User = value; } }
        private int _Pricing = 0;
        public int Pricing { get { return _Pricing; } set { _Pricing = value; } }
        private int _AX = 0;
        public int AX { get { return _AX; } set { _AX = value; } }
        private int _PM = 0;
        public int PM { get { return _PM; } set { _PM = value; } }
        /// <summary>
        /// Active, like Pricing, AX and PM, is an int here, whereas PlayDesignerUser holds the same
        /// column as text.
        /// </summary>
        private int _Active = 0;
        public int Active { get { return _Active; } set { _Active = value; } }
    }
}
