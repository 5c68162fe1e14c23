/*
 * Holds seven text values describing a machine's company, user and BIOS details as plain get/set
 * properties. Each property is backed by a private field that starts as an empty string, so a
 * value that was never set reads as empty rather than null.
 */
namespace PlayLauncher.Utilities
{
	public class BIOSdata
	{
		#region Properties
		/// <summary>
		/// Setters store whatever they are given, so assigning null replaces the empty default with
		/// null.
		/// </summary>
		private string _Company_Name = string.Empty;
		public string Company_Name {get { return _Company_Name; } set { _Company_Name = value; }}
		private string _User_Name = string.Empty;
		public string User_Name{ get { return _User_Name; } set { _User_Name = value; } }
		private string _BIOS_Serial = string.Empty;
		public string BIOS_Serial{ get { return _BIOS_Serial; } set { _BIOS_Serial = value; } }
		private string _BIOS_Caption = string.Empty;
		public string BIOS_Caption{ get { return _BIOS_Caption; } set { _BIOS_Caption = value; } }
		private string _BIOS_ID = string.Empty;
		public string BIOS_ID{ get { return _BIOS_ID; } set { _BIOS_ID = value; } }
		private string _BIOS_SM = string.Empty;
		public string BIOS_SM{ get { return _BIOS_SM; } set { _BIOS_SM = value; } }
		private string _BIOS_Maker = string.Empty;
		public string BIOS_Maker{ get { return _BIOS_Maker; } set { _BIOS_Maker = value; } }
		#endregion //Properties
	}
}
