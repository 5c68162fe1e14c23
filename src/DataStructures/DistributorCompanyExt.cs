/*
 * Two property bags describe a distributor company and the people attached to it.
 * DistributorCompanyExt holds identity, main, mailing and freight addresses, phone and web
 * details, territory text, discount figures and adjustment values, plus a Contacts dictionary of
 * DistributorContactExt objects. Every property is a plain get/set pair over a backing field with
 * no validation, so any value, including null, is stored and read back unchanged. String fields
 * start as empty strings, so a new instance reads as blank rather than null until something
 * assigns null. The field initialisers are the only behaviour either class defines.
 */
using System.Collections.Generic;

namespace PlayLauncher.DataStructures
{
    /// <summary>
    /// Company record. No setter checks or normalises its input, and no field is derived from
    /// another, so filling one group (for example the main address) leaves the MailTo and FreightTo
    /// groups blank.
    /// </summary>
    public class DistributorCompanyExt
    {
        /// <summary>
        /// The identifier is text, not a number, so "0012" and "12" are different values; "" is
        /// what an unassigned ID looks like.
        /// </summary>
        private string _ID = "";
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Kept as a string, so leading zeros and letters in the account number survive unchanged.
        /// </summary>
        private string _AccountNum = "";
        public string AccountNum
        {
            get { return _AccountNum; }
            set { _AccountNum = value; }
        }

        private string _Company_Name = "";
        public string Company_Name
        {
            get { return _Company_Name; }
            set { _Company_Name = value; }
        }

        /// <summary>
        /// The abbreviation is stored separately and is never computed from Company_Name, so the
        /// two can disagree.
        /// </summary>
        private string _Company_Name_Abbrev = "";
        public string Company_Name_Abbrev
        {
            get { return _Company_Name_Abbrev; }
            set { _Company_Name_Abbrev = value; }
        }


        /// <summary>
        /// Main postal address; Company_Address_Line2 below is optional and stays "" when unused.
        /// </summary>
        private string _Company_Address = "";
        public string Company_Address
        {
            get { return _Company_Address; }
            set { _Company_Address = value; }
        }

        private string _Company_Address_Line2 = "";
        public string Company_Address_Line2
        {
            get { return _Company_Address_Line2; }
            set { _Company_Address_Line2 = value; }
        }


        private string _Company_City = "";
        public string Company_City
        {
            get { return _Company_City; }
            set { _Company_City = value; }
        }

        private string _Company_State = "";
        public string Company_State
        {
            get { return _Company_State; }
            set { _Company_State = value; }
        }

        private string _Company_Zip = "";
        public string Company_Zip
        {
            get { return _Company_Zip; }
            set { _Company_Zip = value; }
        }

        private string _Company_Country = "";
        public string Company_Country
        {
            get { return _Company_Country; }
            set { _Company_Country = value; }
        }

        /// <summary>
        /// The territory fields are free text, so any list or separator format is up to the code
        /// that fills them.
        /// </summary>
        private string _Company_Territories = "";
        public string Company_Territories
        {
            get { return _Company_Territories; }
            set { _Company_Territories = value; }
        }

        /// <summary>
        /// Although the name reads like a yes/no flag, this is a string, so "", "0", "1" or a list
        /// are all accepted as given.
        /// </summary>
        private string _Company_Territories_Exclusive = "";
        public string Company_Territories_Exclusive
        {
            get { return _Company_Territories_Exclusive; }
            set { _Company_Territories_Exclusive = value; }
        }

        private string _Company_Territories_Notes = "";
        public string Company_Territories_Notes
        {
            get { return _Company_Territories_Notes; }
            set { _Company_Territories_Notes = value; }
        }

        private string _Company_Notes = "";
        public string Company_Notes
        {
            get { return _Company_Notes; }
            set { _Company_Notes = value; }
        }


        /// <summary>
        /// The mailing address is a separate group from the main address; its second line is
        /// declared further down as Company_MailTo_Address_Line2.
        /// </summary>
        private string _Company_MailTo_Address = "";
        public string Company_MailTo_Address
        {
            get { return _Company_MailTo_Address; }
            set { _Company_MailTo_Address = value; }
        }

        private string _Company_MailTo_City = "";
        public string Company_MailTo_City
        {
            get { return _Company_MailTo_City; }
            set { _Company_MailTo_City = value; }
        }

        private string _Company_MailTo_State = "";
        public string Company_MailTo_State
        {
            get { return _Company_MailTo_State; }
            set { _Company_MailTo_State = value; }
        }

        private string _Company_MailTo_Zip = "";
        public string Company_MailTo_Zip
        {
            get { return _Company_MailTo_Zip; }
            set { _Company_MailTo_Zip = value; }
        }

        private string _Company_MailTo_Country = "";
        public string Company_MailTo_Country
        {
            get { return _Company_MailTo_Country; }
            set { _Company_MailTo_Country = value; }
        }


        /// <summary>
        /// Phone, fax, email and website are stored exactly as entered, with no formatting or
        /// format check.
        /// </summary>
        private string _Company_TollFree = "";
        public string Company_TollFree
        {
            get { return _Company_TollFree; }
            set { _Company_TollFree = value; }
        }

        private string _Company_Phone = "";
        public string Company_Phone
        {
            get { return _Company_Phone; }
            set { _Company_Phone = value; }
        }

        private string _Company_Fax = "";
        public string Company_Fax
        {
            get { return _Company_Fax; }
            set { _Company_Fax = value; }
        }

        private string _Company_Email = "";
        public string Company_Email
        {
            get { return _Company_Email; }
            set { _Company_Email = value; }
        }

        private string _Company_Website = "";
        public string Company_Website
        {
            get { return _Company_Website; }
            set { _Company_Website = value; }
        }

        /// <summary>
        /// Only a file name is held here; nothing checks that such a file exists.
        /// </summary>
        private string _Company_Logo_Filename = "";
        public string Company_Logo_Filename
        {
            get { return _Company_Logo_Filename; }
            set { _Company_Logo_Filename = value; }
        }

        private string _Company_User_Name = "";
        public string Company_User_Name
        {
            get { return _Company_User_Name; }
            set { _Company_User_Name = value; }
        }

        /// <summary>
        /// Stored as a string, not a bool, so callers must agree on what text means foreign.
        /// </summary>
        private string _Company_Foreign = "";
        public string Company_Foreign
        {
            get { return _Company_Foreign; }
            set { _Company_Foreign = value; }
        }

        private string _Company_Main_Contact = "";
        public string Company_Main_Contact
        {
            get { return _Company_Main_Contact; }
            set { _Company_Main_Contact = value; }
        }


        /// <summary>
        /// Exclusive and non-exclusive counties are two independent strings; nothing stops the same
        /// county appearing in both.
        /// </summary>
        private string _Company_Counties_Exclusive = "";
        public string Company_Counties_Exclusive
        {
            get { return _Company_Counties_Exclusive; }
            set { _Company_Counties_Exclusive = value; }
        }

        private string _Company_Counties_NonExclusive = "";
        public string Company_Counties_NonExclusive
        {
            get { return _Company_Counties_NonExclusive; }
            set { _Company_Counties_NonExclusive = value; }
        }

        /// <summary>
        /// Another text flag rather than a bool; its value is not tied to whether the FreightTo
        /// fields below are filled.
        /// </summary>
        private string _Display_FreightTo = "";
        public string Display_FreightTo
        {
            get { return _Display_FreightTo; }
            set { _Display_FreightTo = value; }
        }

        /// <summary>
        /// Freight-to address group, independent of both the main and the MailTo addresses.
        /// </summary>
        private string _Company_FreightTo_Address = "";
        public string Company_FreightTo_Address
        {
            get { return _Company_FreightTo_Address; }
            set { _Company_FreightTo_Address = value; }
        }

        private string _Company_FreightTo_City = "";
        public string Company_FreightTo_City
        {
            get { return _Company_FreightTo_City; }
            set { _Company_FreightTo_City = value; }
        }

        private string _Company_FreightTo_State = "";
        public string Company_FreightTo_State
        {
            get { return _Company_FreightTo_State; }
            set { _Company_FreightTo_State = value; }
        }

        private string _Company_FreightTo_Zip = "";
        public string Company_FreightTo_Zip
        {
            get { return _Company_FreightTo_Zip; }
            set { _Company_FreightTo_Zip = value; }
        }

        private string _Company_FreightTo_Country = "";
        public string Company_FreightTo_Country
        {
            get { return _Company_FreightTo_Country; }
            set { _Company_FreightTo_Country = value; }
        }

        /// <summary>
        /// Second mailing line, declared apart from the other MailTo fields; the freight equivalent
        /// is spelt Company_FreightTo_Address2, so the two names differ in form.
        /// </summary>
        private string _Company_MailTo_Address_Line2 = "";
        public string Company_MailTo_Address_Line2
        {
            get { return _Company_MailTo_Address_Line2; }
            set { _Company_MailTo_Address_Line2 = value; }
        }

        /// <summary>
        /// Name of the person at the freight-to location, split into first and last name fields.
        /// </summary>
        private string _Company_FreightTo_First_Name = "";
        public string Company_FreightTo_First_Name
        {
            get { return _Company_FreightTo_First_Name; }
            set { _Company_FreightTo_First_Name = value; }
        }

        private string _Company_FreightTo_Last_Name = "";
        public string Company_FreightTo_Last_Name
        {
            get { return _Company_FreightTo_Last_Name; }
            set { _Company_FreightTo_Last_Name = value; }
        }

        private string _Company_FreightTo_Phone = "";
        public string Company_FreightTo_Phone
        {
            get { return _Company_FreightTo_Phone; }
            set { _Company_FreightTo_Phone = value; }
        }

        private string _Company_FreightTo_Location_Name = "";
        public string Company_FreightTo_Location_Name
        {
            get { return _Company_FreightTo_Location_Name; }
            set { _Company_FreightTo_Location_Name = value; }
        }

        private string _Company_FreightTo_Address2 = "";
        public string Company_FreightTo_Address2
        {
            get { return _Company_FreightTo_Address2; }
            set { _Company_FreightTo_Address2 = value; }
        }



        /// <summary>
        /// A new company starts with 30 here; the value is a double, so fractions such as 27.5 are
        /// kept, and nothing limits its range.
        /// </summary>
        private double _StructureDiscount = 30;
        public double StructureDiscount
        {
            get { return _StructureDiscount; }
            set { _StructureDiscount = value; }
        }

        /// <summary>
        /// Also defaults to 30, separately from StructureDiscount, so changing one leaves the other
        /// alone.
        /// </summary>
        private double _FreestandingDiscount = 30;
        public double FreestandingDiscount
        {
            get { return _FreestandingDiscount; }
            set { _FreestandingDiscount = value; }
        }

        /// <summary>
        /// Defaults to 20, unlike the two 30 defaults above.
        /// </summary>
        private double _SiteFurnishingsDiscount = 20;
        public double SiteFurnishingsDiscount
        {
            get { return _SiteFurnishingsDiscount; }
            set { _SiteFurnishingsDiscount = value; }
        }

        /// <summary>
        /// Starts as an empty dictionary, so entries can be added without a null check, but the
        /// setter accepts null and replaces the whole collection rather than merging. Keys are
        /// whatever strings the caller chooses; nothing ties a key to the contact's ID or
        /// ContactID. Dictionary.Add throws on a duplicate key, while the indexer overwrites the
        /// earlier contact.
        /// </summary>
        private Dictionary<string, DistributorContactExt> _Contacts = new Dictionary<string, DistributorContactExt>();
        public Dictionary<string, DistributorContactExt> Contacts
        {
            get { return _Contacts; }
            set { _Contacts = value; }
        }

        /// <summary>
        /// Starts at 1.0, a double with no range check; it is a separate value from the three
        /// discount fields and the two discount adjustments below.
        /// </summary>
        private double _PriceAdjustment = 1.0;
        public double PriceAdjustment
        {
            get { return _PriceAdjustment; }
            set { _PriceAdjustment = value; }
        }

        /// <summary>
        /// Active is text, not a bool, and a new company starts as "0", while
        /// DistributorContactExt.Active starts as "". The two classes therefore have different
        /// unassigned values, and a test for "0" will not match a blank contact.
        /// </summary>
        private string _Active = "0";
        public string Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        /// <summary>
        /// Starts at -1 rather than 0, so an unassigned value can be told apart from an assigned 0,
        /// as long as nothing stores -1 deliberately.
        /// </summary>
        private int _QuavivanLeadtime = -1;
        public int QuavivanLeadtime
        {
            get { return _QuavivanLeadtime; }
            set { _QuavivanLeadtime = value; }
        }

        /// <summary>
        /// Defaults to 1; kept separately from PriceAdjustment even though both start at the same
        /// value.
        /// </summary>
        private double _DiscountAdjustment = 1;
        public double DiscountAdjustment
        {
            get { return _DiscountAdjustment; }
            set { _DiscountAdjustment = value; }
        }

        /// <summary>
        /// A second adjustment with the same default of 1, stored independently of
        /// DiscountAdjustment.
        /// </summary>
        private double _SFDiscountAdjustment = 1;
        public double SFDiscountAdjustment
        {
            get { return _SFDiscountAdjustment; }
            set { _SFDiscountAdjustment = value; }
        }
    }

    /// <summary>
    /// Contact record. It carries its own Company_Name and Company_ID copies, and nothing keeps
    /// them in step with the DistributorCompanyExt whose Contacts dictionary holds it.
    /// </summary>
    public class DistributorContactExt
    {
        /// <summary>
        /// String identifier; ContactID below is a separate int, and the two are not linked.
        /// </summary>
        private string _ID = "";
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }


        /// <summary>
        /// Username is stored as given, with no uniqueness or case handling.
        /// </summary>
        private string _Contact_Username = "";
        public string Contact_Username
        {
            get { return _Contact_Username; }
            set { _Contact_Username = value; }
        }

        private string _Contact_First_Name = "";
        public string Contact_First_Name
        {
            get { return _Contact_First_Name; }
            set { _Contact_First_Name = value; }
        }

        private string _Contact_Last_Name = "";
        public string Contact_Last_Name
        {
            get { return _Contact_Last_Name; }
            set { _Contact_Last_Name = value; }
        }


        private string _Company_Name = "";
        public string Company_Name
        {
            get { return _Company_Name; }
            set { _Company_Name = value; }
        }

        /// <summary>
        /// Text like DistributorCompanyExt.ID, so a match between them is an exact string match.
        /// </summary>
        private string _Company_ID = "";
        public string Company_ID
        {
            get { return _Company_ID; }
            set { _Company_ID = value; }
        }


        private string _Contact_Address = "";
        public string Contact_Address
        {
            get { return _Contact_Address; }
            set { _Contact_Address = value; }
        }

        /// <summary>
        /// Optional second address line; "" when unused.
        /// </summary>
        private string _Contact_AddressLine2Tb = "";
        public string Contact_AddressLine2Tb
        {
            get { return _Contact_AddressLine2Tb; }
            set { _Contact_AddressLine2Tb = value; }
        }

        private string _Contact_City = "";
        public string Contact_City
        {
            get { return _Contact_City; }
            set { _Contact_City = value; }
        }

        private string _Contact_State = "";
        public string Contact_State
        {
            get { return _Contact_State; }
            set { _Contact_State = value; }
        }

        private string _Contact_Zip = "";
        public string Contact_Zip
        {
            get { return _Contact_Zip; }
            set { _Contact_Zip = value; }
        }

        private string _Contact_Country = "";
        public string Contact_Country
        {
            get { return _Contact_Country; }
            set { _Contact_Country = value; }
        }

        /// <summary>
        /// A single free-text territory, unlike the company's separate exclusive and non-exclusive
        /// territory fields.
        /// </summary>
        private string _Territory = "";
        public string Territory
        {
            get { return _Territory; }
            set { _Territory = value; }
        }

        private string _Contact_Notes = "";
        public string Contact_Notes
        {
            get { return _Contact_Notes; }
            set { _Contact_Notes = value; }
        }



        /// <summary>
        /// The contact's mailing address group, independent of Contact_Address and the fields that
        /// follow it.
        /// </summary>
        private string _Contact_MailTo_Address = "";
        public string Contact_MailTo_Address
        {
            get { return _Contact_MailTo_Address; }
            set { _Contact_MailTo_Address = value; }
        }

        private string _Contact_MailTo_AddressLine2Tb = "";
        public string Contact_MailTo_AddressLine2Tb
        {
            get { return _Contact_MailTo_AddressLine2Tb; }
            set { _Contact_MailTo_AddressLine2Tb = value; }
        }

        private string _Contact_MailTo_City = "";
        public string Contact_MailTo_City
        {
            get { return _Contact_MailTo_City; }
            set { _Contact_MailTo_City = value; }
        }

        private string _Contact_MailTo_State = "";
        public string Contact_MailTo_State
        {
            get { return _Contact_MailTo_State; }
            set { _Contact_MailTo_State = value; }
        }

        private string _Contact_MailTo_Zip = "";
        public string Contact_MailTo_Zip
        {
            get { return _Contact_MailTo_Zip; }
            set { _Contact_MailTo_Zip = value; }
        }

        private string _Contact_MailTo_Country = "";
        public string Contact_MailTo_Country
        {
            get { return _Contact_MailTo_Country; }
            set { _Contact_MailTo_Country = value; }
        }



        /// <summary>
        /// Phone, fax, cell and email are unformatted strings with no check that they are present
        /// or well formed.
        /// </summary>
        private string _Contact_Phone = "";
        public string Contact_Phone
        {
            get { return _Contact_Phone; }
            set { _Contact_Phone = value; }
        }

        private string _Contact_Fax = "";
        public string Contact_Fax
        {
            get { return _Contact_Fax; }
            set { _Contact_Fax = value; }
        }

        private string _Contact_Cell = "";
        public string Contact_Cell
        {
            get { return _Contact_Cell; }
            set { _Contact_Cell = value; }
        }

        private string _Contact_Email = "";
        public string Contact_Email
        {
            get { return _Contact_Email; }
            set { _Contact_Email = value; }
        }



        /// <summary>
        /// Position and Department are independent free-text fields.
        /// </summary>
        private string _Contact_Position = "";
        public string Contact_Position
        {
            get { return _Contact_Position; }
            set { _Contact_Position = value; }
        }

        private string _Department = "";
        public string Department
        {
            get { return _Department; }
            set { _Department = value; }
        }


        /// <summary>
        /// A plain string with no format or length check.
        /// </summary>
        private string _AuthCode = "";
        public string AuthCode
        {
            get { return _AuthCode; }
            set { _AuthCode = value; }
        }

        /// <summary>
        /// Starts as "", not "0" as on the company, so callers checking for "0" see a new contact
        /// differently from a new company.
        /// </summary>
        private string _Active = "";
        public string Active
        {
            get { return _Active; }
            set { _Active = value; }
        }


        /// <summary>
        /// Starts at -1, so a contact never assigned a numeric id can be recognised; it is
        /// unrelated to the string ID above.
        /// </summary>
        private int _ContactID = -1;
        public int ContactID
        {
            get { return _ContactID; }
            set { _ContactID = value; }
        }


        /// <summary>
        /// Admin and Sales are independent bools, both false by default, so a contact can have
        /// both, either or neither.
        /// </summary>
        private bool _Admin = false;
        public bool Admin
        {
            get { return _Admin; }
            set { _Admin = value; }
        }


        private bool _Sales = false;
        public bool Sales
        {
            get { return _Sales; }
            set { _Sales = value; }
        }

    }
}
