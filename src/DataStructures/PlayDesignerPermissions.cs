/*
 * Holds one user's permission flags as plain int properties, one per grant, each starting at 0 so
 * a fresh object grants nothing. PlayDesignerUser carries one in its Permissions property, created
 * empty, so a user whose permissions were never assigned reads 0 on every flag. The class has no
 * logic of its own; every member is a field with a pass-through property.
 */
namespace PlayLauncher.DataStructures
{
    /// <summary>
    /// One user's row of the permissions table; each flag is 1 when granted.
    /// </summary>
    public class PlayDesignerPermissions
    {
        /// <summary>
        /// ID and User_ID are stored apart, and nothing here ties them to each other or to
        /// PlayDesignerUser.ID.
        /// </summary>
        private int _ID = 0;
        public int ID { get { return _ID; } set { _ID = value; } }
        private int _User_ID = 0;
        public int User_ID { get { return _User_ID; } set { _User_ID = value; } }
        private string _User_Name = string.Empty;
        public string User_Name { get { return _User_Name; } set { _User_Name = value; } }
        /// <summary>
        /// The flags are int rather than bool and accept any value, so for a value such as 2 a test
        /// against 1 and a test against nonzero give different answers.
        /// </summary>
        private int _PurchaseManager = 0;
        public int PurchaseManager { get { return _PurchaseManager; } set { _PurchaseManager = value; } }
        private int _ManagePurchaseRequests = 0;
        public int ManagePurchaseRequests { get { return _ManagePurchaseRequests; } set { _ManagePurchaseRequests = value; } }
        private int _ProcessPurchaseRequests = 0;
        public int ProcessPurchaseRequests { get { return _ProcessPurchaseRequests; } set { _ProcessPurchaseRequests = value; } }
        private int _ManagePlayDesignerPricing = 0;
        public int ManagePlayDesignerPricing { get { return _ManagePlayDesignerPricing; } set { _ManagePlayDesignerPricing = value; } }
        private int _ManageFreight = 0;
        public int ManageFreight { get { return _ManageFreight; } set { _ManageFreight = value; } }
        private int _QuoteFreight = 0;
        public int QuoteFreight { get { return _QuoteFreight; } set { _QuoteFreight = value; } }
        private int _ManageSubAssemblies = 0;
        public int ManageSubAssemblies { get { return _ManageSubAssemblies; } set { _ManageSubAssemblies = value; } }
        private int _ManageSubComponents = 0;
        public int ManageSubComponents { get { return _ManageSubComponents; } set { _ManageSubComponents = value; } }
        private int _ManageQuoteItems = 0;
        public int ManageQuoteItems { get { return _ManageQuoteItems; } set { _ManageQuoteItems = value; } }
        private int _ManagePurchaseParts = 0;
        public int ManagePurchaseParts { get { return _ManagePurchaseParts; } set { _ManagePurchaseParts = value; } }
        private int _ManageSpecLinks = 0;
        public int ManageSpecLinks { get { return _ManageSpecLinks; } set { _ManageSpecLinks = value; } }
        /// <summary>
        /// PlayViewer, PlayViewerUsers and PlayViewerQuoteRequests are independent: setting
        /// PlayViewerUsers to 1 leaves PlayViewer at 0.
        /// </summary>
        private int _PlayViewer = 0;
        public int PlayViewer { get { return _PlayViewer; } set { _PlayViewer = value; } }
        private int _PlayViewerUsers = 0;
        public int PlayViewerUsers { get { return _PlayViewerUsers; } set { _PlayViewerUsers = value; } }
        private int _PlayViewerQuoteRequests = 0;
        public int PlayViewerQuoteRequests { get { return _PlayViewerQuoteRequests; } set { _PlayViewerQuoteRequests = value; } }
        private int _ManageDistributorData = 0;
        public int ManageDistributorData { get { return _ManageDistributorData; } set { _ManageDistributorData = value; } }
        private int _LeadTimes = 0;
        public int LeadTimes { get { return _LeadTimes; } set { _LeadTimes = value; } }
        private int _DesignServices = 0;
        public int DesignServices { get { return _DesignServices; } set { _DesignServices = value; } }
        /// <summary>
        /// ManagePermissions is one flag among the others; setting it grants nothing else on this
        /// object.
        /// </summary>
        private int _ManagePermissions = 0;
        public int ManagePermissions { get { return _ManagePermissions; } set { _ManagePermissions = value; } }
        private int _EditTables = 0;
        public int EditTables { get { return _EditTables; } set { _EditTables = value; } }
        private int _Announcements = 0;
        public int Announcements { get { return _Announcements; } set { _Announcements = value; } }
        private int _PDMAccess = 0;
        public int PDMAccess { get { return _PDMAccess; } set { _PDMAccess = value; } }
        private int _ManagePlayDesignerVersionData = 0;
        public int ManagePlayDesignerVersionData { get { return _ManagePlayDesignerVersionData; } set { _ManagePlayDesignerVersionData = value; } }
        /// <summary>
        /// ManagePlayDesignerUsers is separate from ManagePermissions, and each has to be set on
        /// its own.
        /// </summary>
        private int _ManagePlayDesignerUsers = 0;
        public int ManagePlayDesignerUsers { get { return _ManagePlayDesignerUsers; } set { _ManagePlayDesignerUsers = value; } }
        private int _ManagePromoCodes = 0;
        public int ManagePromoCodes { get { return _ManagePromoCodes; } set { _ManagePromoCodes = value; } }
        /// <summary>
        /// A new flag needs a field and property pair like these; with a default of 0, objects
        /// built without it grant nothing.
        /// </summary>
        private int _ManageQuoteReminders = 0;
        public int ManageQuoteReminders { get { return _ManageQuoteReminders; } set { _ManageQuoteReminders = value; } }
    }
}
