/*
 * Reads user registration rows and application version records from a SQL Server database. The
 * server, database, user and password come from Security.Decrypt calls that run once, when the
 * type initializes, using a salt assembled from the static string fields; they are baked into a
 * shared connection string. Each public method builds a new SqlConnection, stores it in the shared
 * static field, opens it through OpenSQLConnection, and disposes it through a using block once its
 * queries finish. GetPlayDesignerUserData matches rows to this machine's hardware identifiers and
 * picks one row, while the two version methods run one SELECT per [User] key on a single
 * connection and merge the results into one VersionType. When opening fails with a SqlException,
 * the methods return a default result: an empty DateTime, null, or an empty VersionType.
 */
using PlayLauncher.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;

namespace PlayLauncher.Utilities
{
    /// <summary>
    /// Every field and method used here is static, so callers never need an instance; the
    /// connection field is shared by all callers.
    /// </summary>
    public class GTPDBSRV1
    {
        public GTPDBSRV1() //constructor
        {
        }

        /// <summary>
        /// Static fields initialize in textual order, so this chain must stay in this order: each
        /// field reads the one before it, and moving one above its source would make it read null
        /// during type initialization.
        /// </summary>
        private static string sbase = "Placeholder!Saltvalue!";
        /// <summary>
        /// Splitting on '!' also yields an empty trailing element because the source ends with '!';
        /// only indexes 0 and 1 are read.
        /// </summary>
        private static string[] sb1 = sbase.Split('!');
        /// <summary>
        /// Keeps the first segment except its first character and puts 'k' in front. For example, a
        /// segment "Ab" becomes "kb".
        /// </summary>
        private static string sb2 = $"k{sb1[0].Substring(1, sb1[0].Length - 1)}";
        /// <summary>
        /// Same step for the second segment with 'c' in front. For example, "Cd" becomes "cd", and
        /// with the previous example the salt below would be "kbcd".
        /// </summary>
        private static string sb3 = $"{'c'}{sb1[1].Substring(1, sb1[1].Length - 1)}";
        /// <summary>
        /// The salt is the two rebuilt segments joined with no separator, and it is the key passed
        /// to every Security.Decrypt call that builds the connection settings.
        /// </summary>
        private static string salt = $"{sb2}{sb3}";

        /// <summary>
        /// These four decrypted values become the Server, Database, UID and Pwd parts of both
        /// connection strings. They are computed once at type initialization, so a later change to
        /// Salt does not decrypt them again.
        /// </summary>
        private static string _SRVDC = Security.Decrypt(@"", salt);
        private static string _DBDC = Security.Decrypt(@"", salt);
        private static string _UDC = Security.Decrypt(@"", salt);
        private static string _PDC = Security.Decrypt(@"", salt);
        /// <summary>
        /// Seconds the client waits for a connection to open before it fails; it is used in both
        /// connection strings.
        /// </summary>
        private static int _Timeout = 30;
        /// <summary>
        /// Used only by the connection string in GetSQLServerTime, which turns connection pooling
        /// off for that call.
        /// </summary>
        private static string _Pooling = "false";

        /// <summary>
        /// Built once from the decrypted values. Encrypt=True with TrustServerCertificate=False
        /// makes the client use TLS and validate the server certificate, so a server without a
        /// valid certificate fails at Open.
        /// </summary>
        private static string _SQL_Connection_String = $@"Server={_SRVDC}; Database={_DBDC}; UID={_UDC}; Pwd={_PDC}; Encrypt=True; TrustServerCertificate=False; Connection Timeout={_Timeout};";

        /// <summary>
        /// Shared by all methods. Each method swaps in a new connection before use, so after a call
        /// this field holds the last connection built, already disposed.
        /// </summary>
        private static SqlConnection sqlConnection = new SqlConnection();

        /// <summary>
        /// When false, the connection-state messages at the end of the data methods are not
        /// printed.
        /// </summary>
        private static bool ShowConsoleMessages = false;
        /// <summary>
        /// The setter replaces the stored salt, but the decrypted fields and the connection string
        /// above have already been computed from the old value.
        /// </summary>
        public static string Salt { get { return salt; } set { salt = value; } }
        /// <summary>
        /// Exposes the same dictionary instance held in _PlayDesignerUsers, so callers that change
        /// its contents change the shared static state.
        /// </summary>
        public static Dictionary<string, UserType> PlayDesignerUsers { get { return _PlayDesignerUsers; } }
        
        #region Private Methods
        /// <summary>
        /// Opens the given connection and reports success as a bool. Only SqlException is caught;
        /// exceptions of other types are not caught here and reach the caller.
        /// </summary>
        static private bool OpenSQLConnection(SqlConnection connection)
        {
            try
            {
                connection.Open();
                return true;
            }
            catch (SqlException ex)
            {
                // Only error numbers 0, 1042 and 1045 get a console message. Any other
                // SqlException number returns false with no output.
                switch (ex.Number)
                {
                    case 0:
                        Console.WriteLine($"Error {ex.Number} - Cannot connect to Server: {_SRVDC}.");
                        break;
                    case 1042:
                        Console.WriteLine($"Error {ex.Number} - Cannot connect to Host.");
                        break;
                    case 1045:
                        Console.WriteLine($"Error {ex.Number} - Invalid Username or Password.");
                        break;
                }
                // Callers test this result and skip all their queries when it is false, so they
                // return their default result instead of throwing.
                return false;
            }
        }
        
        /// <summary>
        /// Closes the connection and reports success as a bool. A SqlException is shown to the user
        /// in a WPF message box instead of being rethrown.
        /// </summary>
        static private bool CloseSQLConnection(SqlConnection connection)
        {
            try
            {
                Console.WriteLine("SQL Connection Closing");
                connection.Close();
                return true;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        //Added for reporting database server time.
        public static DateTime GetSQLServerTime()
        {
            // Stays the default DateTime (DateTime.MinValue) when the connection cannot be opened,
            // so callers must treat that value as "no server time".
            DateTime dtResult = new DateTime();

            // This local string hides the static field of the same name. It uses different keyword
            // spellings, adds Pooling=false, and leaves out the Encrypt settings.
            string _SQL_Connection_String = $@"Server={_SRVDC};Database={_DBDC};User ID={_UDC};Password={_PDC};Trusted_Connection=No; Connection Timeout={_Timeout}; Pooling={_Pooling};";
            
            // The new connection replaces the shared static field, and it is also what the state
            // check below reads.
            sqlConnection = new SqlConnection(_SQL_Connection_String);

            // Open happens before the using block, so a failed open returns the default value
            // without disposing this connection object.
            if (OpenSQLConnection(sqlConnection))
            {
                // Disposing at the end of this block closes the connection, which is why the state
                // check below normally sees Closed after a successful query.
                using (sqlConnection)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT SYSDATETIME()", sqlConnection))
                    {
                        // SYSDATETIME returns datetime2, which the client maps to DateTime, so the
                        // cast holds; a null or failing query would throw here, and that exception
                        // is not caught in this method.
                        dtResult = (DateTime)cmd.ExecuteScalar();
                    }
                }
            }

            // Prints the state of the shared connection. These messages run whatever
            // ShowConsoleMessages holds.
            if (sqlConnection.State == ConnectionState.Closed) Console.WriteLine("SQL Connection Closed");
            else if (sqlConnection.State == ConnectionState.Open) Console.WriteLine("SQL Connection Open");

            return dtResult;
        }

        /// <summary>
        /// Finds the registration row for this machine in tableName by hardware ID, disk serial and
        /// disk name, and returns it as a PlayDesignerUser. Rows whose cypher does not decrypt to
        /// their user name are dropped. It returns null when no row qualifies or when any exception
        /// occurs. mw supplies the user type override, and RepAbbrev settles the choice between
        /// several matching rows.
        /// </summary>
        public static PlayDesignerUser GetPlayDesignerUserData(string tableName, MainWindow mw, string RepAbbrev)
        {
            // Collects only the rows that pass the cypher check; the choice after the reader loop
            // works on this list.
            List<PlayDesignerUser> LPDU = new List<PlayDesignerUser>();
            PlayDesignerUser PDU = new PlayDesignerUser();
            
            try
            {
                // Uses the static encrypted connection string, unlike GetSQLServerTime, and
                // replaces the shared connection field.
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        // The table name is placed into the SQL text inside brackets, while the
                        // three hardware values are sent as parameters.
                        string query = $"SELECT * FROM [dbo].[{tableName}] WHERE [HardwareID] = @HardwareID AND [HDD_Serial] = @HDD_Serial AND [HDD_Name] = @HDD_Name";

                        using (SqlCommand command = new SqlCommand(query, sqlConnection))
                        {
                            // The parameter values come from the PDU.Instance singleton, so that
                            // instance must already hold this machine's hardware values before the
                            // call.
                            command.Parameters.AddWithValue("@HardwareID", $"{PlayLauncher.DataStructures.PDU.Instance.HardwareID}");
                            command.Parameters.AddWithValue("@HDD_Serial", $"{PlayLauncher.DataStructures.PDU.Instance.HDD_Serial}");
                            command.Parameters.AddWithValue("@HDD_Name", $"{PlayLauncher.DataStructures.PDU.Instance.HDD_Name}");

                            // Disposing the reader before the selection step below releases the
                            // connection's single active result set.
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // A fresh object for each row, so every list entry is
                                        // independent; reusing one object would make all entries
                                        // share the last row's values.
                                        PDU = new PlayDesignerUser();
                                        // A non-numeric ID throws a FormatException here, which
                                        // the outer catch turns into a null result.
                                        PDU.ID = Convert.ToInt32(reader["ID"].ToString().Trim());
                                        PDU.Company_Name = reader["Company_Name"].ToString().Trim();
                                        PDU.AccountNum = reader["AccountNum"].ToString().Trim();
                                        PDU.Company_Abbrev = reader["Company_Abbrev"].ToString().Trim();
                                        PDU.SerialNumber = reader["SerialNumber"].ToString().Trim();
                                        PDU.User_Name = reader["User_Name"].ToString().Trim();
                                        PDU.Contact_ID = reader["Contact_ID"].ToString().Trim();
                                        PDU.Cypher = reader["Cypher"].ToString().Trim();

                                        // A row is kept only when its Cypher, decrypted with the
                                        // fixed key shown, equals the row's User_Name. The fields
                                        // set so far are discarded along with the row.
                                        if (Security.Decrypt(PDU.Cypher, "Developer") != PDU.User_Name)
                                        {
                                            MessageBox.Show($"Invalid Cypher, PlayDesigner will close.");
                                            // After the message box, the loop moves to the next
                                            // row without adding this one, so a bad row can still
                                            // leave other matching rows in play.
                                            continue;
                                        }

                                        PDU.Department = reader["Department"].ToString().Trim();
                                        PDU.HardwareID = reader["HardwareID"].ToString().Trim();
                                        if (reader["CPU_ID"] != null) { PDU.CPU_ID = reader["CPU_ID"].ToString().Trim(); }
                                        if (reader["CPU_Name"] != null) { PDU.CPU_Name = reader["CPU_Name"].ToString().Trim(); }
                                        if (reader["CPU_Family"] != null) { PDU.CPU_Family = reader["CPU_Family"].ToString().Trim(); }
                                        if (reader["CPU_Cores"] != null) { PDU.CPU_Cores = reader["CPU_Cores"].ToString().Trim(); }
                                        if (reader["CPU_Score"] != null) { PDU.CPU_Score = reader["CPU_Score"].ToString().Trim(); }
                                        if (reader["HDD_Serial"] != null) { PDU.HDD_Serial = reader["HDD_Serial"].ToString().Trim(); }
                                        if (reader["HDD_Name"] != null) { PDU.HDD_Name = reader["HDD_Name"].ToString().Trim(); }
                                        if (reader["HDD_Space"] != null) { PDU.HDD_Space = reader["HDD_Space"].ToString().Trim(); }
                                        if (reader["HDD_ID"] != null) { PDU.HDD_ID = reader["HDD_ID"].ToString().Trim(); }
                                        if (reader["BIOS_SM"] != null) { PDU.BIOS_SM = reader["BIOS_SM"].ToString().Trim(); }
                                        if (reader["BIOS_Serial"] != null) { PDU.BIOS_Serial = reader["BIOS_Serial"].ToString().Trim(); }
                                        if (reader["BIOS_Caption"] != null) { PDU.BIOS_Caption = reader["BIOS_Caption"].ToString().Trim(); }
                                        if (reader["BIOS_Maker"] != null) { PDU.BIOS_Maker = reader["BIOS_Maker"].ToString().Trim(); }
                                        if (reader["BIOS_ID"] != null) { PDU.BIOS_ID = reader["BIOS_ID"].ToString().Trim(); }
                                        if (reader["SystemMemory"] != null) { PDU.SystemMemory = reader["SystemMemory"].ToString().Trim(); }
                                        PDU.UserLibrary = reader["UserLibrary"].ToString().Trim();
                                        PDU.UserFeatures = reader["UserFeatures"].ToString().Trim();
                                        PDU.UserClass = reader["UserClass"].ToString().Trim();
                                        PDU.UserType = (reader["UserType"] != DBNull.Value) ? reader["UserType"].ToString().Trim() : "Rep"; //Database incorrectly stores this value as TEXT so we'll check for null
                                        PDU.TrueUserType = (reader["TrueUserType"] != DBNull.Value) ? reader["TrueUserType"].ToString().Trim() : "Rep";

                                        // Only a true type of Developer or Administrator (in any
                                        // letter case) can take the configured override, and only
                                        // when the override is not empty. Every other user gets
                                        // TrueUserType, so the UserType read a few lines above is
                                        // replaced in both branches.
                                        if (((PDU.TrueUserType.ToUpper() == "DEVELOPER") || (PDU.TrueUserType.ToUpper() == "ADMINISTRATOR")) && mw.PlayDesignerConfigSettings.UserTypeOverride != string.Empty)
                                        {
                                            PDU.UserType = mw.PlayDesignerConfigSettings.UserTypeOverride;
                                        }
                                        else PDU.UserType = PDU.TrueUserType;
                                            
                                        if (reader["RegNumber"] != null) { PDU.RegNumber = reader["RegNumber"].ToString().Trim(); }
                                        if (reader["Version"] != null) { PDU.Version = reader["Version"].ToString().Trim(); }
                                        if (reader["TimeStamp"] != null) { PDU.TimeStamp = reader["TimeStamp"].ToString().Trim(); }
                                        if (reader["ActivityTimeStamp"] != null) { PDU.ActivityTimeStamp = reader["ActivityTimeStamp"].ToString().Trim(); }
                                        // Database nulls fall back to fixed text defaults: "1" for
                                        // PriceAdjustment, and "0" for Pricing, Active, AX and PM.
                                        // Callers therefore never see null in these five fields.
                                        if (reader["PriceAdjustment"] != DBNull.Value) { PDU.PriceAdjustment = reader["PriceAdjustment"].ToString().Trim(); } else PDU.PriceAdjustment = "1";
                                        if (reader["Pricing"] != DBNull.Value) { PDU.Pricing = reader["Pricing"].ToString().Trim(); } else PDU.Pricing = "0";
                                        if (reader["Active"] != DBNull.Value) { PDU.Active = reader["Active"].ToString().Trim(); } else PDU.Active = "0";
                                        if (reader["AX"] != DBNull.Value) { PDU.AX = reader["AX"].ToString().Trim(); } else PDU.AX = "0";
                                        if (reader["PM"] != DBNull.Value) { PDU.PM = reader["PM"].ToString().Trim(); } else PDU.PM = "0";

                                        // Only rows that passed the cypher check reach this line.
                                        LPDU.Add(PDU);
                                    }
                                }
                            }
                        }
                    }

                    //This means we found one row for this hardware
                    if (LPDU.Count == 1)
                    {
                        // Exactly one qualifying row is returned as-is, with no volume-name or
                        // abbreviation check.
                        return LPDU[0];
                    }
                    else
                    {
                        // With zero rows this loop does nothing and the method falls through to
                        // return null. With two or more rows, the first row in reader order that
                        // matches either rule below wins.
                        foreach (PlayDesignerUser pdu in LPDU)
                        {
                            // A row whose HDD_Name is not the literal "HDD" is taken when HDD_Name
                            // equals the C drive's volume name, compared without regard to letter
                            // case.
                            if (pdu.HDD_Name.ToUpper() != "HDD" && pdu.HDD_Name.ToUpper() == Hardware.getVolumeName("C").ToUpper()) //HDD_NAME set to Volume Name
                            {
                                return pdu;
                            }
                            else if (pdu.HDD_Name.ToUpper() == "HDD") //Found HDD
                            {
                                // A row whose HDD_Name is the literal "HDD" is taken only when its
                                // Company_Abbrev matches RepAbbrev, again without regard to letter
                                // case.
                                if (pdu.Company_Abbrev.ToUpper() == RepAbbrev.ToUpper())
                                {
                                    return pdu;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, querying, parsing or selecting ends here and yields
                // null, the same result as "no matching user".
                Console.WriteLine($"GetPlayDesignerUserData Error:\n\n{ex.Message}");
                return null;
            }

            // Reached only when the open failed or when no row matched the selection rules.
            if (ShowConsoleMessages)
            {
                if (sqlConnection.State == ConnectionState.Closed) Console.WriteLine("SQL Connection Closed");
                else if (sqlConnection.State == ConnectionState.Open) Console.WriteLine("SQL Connection Open");
            }

            // Null covers every path that did not return a row above.
            return null;
        }

        public static int Pricing_TimeStamp = 0;
        private static Dictionary<string, UserType> _PlayDesignerUsers = new Dictionary<string, UserType>();
        UserType PlayDesignerUser = new UserType();
        
        /// <summary>
        /// The fixed table that GetPlayDesignerVersionFromDatabase reads;
        /// GetPlayDesignerApplicationData takes its table name from the caller instead.
        /// </summary>
        private static string PDA_TableName = "PlayDesignerApplication"; 
        #endregion Private Methods

        /// <summary>
        /// Builds one VersionType from PlayDesignerApplication by running eleven SELECTs in
        /// sequence on one open connection, one for each [User] key from "Rep" to "LibraryUpdate".
        /// Each block fills its own group of fields. A key with no row leaves that group at its
        /// default, and a key with several rows keeps the last row read. If opening fails with a
        /// SqlException, an empty VersionType is returned; errors from the queries or parsing are
        /// not caught here.
        /// </summary>
        public static VersionType GetPlayDesignerVersionFromDatabase()
        {
            VersionType VT = new VersionType();

            // userType is reassigned before each query below, so its value always names the row
            // group being read.
            string tableName = PDA_TableName;
            string userType = "Rep";

            sqlConnection = new SqlConnection(_SQL_Connection_String);

            if (OpenSQLConnection(sqlConnection))
            {
                // One connection serves every query. Each reader is disposed by its using block
                // before the next command runs, because only one open reader per connection is
                // allowed without multiple active result sets.
                using (sqlConnection)
                {
                    // The user key is a fixed literal placed into the SQL text, as is the table
                    // name.
                    string query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                // Each row overwrites the same fields, so only the last row for
                                // the key is kept.
                                while (reader.Read())
                                {
                                    VT.Application_Version = reader["Application_Version"].ToString().Trim();
                                    // The Rep version is also copied into the general
                                    // Application_Version, so both hold the same text.
                                    VT.Rep_Application_Version = VT.Application_Version;
                                    VT.Application_Alpha = reader["Alpha"].ToString().Trim();
                                    VT.Rep_Previous_Filename = reader["Previous_Filename"].ToString().Trim();
                                    VT.Rep_Application_Filename = reader["Application_Filename"].ToString().Trim();
                                    VT.Rep_Application_FileSize = reader["Application_Update_Size"].ToString().Trim();
                                    VT.Rep_Application_Date = reader["Application_Updated"].ToString().Trim();
                                    VT.Application_Updated = reader["Application_Updated"].ToString().Trim();

                                    VT.MateTypeRulesVersion = reader["MateTypeRules"].ToString().Trim();
                                    VT.ComponentDataVersion = reader["ComponentData"].ToString().Trim();
                                    VT.FillerDataVersion = reader["FillerData"].ToString().Trim();
                                    VT.ColorDataVersion = reader["ColorData"].ToString().Trim();
                                    VT.ReplacementLogVersion = reader["ReplacementLog"].ToString().Trim();
                                    VT.RevisionNotesVersion = reader["RevisionNotes"].ToString().Trim();
                                    VT.AXDataVersion = reader["AXData"].ToString().Trim();
                                }
                            }
                        }
                    }

                    // Same pattern for the Internal row. Unlike the Rep block, several fields here
                    // are stored without Trim, so any padding from the column is kept.
                    userType = "Internal";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Internal_Application_Version = reader["Application_Version"].ToString();
                                    VT.Internal_Alpha = reader["Alpha"].ToString().Trim();
                                    VT.Internal_Previous_Filename = reader["Previous_Filename"].ToString().Trim();
                                    VT.Internal_Application_Filename = reader["Application_Filename"].ToString();
                                    VT.Internal_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    VT.Internal_Application_Date = reader["Application_Updated"].ToString();

                                    // Only the four Internal data-file version fields are read in
                                    // this method; GetPlayDesignerApplicationData also reads more
                                    // columns for this key.
                                    VT.MateTypeRulesInternalVersion = reader["MateTypeRules"]?.ToString() ?? "";
                                    VT.ComponentDataInternalVersion = reader["ComponentData"]?.ToString() ?? "";
                                    VT.FillerDataInternalVersion = reader["FillerData"]?.ToString() ?? "";
                                    VT.ColorDataInternalVersion = reader["ColorData"]?.ToString() ?? "";
                                }
                            }
                        }
                    }
                    userType = "IT";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.IT_Application_Version = reader["Application_Version"].ToString();
                                    VT.IT_Alpha = reader["Alpha"].ToString().Trim();
                                    VT.IT_Previous_Filename = reader["Previous_Filename"].ToString().Trim();
                                    VT.IT_Application_Filename = reader["Application_Filename"].ToString();
                                    VT.IT_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    VT.IT_Application_Date = reader["Application_Updated"].ToString();

                                    VT.MateTypeRulesITVersion = reader["MateTypeRules"]?.ToString() ?? "";
                                    VT.ComponentDataITVersion = reader["ComponentData"]?.ToString() ?? "";
                                    VT.FillerDataITVersion = reader["FillerData"]?.ToString() ?? "";
                                    VT.ColorDataITVersion = reader["ColorData"]?.ToString() ?? "";
                                }
                            }
                        }
                    }
                    // The Launcher row supplies only the version, file name and update size; the
                    // launcher date is read only by GetPlayDesignerApplicationData.
                    userType = "Launcher";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Launcher_Version = reader["Application_Version"].ToString();
                                    VT.Launcher_Filename = reader["Application_Filename"].ToString();
                                    VT.Launcher_FileSize = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }
                    
                    // The Points row stores values in columns named for other purposes: the
                    // version column holds Points, Application_Updated holds two multipliers, and
                    // the two file name columns hold start and end dates.
                    userType = "Points";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Points = reader["Application_Version"]?.ToString() ?? "";
                                    // Splitting on '-' must give at least two parts, or the
                                    // multipliers keep their previous values; parts after the
                                    // second are ignored.
                                    string[] s = reader["Application_Updated"].ToString().Trim().Split('-');
                                    if (s.Length > 1)
                                    {
                                        // Each part drops its first two characters and the rest is
                                        // parsed with the current culture. For example,
                                        // "ab1.25-cd0.9" gives 1.25 and 0.9. A part shorter than
                                        // two characters throws ArgumentOutOfRangeException, and
                                        // text that is not a number throws FormatException.
                                        VT.Freestanding_Multiplier = Convert.ToDouble(s[0].Substring(2, s[0].Length - 2));
                                        VT.SiteFurnishings_Multiplier = Convert.ToDouble(s[1].Substring(2, s[1].Length - 2));
                                    }

                                    // Only a non-empty trimmed value is parsed. DateTime.Parse
                                    // uses the current culture and throws on text it cannot read,
                                    // so an empty column leaves the date at its default.
                                    if (reader["Previous_Filename"] != null && reader["Previous_Filename"].ToString().Trim() != string.Empty)
                                        VT.PointsStartDate = DateTime.Parse(reader["Previous_Filename"].ToString().Trim());

                                    if (reader["Application_Filename"] != null && reader["Application_Filename"].ToString().Trim() != string.Empty)
                                        VT.PointsEndDate = DateTime.Parse(reader["Application_Filename"].ToString().Trim());
                                }
                            }
                        }
                    }
                    
                    // The four path rows carry their value in the Description column, which is
                    // stored untrimmed.
                    userType = "XML_Path_Internal";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Internal_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    userType = "XML_Path_IT";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.IT_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    userType = "Update_Path_Internal";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Update_Path_Internal = reader["Description"].ToString();
                                }
                            }
                        }
                    }
                    
                    userType = "Update_Path_IT";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Update_Path_IT = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    // The Library and LibraryUpdate rows fill parallel field groups from the same
                    // four columns.
                    userType = "Library";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Library_Version = reader["Application_Version"].ToString();
                                    VT.Library_Filename = reader["Application_Filename"].ToString();
                                    VT.Library_Date = reader["Application_Updated"].ToString();
                                    VT.Library_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    userType = "LibraryUpdate";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.LibraryUpdate_Version = reader["Application_Version"].ToString();
                                    VT.LibraryUpdate_Filename = reader["Application_Filename"].ToString();
                                    VT.LibraryUpdate_Date = reader["Application_Updated"].ToString();
                                    VT.LibraryUpdate_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }
                }
            }

            // An empty VersionType is returned when the connection failed to open; otherwise it
            // holds whatever the eleven queries found.
            return VT;
        }
        /// <summary>
        /// Runs the same sequence of per-key queries as GetPlayDesignerVersionFromDatabase, but
        /// against the table the caller names. It also reads the FreightData, CustomData and
        /// RotoData versions, plus ReplacementLog for Internal and IT, and the Launcher date. It
        /// skips the Previous_Filename columns and the Points dates. Like that method, it returns
        /// an empty VersionType when the open fails with a SqlException and lets query errors reach
        /// the caller.
        /// </summary>
        public static VersionType GetPlayDesignerApplicationData(string tableName)
        {
            VersionType VT = new VersionType();

            string userType = "Rep";

            // Replaces the shared connection field; the optional state messages at the end read
            // this same object.
            sqlConnection = new SqlConnection(_SQL_Connection_String);

            if (OpenSQLConnection(sqlConnection))
            {
                using (sqlConnection)
                {
                    // The caller's table name goes into the SQL text inside brackets, so it must
                    // name an existing table with the [User] column and every column read below.
                    string query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Application_Version = reader["Application_Version"].ToString().Trim();
                                    VT.Rep_Application_Version = VT.Application_Version;
                                    VT.Application_Alpha = reader["Alpha"].ToString().Trim();
                                    VT.Rep_Application_Filename = reader["Application_Filename"].ToString().Trim();
                                    VT.Rep_Application_FileSize = reader["Application_Update_Size"].ToString().Trim();
                                    // The trimmed update text is read once and stored in two
                                    // fields, so both always match.
                                    string Updated = reader["Application_Updated"].ToString().Trim();
                                    VT.Rep_Application_Date = Updated;
                                    VT.Application_Updated = Updated;

                                    VT.MateTypeRulesVersion = reader["MateTypeRules"].ToString().Trim();
                                    VT.ComponentDataVersion = reader["ComponentData"].ToString().Trim();
                                    // Reading a column that the table lacks throws
                                    // IndexOutOfRangeException, so the table must include
                                    // FreightData and the other newer columns.
                                    VT.FreightDataVersion = reader["FreightData"].ToString().Trim();
                                    VT.FillerDataVersion = reader["FillerData"].ToString().Trim();
                                    VT.ColorDataVersion = reader["ColorData"].ToString().Trim();
                                    VT.ReplacementLogVersion = reader["ReplacementLog"].ToString().Trim();
                                    VT.RevisionNotesVersion = reader["RevisionNotes"].ToString().Trim();
                                    // These three are stored without Trim, unlike the Rep fields
                                    // above them.
                                    VT.CustomDataVersion = reader["CustomData"].ToString();
                                    VT.RotoDataVersion = reader["RotoData"].ToString();
                                    VT.AXDataVersion = reader["AXData"].ToString();
                                }
                            }
                        }
                    }

                    userType = "Internal";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Internal_Application_Version = reader["Application_Version"].ToString();
                                    VT.Internal_Alpha = reader["Alpha"].ToString().Trim();
                                    VT.Internal_Application_Filename = reader["Application_Filename"].ToString();
                                    VT.Internal_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    VT.Internal_Application_Date = reader["Application_Updated"].ToString();

                                    VT.MateTypeRulesInternalVersion = reader["MateTypeRules"].ToString();
                                    VT.ComponentDataInternalVersion = reader["ComponentData"].ToString();
                                    // FreightData is the only Internal data-file version trimmed
                                    // in this block; the rest keep their raw column text.
                                    VT.FreightDataInternalVersion = reader["FreightData"].ToString().Trim();
                                    VT.FillerDataInternalVersion = reader["FillerData"].ToString();
                                    VT.ColorDataInternalVersion = reader["ColorData"].ToString();
                                    VT.ReplacementLogInternalVersion = reader["ReplacementLog"].ToString();
                                    VT.CustomDataInternalVersion = reader["CustomData"].ToString();
                                    VT.RotoDataInternalVersion = reader["RotoData"].ToString();
                                    VT.AXDataInternalVersion = reader["AXData"].ToString();
                                }
                            }
                        }
                    }

                    userType = "IT";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.IT_Application_Version = reader["Application_Version"].ToString();
                                    VT.IT_Alpha = reader["Alpha"].ToString().Trim();
                                    VT.IT_Application_Filename = reader["Application_Filename"].ToString();
                                    VT.IT_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    VT.IT_Application_Date = reader["Application_Updated"].ToString();

                                    VT.MateTypeRulesITVersion = reader["MateTypeRules"].ToString();
                                    VT.ComponentDataITVersion = reader["ComponentData"].ToString();
                                    // The IT block mirrors the Internal block, including a trimmed
                                    // FreightData and untrimmed other columns.
                                    VT.FreightDataITVersion = reader["FreightData"].ToString().Trim();
                                    VT.FillerDataITVersion = reader["FillerData"].ToString();
                                    VT.ColorDataITVersion = reader["ColorData"].ToString();
                                    VT.ReplacementLogITVersion = reader["ReplacementLog"].ToString();
                                    VT.CustomDataITVersion = reader["CustomData"].ToString();
                                    VT.RotoDataITVersion = reader["RotoData"].ToString();
                                    VT.AXDataITVersion = reader["AXData"].ToString();
                                }
                            }
                        }
                    }

                    userType = "Launcher";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Launcher_Version = reader["Application_Version"].ToString();
                                    VT.Launcher_Filename = reader["Application_Filename"].ToString();
                                    // Launcher_Date is filled only by this method, not by
                                    // GetPlayDesignerVersionFromDatabase.
                                    VT.Launcher_Date = reader["Application_Updated"].ToString();
                                    VT.Launcher_FileSize = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    userType = "Points";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Points = reader["Application_Version"]?.ToString() ?? "";
                                    string[] s = (reader["Application_Updated"]?.ToString() ?? "").Split('-');
                                    if (s.Length > 1)
                                    {
                                        VT.Freestanding_Multiplier = Convert.ToDouble(s[0].Substring(2, s[0].Length - 2));
                                        VT.SiteFurnishings_Multiplier = Convert.ToDouble(s[1].Substring(2, s[1].Length - 2));
                                    }
                                }
                            }
                        }
                    }

                    // The path rows below follow the same Description-column pattern as in
                    // GetPlayDesignerVersionFromDatabase.
                    userType = "XML_Path_Internal";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Internal_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    userType = "XML_Path_IT";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.IT_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    userType = "Update_Path_Internal";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Update_Path_Internal = reader["Description"].ToString();
                                }
                            }
                        }
                    }
                    
                    userType = "Update_Path_IT";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Update_Path_IT = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    userType = "Library";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";

                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.Library_Version = reader["Application_Version"].ToString();
                                    VT.Library_Filename = reader["Application_Filename"].ToString();
                                    VT.Library_Date = reader["Application_Updated"].ToString();
                                    VT.Library_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    // The last query of the sequence; the connection is disposed when the outer
                    // using block ends right after it.
                    userType = "LibraryUpdate";
                    query = $"SELECT * FROM [dbo].[{tableName}] WHERE [User] = '{userType}'";
                    using (SqlCommand command = new SqlCommand(query, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    VT.LibraryUpdate_Version = reader["Application_Version"].ToString();
                                    VT.LibraryUpdate_Filename = reader["Application_Filename"].ToString();
                                    VT.LibraryUpdate_Date = reader["Application_Updated"].ToString();
                                    VT.LibraryUpdate_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }
                }
            }

            // Printed only when ShowConsoleMessages is true. After a successful run the shared
            // connection has already been disposed by its using block.
            if (ShowConsoleMessages)
            {
                if (sqlConnection.State == ConnectionState.Closed) Console.WriteLine("SQL Connection Closed");
                else if (sqlConnection.State == ConnectionState.Open) Console.WriteLine("SQL Connection Open");
            }

            // The result may be partly filled: any key that has no row leaves its fields at the
            // VersionType defaults.
            return VT;
        }
    }
}
