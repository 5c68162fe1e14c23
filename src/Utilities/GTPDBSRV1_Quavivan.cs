/*
 * Reads launcher versions, user records, permissions and distributor data from a SQL Server
 * database through static methods. Each method opens a new connection, runs one or more SELECTs,
 * copies columns into data objects, and lets a using block close the connection. The server,
 * database, login and password are decrypted once at class load with a salt built by the static
 * initializers just before them, so the textual order of those fields matters. Every method stores
 * its connection in the shared static sqlConnection field and may read that connection's State
 * afterwards for console logging. User lookups drop rows that fail a Cypher check and, when
 * several rows remain, choose one by the local C: volume name. Failures come back as null, default
 * objects or sentinel values depending on the method, and the methods without a try/catch let
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;

using PlayLauncher.DataStructures;

namespace PlayLauncher.Utilities
{
    /// <summary>
    /// All working members are static and are called on the type directly; no method here reads
    /// instance state.
    /// </summary>
    public class GTPDBSRV1_Quavivan
    {
        private UserType PlayDesignerUser = new UserType();

        /// <summary>
        /// The salt is not stored as one literal: the next lines split this text on '!', drop the
        /// first character of each of the first two pieces and put a fixed letter in front of each
        /// piece.
        /// </summary>
        private static string sbase = "Placeholder!Saltvalue!";
        /// <summary>
        /// A trailing '!' makes Split return three elements, the last one empty; only elements 0
        /// and 1 are used below.
        /// </summary>
        private static string[] sb1 = sbase.Split('!');
        /// <summary>
        /// Drops the first character of element 0 and puts 'k' in front, so an element 'Ab' would
        /// become 'kb'. An empty element would make Substring throw while the type initializes.
        /// </summary>
        private static string sb2 = String.Format("k{0}", sb1[0].Substring(1, sb1[0].Length - 1));
        /// <summary>
        /// The format arguments are swapped: {1} is the char 'c' and {0} is element 1 without its
        /// first character, so an element 'Cd' would become 'cd'.
        /// </summary>
        private static string sb3 = String.Format("{1}{0}", sb1[1].Substring(1, sb1[1].Length - 1), 'c');
        /// <summary>
        /// Joins the two parts with the 'k' part first; with the examples above the result would be
        /// 'kbcd'. Static field initializers run in textual order, so this line must stay above the
        /// Decrypt calls that read salt, or they would see null.
        /// </summary>
        private static string salt = String.Format("{1}{0}", sb3, sb2);
        /// <summary>
        /// Decrypted once, when the type initializes. An exception thrown here surfaces as a
        /// TypeInitializationException on the first use of any member of the class. The server name
        /// also appears in the console message for error number 0 in OpenSQLConnection.
        /// </summary>
        private static string _SRVDC = Security.Decrypt(@"AqI/l7ZsAz5bgeMpKxY8TznjlkXWy0hizNYa7O1L2QM=", salt);
        /// <summary>
        /// Database name, decrypted with the same salt and used by both connection strings.
        /// </summary>
        private static string _DBDC = Security.Decrypt(@"1X9ZRvfqksQOX4snHvzjjA==", salt);
        /// <summary>
        /// Login name for SQL authentication, used by both connection strings.
        /// </summary>
        private static string _UDC = Security.Decrypt(@"cniictrw/kvQZblv61FQoA==", salt);
        /// <summary>
        /// Password for SQL authentication; it is only placed into connection strings and is never
        /// written to the console by this class.
        /// </summary>
        private static string _PDC = Security.Decrypt(@"4LhxEs8dkujkbBwt1nZMhczq/MRYLWz2qRMxHi0lXs4=", salt);
        /// <summary>
        /// Seconds, passed as Connection Timeout in both connection strings. It limits how long
        /// Open waits for the server, not how long a command runs.
        /// </summary>
        private static int _Timeout = 30;
        /// <summary>
        /// Only GetSQLServerTime puts this into its connection string; the shared string below
        /// leaves pooling at the SqlClient default.
        /// </summary>
        private static string _Pooling = "false";

        /// <summary>
        /// Built once at class load from the decrypted values. Encrypt=True together with
        /// TrustServerCertificate=False requires an encrypted channel and validation of the server
        /// certificate. Because the string is fixed at initialization, assigning Salt later does
        /// not change it.
        /// </summary>
        private static string _SQL_Connection_String = String.Format("Server={0}; Database={1}; UID={2}; Pwd={3}; Encrypt=True; TrustServerCertificate=False; Connection Timeout={4};", _SRVDC, _DBDC, _UDC, _PDC, _Timeout);

        /// <summary>
        /// Shared by every query method: each call assigns a new SqlConnection here before opening
        /// it and reads its State afterwards for logging, so the state check always sees the
        /// connection made by the latest call.
        /// </summary>
        private static SqlConnection sqlConnection = new SqlConnection();
        /// <summary>
        /// Gates the end-of-method state logging in several methods. It is private and nothing in
        /// this class sets it, so those logging branches print nothing.
        /// </summary>
        private static bool ShowConsoleMessages = false;
        public static int Pricing_TimeStamp = 0;

        /// <summary>
        /// Backing dictionary for the property below.
        /// </summary>
        private static Dictionary<string, UserType> _PlayDesignerUsers = new Dictionary<string, UserType>();
        public static Dictionary<string, UserType> PlayDesignerUsers
        {
            // Returns the same dictionary instance each time, so callers can add or remove entries
            // even though the property has no setter.
            get { return _PlayDesignerUsers; }
        }

        /// <summary>
        /// Exposes the derived salt.
        /// </summary>
        public static string Salt
        {
            get { return salt; }
            // Assigning a new value only affects later reads of Salt; the server, database, login
            // and password fields and the shared connection string were already built with the
            // original salt and are not recomputed.
            set { salt = value; }
        }

        /// <summary>
        /// Table read by GetPlayDesignerVersionFromDatabase; GetPlayDesignerApplicationData takes
        /// its table name from the caller instead.
        /// </summary>
        private static readonly string PDA_TableName = "PlayDesignerApplication";

        /// <summary>
        /// Opens the given connection and reports success as a bool, which every query method
        /// checks before touching the database. Only SqlException is caught; other exception types
        /// thrown by Open reach the caller.
        /// </summary>
        private static bool OpenSQLConnection(SqlConnection connection)
        {
            try
            {
                connection.Open();
                // Reaching here means the connection is open; the caller's using block is then
                // responsible for closing it.
                return true;
            }
            catch (SqlException ex)
            {
                // Only error numbers 0, 1042 and 1045 produce console output; any other
                // SqlException is dropped silently and the method still returns false.
                switch (ex.Number)
                {
                    // The message for this number includes the decrypted server name.
                    case 0:
                        // Cannot connect to Server
                        Console.WriteLine(string.Format("Error {0} - Cannot connect to Server: {1}.", ex.Number, _SRVDC));
                        break;
                    case 1042:
                        Console.WriteLine(string.Format("Error {0} - Cannot connect to Host.", ex.Number));
                        break;
                    case 1045:
                        Console.WriteLine(string.Format("Error {0} - Invalid Username or Password.", ex.Number));
                        break;
                }
                // Every caught SqlException ends here, so callers only see false and must treat it
                // as 'no data'.
                return false;
            }
        }

        /// <summary>
        /// Closes the connection and returns true, or shows the SqlException message in a dialog
        /// and returns false. The query methods in this class close their connections through using
        /// blocks instead.
        /// </summary>
        private static bool CloseSQLConnection(SqlConnection connection)
        {
            try
            {
                Console.WriteLine("SQL Connection Closing");
                // Close on a connection that is already closed does not throw, so calling this
                // twice is harmless.
                connection.Close();
                return true;
            }
            catch (SqlException ex)
            {
                // A modal dialog, so this blocks the calling thread until the user dismisses it.
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Asks the server for its current time with SELECT SYSDATETIME() and returns it. If the
        /// connection cannot be opened, the result is the default DateTime (DateTime.MinValue).
        /// Errors from the query or the cast are not caught.
        /// </summary>
        public static DateTime GetSQLServerTime()
        {
            // Stays at the default value unless the query below runs and returns.
            DateTime DateTimeNow = new DateTime();

            // Builds its own connection string instead of using the shared one: it adds
            // Pooling=false and Trusted_Connection=No and leaves out the Encrypt and
            // TrustServerCertificate keywords that the shared string sets.
            string sql_connection_string = String.Format("Server={0};Database={1};User ID={2};Password={3};Trusted_Connection=No; Connection Timeout={4}; Pooling={5};", _SRVDC, _DBDC, _UDC, _PDC, _Timeout, _Pooling);
            sqlConnection = new SqlConnection(sql_connection_string);

            // When the open fails, the using block is skipped and the default DateTime falls
            // through to the return.
            if (OpenSQLConnection(sqlConnection))
            {
                // Disposing the connection at the end of this block closes it, so the state check
                // below normally prints 'Closed'. When the open failed, the connection was never
                // opened and also reads as Closed.
                using (sqlConnection)
                {
                    using (SqlCommand command = new SqlCommand("SELECT SYSDATETIME()", sqlConnection))
                    {
                        // SYSDATETIME returns datetime2, which SqlClient returns as a boxed
                        // DateTime, so the unboxing cast matches. The value is the server's local
                        // time, not the client clock.
                        DateTimeNow = (DateTime)command.ExecuteScalar();
                    }
                }
            }
            // Reads the shared field, which still points at the connection created at the top of
            // this method.
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                Console.WriteLine("SQL Connection Closed");
            else if (sqlConnection.State == System.Data.ConnectionState.Open)
                Console.WriteLine("SQL Connection Open");
            // Either the server's time or DateTime.MinValue; callers need to check for the latter
            // to detect a failed open.
            return DateTimeNow;
        }

        /// <summary>
        /// Finds the user record for a hardware ID. Rows whose Cypher does not decrypt, under a
        /// fixed key, to the row's own user name are dropped. A single remaining row is returned as
        /// is; with several, the first row that either matches the C: volume name or carries the
        /// 'HDD' placeholder plus a matching company abbreviation wins. Null means a failed open,
        /// no rows, or no row passing either test. Conversion errors are not caught and reach the
        /// caller.
        /// </summary>
        internal static UserType GetPlayDesignerUserData(string HardwareID, string RepAbbrev)
        {
            // Collects every row that passes the Cypher check, so the selection below can tell a
            // single match from several.
            List<UserType> users = new List<UserType>();
            // Replaced for every row read; the value assigned here is never returned on its own.
            UserType userData = new UserType();

            // Fixed table name; only the hardware ID value is parameterized.
            string tableName = "PlayDesignerUsers";

            // Uses the shared encrypted connection string and replaces the static connection
            // reference.
            sqlConnection = new SqlConnection(_SQL_Connection_String);

            // On a failed open the whole lookup and selection is skipped and the method ends with
            // null.
            if (OpenSQLConnection(sqlConnection))
            {
                using (sqlConnection)
                {
                    // The table name is a fixed literal formatted into the SQL text, while the
                    // hardware ID goes in as a parameter.
                    using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dbo].[{0}] WHERE [HardwareID] = @HardwareID", tableName), sqlConnection))
                    {
                        // A null hardware ID is sent as an empty string, so it matches only rows
                        // whose HardwareID is the empty string, not rows where it is NULL.
                        command.Parameters.AddWithValue("@HardwareID", HardwareID ?? string.Empty);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                // The loop has no ORDER BY behind it, so the list order, which
                                // decides ties below, is whatever order the server returns.
                                while (reader.Read())
                                {
                                    // A fresh object per row, so each list entry is independent of
                                    // the others.
                                    userData = new UserType();

                                    userData.ID = reader["ID"].ToString().Trim();
                                    userData.CompanyName = reader["Company_Name"].ToString().Trim();
                                    userData.CompanyAbbrev = reader["Company_Abbrev"].ToString().Trim();
                                    userData.CompanySerial = reader["SerialNumber"].ToString().Trim();
                                    userData.UserName = reader["User_Name"].ToString().Trim();
                                    userData.Cypher = reader["Cypher"].ToString().Trim();
                                    // Row-level integrity check: decrypting Cypher with the fixed
                                    // key must give back exactly the trimmed User_Name, compared
                                    // case-sensitively. A failing row is skipped before any
                                    // hardware fields are read and never reaches the list.
                                    if (Security.Decrypt(userData.Cypher, "Developer") != userData.UserName)
                                        continue;

                                    userData.Department = reader["Department"].ToString().Trim();
                                    // UserCredentials must already be non-null on a new UserType;
                                    // this method writes into it without creating it.
                                    userData.UserCredentials.HardwareID = reader["HardwareID"].ToString().Trim();
                                    if (reader["CPU_ID"] != null) userData.UserCredentials.CPUID = reader["CPU_ID"].ToString().Trim();
                                    if (reader["HDD_Serial"] != null) userData.UserCredentials.HDD_Serial = reader["HDD_Serial"].ToString().Trim();
                                    if (reader["HDD_Name"] != null) userData.UserCredentials.HDD_Name = reader["HDD_Name"].ToString().Trim();
                                    if (reader["HDD_ID"] != null) userData.UserCredentials.HDD_ID = reader["HDD_ID"].ToString().Trim();

                                    // BIOS details are copied into the record but are not used by
                                    // the selection logic below.
                                    if (reader["BIOS_SM"] != null) userData.UserCredentials.BIOS_SM = reader["BIOS_SM"].ToString().Trim();
                                    if (reader["BIOS_Serial"] != null) userData.UserCredentials.BIOS_Serial = reader["BIOS_Serial"].ToString().Trim();
                                    if (reader["BIOS_Caption"] != null) userData.UserCredentials.BIOS_Caption = reader["BIOS_Caption"].ToString().Trim();
                                    if (reader["BIOS_Maker"] != null) userData.UserCredentials.BIOS_Maker = reader["BIOS_Maker"].ToString().Trim();
                                    if (reader["BIOS_ID"] != null) userData.UserCredentials.BIOS_ID = reader["BIOS_ID"].ToString().Trim();

                                    userData.UserClass = reader["UserClass"].ToString().Trim();
                                    // Defaults to Rep before the switch, so a TrueUserType outside
                                    // the five names handled below still maps to Rep.
                                    userData.User = UserEnum.Rep;
                                    // A NULL UserType column becomes the text 'Rep'. The raw text
                                    // is kept in TrueUserType while the enum is derived from it.
                                    userData.TrueUserType = reader["UserType"] != DBNull.Value ? reader["UserType"].ToString().Trim() : "Rep";
                                    // Upper-casing first makes the match case-insensitive, so
                                    // 'internal' and 'Internal' both map to Internal.
                                    switch (userData.TrueUserType.ToUpper())
                                    {
                                        case "REP":
                                            break;
                                        // Internal, Sold, Administrator and Developer each set
                                        // their own enum value; 'REP' keeps the default.
                                        case "INTERNAL":
                                            userData.User = UserEnum.Internal;
                                            break;
                                        case "SOLD":
                                            userData.User = UserEnum.Sold;
                                            break;
                                        case "ADMINISTRATOR":
                                            userData.User = UserEnum.Administrator;
                                            break;
                                        case "DEVELOPER":
                                            userData.User = UserEnum.Developer;
                                            break;
                                    }

                                    userData.RegNumber = reader["RegNumber"].ToString().Trim();
                                    userData.PriceAdjustment = reader["PriceAdjustment"].ToString().Trim();
                                    // NULL gives 0, but text that is not an integer, for example
                                    // '1.5' or an empty string, makes Convert.ToInt32 throw
                                    // FormatException, which this method does not catch.
                                    userData.Pricing = reader["Pricing"] != DBNull.Value ? Convert.ToInt32(reader["Pricing"].ToString().Trim()) : 0;
                                    // Same NULL-to-0 rule and the same parse requirement as
                                    // Pricing.
                                    userData.AX = reader["AX"] != DBNull.Value ? Convert.ToInt32(reader["AX"].ToString().Trim()) : 0;
                                    userData.PM = reader["PM"] != DBNull.Value ? Convert.ToInt32(reader["PM"].ToString().Trim()) : 0;
                                    // Active is stored as an int here, while the other user
                                    // lookups keep it as text.
                                    userData.Active = reader["Active"] != DBNull.Value ? Convert.ToInt32(reader["Active"].ToString().Trim()) : 0;

                                    // Only rows that passed the Cypher check get this far.
                                    users.Add(userData);
                                }
                            }
                        }
                    }
                }
                // With exactly one candidate, the volume-name and abbreviation tests are skipped
                // entirely.
                if (users.Count == 1)
                {
                    // The using block has already closed the connection, so this early return
                    // skips the state log at the end of the method.
                    return users[0];
                }
                else
                {
                    // The first row meeting either test wins. Example: rows read in the order
                    // (HDD_Name 'HDD', abbreviation X) then (HDD_Name 'DATA') with C: labelled
                    // 'DATA' and RepAbbrev X: the first row is returned, because the loop stops at
                    // the first row that passes either branch.
                    foreach(UserType u in users)
                    {
                        // 'HDD' acts as a placeholder name that never matches the drive label; any
                        // other stored name must equal the C: volume name, ignoring case.
                        // Hardware.getVolumeName is called again for each row tested.
                        if (u.UserCredentials.HDD_Name.ToUpper() != "HDD" && u.UserCredentials.HDD_Name.ToUpper() == Hardware.getVolumeName("C").ToUpper())
                        {
                            // Exact drive-label match: this row is chosen without looking at the
                            // company abbreviation.
                            return u;
                        }
                        else if (u.UserCredentials.HDD_Name.ToUpper() == "HDD")
                        {
                            // Fallback for placeholder rows: the company abbreviation must equal
                            // RepAbbrev, ignoring case. RepAbbrev must be non-null whenever this
                            // line runs, or ToUpper throws.
                            if (u.CompanyAbbrev.ToUpper() == RepAbbrev.ToUpper())
                            {
                                // A placeholder row with a matching abbreviation ends the search
                                // even if a later row would match the drive label.
                                return u;
                            }
                        }
                    }
                }
            }
            // Reached after a failed open, or when no collected row passed either test, including
            // the case of zero rows.
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                Console.WriteLine("SQL Connection Closed");
            else if (sqlConnection.State == System.Data.ConnectionState.Open)
                Console.WriteLine("SQL Connection Open");
            // Null covers every 'no usable user' outcome; callers cannot tell a failed open from
            // an empty result.
            return null;
        }

        /// <summary>
        /// Fills one VersionType by running eleven SELECTs against PlayDesignerApplication, one per
        /// [User] key, over a single open connection. Each key fills its own group of properties; a
        /// key with no row leaves that group at VersionType's defaults, and with several rows the
        /// last row read wins. A failed open returns the empty object, and query or parse errors
        /// are not caught.
        /// </summary>
        public static VersionType GetPlayDesignerVersionFromDatabase()
        {
            // Starts empty and is returned even if none of the queries finds a row.
            VersionType pdauser = new VersionType();

            string tableName = PDA_TableName;
            // Reassigned before each query below; this first value is overwritten before use.
            string user = "Rep";

            // Replaces the shared static connection with a new one built from the shared string.
            sqlConnection = new SqlConnection(_SQL_Connection_String);

            // A failed open skips every query and returns the object with default values.
            if (OpenSQLConnection(sqlConnection))
            {
                // Every query below shares this connection. Each reader is disposed by its own
                // using before the next ExecuteReader, which matters because a SqlConnection
                // without multiple active result sets allows only one open reader at a time.
                using (sqlConnection)
                {
                    user = "Rep";
                    // Both the table name and the [User] value are constants set in this method,
                    // so the text formatted into the SQL here is fixed.
                    string statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                // A while loop rather than a single Read: with duplicate rows for
                                // a key, every row is copied in turn and the last one read
                                // remains.
                                while (reader.Read())
                                {
                                    pdauser.Application_Version = reader["Application_Version"].ToString().Trim();
                                    // Rep_Application_Version mirrors Application_Version, so both
                                    // carry the Rep row's version.
                                    pdauser.Rep_Application_Version = pdauser.Application_Version;
                                    // The Rep row's Alpha goes to the general Application_Alpha
                                    // property, while the other keys fill their own prefixed Alpha
                                    // properties.
                                    pdauser.Application_Alpha = reader["Alpha"].ToString().Trim();
                                    // Previous_Filename is read for the Rep row only in this
                                    // method; GetPlayDesignerApplicationData leaves it unread.
                                    pdauser.Rep_Previous_Filename = reader["Previous_Filename"].ToString().Trim();
                                    pdauser.Rep_Application_Filename = reader["Application_Filename"].ToString().Trim();
                                    pdauser.Rep_Application_FileSize = reader["Application_Update_Size"].ToString().Trim();
                                    // Application_Updated feeds both the Rep date and the general
                                    // Application_Updated property.
                                    pdauser.Rep_Application_Date = reader["Application_Updated"].ToString().Trim();
                                    pdauser.Application_Updated = reader["Application_Updated"].ToString().Trim();
                                    // The data-version columns for the Rep row fill the unprefixed
                                    // data-version properties.
                                    pdauser.MateTypeRulesVersion = reader["MateTypeRules"].ToString().Trim();
                                    pdauser.ComponentDataVersion = reader["ComponentData"].ToString().Trim();
                                    pdauser.FillerDataVersion = reader["FillerData"].ToString().Trim();
                                    pdauser.ColorDataVersion = reader["ColorData"].ToString().Trim();
                                    pdauser.ReplacementLogVersion = reader["ReplacementLog"].ToString().Trim();
                                    pdauser.RevisionNotesVersion = reader["RevisionNotes"].ToString().Trim();
                                    pdauser.AXDataVersion = reader["AXData"].ToString().Trim();
                                }
                            }
                        }
                    }

                    // The Internal row fills the Internal-prefixed properties from the same column
                    // layout.
                    user = "Internal";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Several Internal values are stored without Trim, so any
                                    // padding in the column text is kept, unlike most of the Rep
                                    // fields.
                                    pdauser.Internal_Application_Version = reader["Application_Version"].ToString();
                                    pdauser.Internal_Alpha = reader["Alpha"].ToString().Trim();
                                    pdauser.Internal_Previous_Filename = reader["Previous_Filename"].ToString().Trim();
                                    pdauser.Internal_Application_Filename = reader["Application_Filename"].ToString();
                                    pdauser.Internal_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    pdauser.Internal_Application_Date = reader["Application_Updated"].ToString();
                                    pdauser.MateTypeRulesInternalVersion = reader["MateTypeRules"] != null
                                        ? reader["MateTypeRules"].ToString()
                                        : "";
                                    pdauser.ComponentDataInternalVersion = reader["ComponentData"] != null
                                        ? reader["ComponentData"].ToString()
                                        : "";
                                    pdauser.FillerDataInternalVersion = reader["FillerData"] != null
                                        ? reader["FillerData"].ToString()
                                        : "";
                                    pdauser.ColorDataInternalVersion = reader["ColorData"] != null
                                        ? reader["ColorData"].ToString()
                                        : "";
                                }
                            }
                        }
                    }

                    // The IT row fills the IT-prefixed properties with the same columns as the
                    // Internal row.
                    user = "IT";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Version, filename, size and date are untrimmed here as in
                                    // the Internal block; only Alpha and Previous_Filename are
                                    // trimmed.
                                    pdauser.IT_Application_Version = reader["Application_Version"].ToString();
                                    pdauser.IT_Alpha = reader["Alpha"].ToString().Trim();
                                    pdauser.IT_Previous_Filename = reader["Previous_Filename"].ToString().Trim();
                                    pdauser.IT_Application_Filename = reader["Application_Filename"].ToString();
                                    pdauser.IT_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    pdauser.IT_Application_Date = reader["Application_Updated"].ToString();
                                    pdauser.MateTypeRulesITVersion = reader["MateTypeRules"] != null
                                        ? reader["MateTypeRules"].ToString()
                                        : "";
                                    pdauser.ComponentDataITVersion = reader["ComponentData"] != null
                                        ? reader["ComponentData"].ToString()
                                        : "";
                                    pdauser.FillerDataITVersion = reader["FillerData"] != null
                                        ? reader["FillerData"].ToString()
                                        : "";
                                    pdauser.ColorDataITVersion = reader["ColorData"] != null
                                        ? reader["ColorData"].ToString()
                                        : "";
                                }
                            }
                        }
                    }

                    // The Launcher row supplies only version, filename and size in this method; no
                    // date is read for it here.
                    user = "Launcher";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Launcher_Version = reader["Application_Version"].ToString();
                                    pdauser.Launcher_Filename = reader["Application_Filename"].ToString();
                                    pdauser.Launcher_FileSize = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    // The Points row reuses the application columns for other data:
                    // Application_Version holds the points value, Application_Updated a pair of
                    // multipliers, and the two filename columns hold start and end dates.
                    user = "Points";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Points = reader["Application_Version"] != null ? reader["Application_Version"].ToString() : "";
                                    // The text is expected to have two '-'-separated parts, each a
                                    // two-character prefix followed by a number. Example:
                                    // 'ab1.25-cd0.9' gives 1.25 and 0.9. Text without '-' leaves
                                    // both multipliers unchanged.
                                    string[] mults = reader["Application_Updated"].ToString().Trim().Split('-');
                                    if (mults.Length > 1)
                                    {
                                        pdauser.Freestanding_Multiplier = Convert.ToDouble(mults[0].Substring(2, mults[0].Length - 2));
                                        pdauser.SiteFurnishings_Multiplier = Convert.ToDouble(mults[1].Substring(2, mults[1].Length - 2));
                                    }

                                    // Empty or whitespace-only text skips parsing and leaves
                                    // PointsStartDate at its default; any other text must be
                                    // accepted by DateTime.Parse in the current culture or the
                                    // method throws.
                                    if (reader["Previous_Filename"] != null && reader["Previous_Filename"].ToString().Trim() != string.Empty)
                                        pdauser.PointsStartDate = DateTime.Parse(reader["Previous_Filename"].ToString().Trim());
                                    // The end date follows the same rule, read from the
                                    // Application_Filename column.
                                    if (reader["Application_Filename"] != null && reader["Application_Filename"].ToString().Trim() != string.Empty)
                                        pdauser.PointsEndDate = DateTime.Parse(reader["Application_Filename"].ToString().Trim());
                                }
                            }
                        }
                    }

                    // The path rows store their value in the Description column and fill one
                    // property each.
                    user = "XML_Path_Internal";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Description is copied without Trim, so the path text is kept
                                    // exactly as stored.
                                    pdauser.Internal_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    // Same single-column read for the IT XML path.
                    user = "XML_Path_IT";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.IT_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    // Update paths for the Internal and IT groups follow the same Description-only
                    // pattern.
                    user = "Update_Path_Internal";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Update_Path_Internal = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    user = "Update_Path_IT";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Update_Path_IT = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    // Library and LibraryUpdate rows fill parallel property groups from the same
                    // four columns.
                    user = "Library";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Library_Version = reader["Application_Version"].ToString();
                                    pdauser.Library_Filename = reader["Application_Filename"].ToString();
                                    pdauser.Library_Date = reader["Application_Updated"].ToString();
                                    pdauser.Library_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    // The last of the eleven queries; after its using the outer using closes the
                    // connection.
                    user = "LibraryUpdate";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.LibraryUpdate_Version = reader["Application_Version"].ToString();
                                    pdauser.LibraryUpdate_Filename = reader["Application_Filename"].ToString();
                                    pdauser.LibraryUpdate_Date = reader["Application_Updated"].ToString();
                                    pdauser.LibraryUpdate_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }
                }
            }

            // Returned even after a failed open, in which case every property keeps its default
            // value.
            return pdauser;
        }

        /// <summary>
        /// Same multi-query read as GetPlayDesignerVersionFromDatabase, but against a caller-named
        /// table. It also reads FreightData, CustomData and RotoData for the Rep, Internal and IT
        /// rows, ReplacementLog and AXData for Internal and IT, and the Launcher date, but not
        /// Previous_Filename or the Points dates. The table name is placed between brackets as is,
        /// so callers must pass a plain table name.
        /// </summary>
        public static VersionType GetPlayDesignerApplicationData(string tableName)
        {
            // Starts empty and is returned even when the open fails.
            VersionType pdauser = new VersionType();

            string user = "Rep";

            // Replaces the shared static connection with a new one for this call.
            sqlConnection = new SqlConnection(_SQL_Connection_String);

            if (OpenSQLConnection(sqlConnection))
            {
                using (sqlConnection)
                {
                    // Only the table name comes from the caller; the [User] values below are
                    // constants.
                    user = "Rep";
                    string statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // The Rep row fills the unprefixed and Rep-prefixed
                                    // properties, as in the other version method.
                                    pdauser.Application_Version = reader["Application_Version"].ToString().Trim();
                                    pdauser.Rep_Application_Version = pdauser.Application_Version;
                                    pdauser.Application_Alpha = reader["Alpha"].ToString().Trim();
                                    pdauser.Rep_Application_Filename = reader["Application_Filename"].ToString().Trim();
                                    pdauser.Rep_Application_FileSize = reader["Application_Update_Size"].ToString().Trim();
                                    // Read once and reused for both date properties.
                                    string dt = reader["Application_Updated"].ToString().Trim();
                                    pdauser.Rep_Application_Date = dt;
                                    pdauser.Application_Updated = dt;
                                    pdauser.MateTypeRulesVersion = reader["MateTypeRules"].ToString().Trim();
                                    pdauser.ComponentDataVersion = reader["ComponentData"].ToString().Trim();
                                    // FreightData is read here for the Rep, Internal and IT rows;
                                    // the other version method does not read it.
                                    pdauser.FreightDataVersion = reader["FreightData"].ToString().Trim();
                                    pdauser.FillerDataVersion = reader["FillerData"].ToString().Trim();
                                    pdauser.ColorDataVersion = reader["ColorData"].ToString().Trim();
                                    pdauser.ReplacementLogVersion = reader["ReplacementLog"].ToString().Trim();
                                    pdauser.RevisionNotesVersion = reader["RevisionNotes"].ToString().Trim();
                                    // CustomData, RotoData and AXData are kept untrimmed, unlike
                                    // the Rep fields above them.
                                    pdauser.CustomDataVersion = reader["CustomData"].ToString();
                                    pdauser.RotoDataVersion = reader["RotoData"].ToString();
                                    pdauser.AXDataVersion = reader["AXData"].ToString();
                                }
                            }
                        }
                    }

                    // The Internal row fills the Internal-prefixed data-version properties,
                    // including the Freight, ReplacementLog, Custom, Roto and AX ones.
                    user = "Internal";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Most Internal values are stored untrimmed; only Alpha and
                                    // FreightData are trimmed.
                                    pdauser.Internal_Application_Version = reader["Application_Version"].ToString();
                                    pdauser.Internal_Alpha = reader["Alpha"].ToString().Trim();
                                    pdauser.Internal_Application_Filename = reader["Application_Filename"].ToString();
                                    pdauser.Internal_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    pdauser.Internal_Application_Date = reader["Application_Updated"].ToString();
                                    pdauser.MateTypeRulesInternalVersion = reader["MateTypeRules"].ToString();
                                    pdauser.ComponentDataInternalVersion = reader["ComponentData"].ToString();
                                    pdauser.FreightDataInternalVersion = reader["FreightData"].ToString().Trim();
                                    pdauser.FillerDataInternalVersion = reader["FillerData"].ToString();
                                    pdauser.ColorDataInternalVersion = reader["ColorData"].ToString();
                                    pdauser.ReplacementLogInternalVersion = reader["ReplacementLog"].ToString();
                                    pdauser.CustomDataInternalVersion = reader["CustomData"].ToString();
                                    pdauser.RotoDataInternalVersion = reader["RotoData"].ToString();
                                    pdauser.AXDataInternalVersion = reader["AXData"].ToString();
                                }
                            }
                        }
                    }

                    // The IT row mirrors the Internal block into the IT-prefixed properties.
                    user = "IT";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.IT_Application_Version = reader["Application_Version"].ToString();
                                    pdauser.IT_Alpha = reader["Alpha"].ToString().Trim();
                                    pdauser.IT_Application_Filename = reader["Application_Filename"].ToString();
                                    pdauser.IT_Application_FileSize = reader["Application_Update_Size"].ToString();
                                    pdauser.IT_Application_Date = reader["Application_Updated"].ToString();
                                    pdauser.MateTypeRulesITVersion = reader["MateTypeRules"].ToString();
                                    pdauser.ComponentDataITVersion = reader["ComponentData"].ToString();
                                    pdauser.FreightDataITVersion = reader["FreightData"].ToString().Trim();
                                    pdauser.FillerDataITVersion = reader["FillerData"].ToString();
                                    pdauser.ColorDataITVersion = reader["ColorData"].ToString();
                                    pdauser.ReplacementLogITVersion = reader["ReplacementLog"].ToString();
                                    pdauser.CustomDataITVersion = reader["CustomData"].ToString();
                                    pdauser.RotoDataITVersion = reader["RotoData"].ToString();
                                    pdauser.AXDataITVersion = reader["AXData"].ToString();
                                }
                            }
                        }
                    }

                    // Unlike the other version method, the Launcher row's date is read here as
                    // well.
                    user = "Launcher";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Launcher_Version = reader["Application_Version"].ToString();
                                    pdauser.Launcher_Filename = reader["Application_Filename"].ToString();
                                    pdauser.Launcher_Date = reader["Application_Updated"].ToString();
                                    pdauser.Launcher_FileSize = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    // Points here sets only the value and the two multipliers; the start and end
                    // dates are not read in this method.
                    user = "Points";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Points = reader["Application_Version"] != null ? reader["Application_Version"].ToString() : "";
                                    // Same two-part multiplier format as in the other version
                                    // method, but the text is not trimmed before splitting, so the
                                    // two-character prefix is counted from the first character of
                                    // the raw text.
                                    string[] mults = reader["Application_Updated"] != null ? reader["Application_Updated"].ToString().Split('-'): "".Split('-');
                                    if (mults.Length > 1)
                                    {
                                        // Example: 'ab1.25-cd0.9' gives Freestanding_Multiplier
                                        // 1.25 and SiteFurnishings_Multiplier 0.9; a part shorter
                                        // than two characters throws.
                                        pdauser.Freestanding_Multiplier = Convert.ToDouble(mults[0].Substring(2, mults[0].Length - 2));
                                        pdauser.SiteFurnishings_Multiplier = Convert.ToDouble(mults[1].Substring(2, mults[1].Length - 2));
                                    }
                                }
                            }
                        }
                    }

                    // The remaining queries match those of the other version method and fill the
                    // path and library properties.
                    user = "XML_Path_Internal";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Internal_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    user = "XML_Path_IT";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.IT_XML_Path = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    user = "Update_Path_Internal";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Update_Path_Internal = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    user = "Update_Path_IT";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Update_Path_IT = reader["Description"].ToString();
                                }
                            }
                        }
                    }

                    user = "Library";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.Library_Version = reader["Application_Version"].ToString();
                                    pdauser.Library_Filename = reader["Application_Filename"].ToString();
                                    pdauser.Library_Date = reader["Application_Updated"].ToString();
                                    pdauser.Library_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }

                    user = "LibraryUpdate";
                    statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [User] = '{1}'", tableName, user);
                    using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    pdauser.LibraryUpdate_Version = reader["Application_Version"].ToString();
                                    pdauser.LibraryUpdate_Filename = reader["Application_Filename"].ToString();
                                    pdauser.LibraryUpdate_Date = reader["Application_Updated"].ToString();
                                    pdauser.LibraryUpdate_Update_Size = reader["Application_Update_Size"].ToString();
                                }
                            }
                        }
                    }
                }
            }

            // Logging here is gated by ShowConsoleMessages, unlike the unconditional log in
            // GetSQLServerTime.
            if (ShowConsoleMessages)
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                    Console.WriteLine("SQL Connection Closed");
                else if (sqlConnection.State == System.Data.ConnectionState.Open)
                    Console.WriteLine("SQL Connection Open");
            }

            // A failed open and a table with none of the keys both produce an object with default
            // values.
            return pdauser;
        }

        /// <summary>
        /// Looks up a user by three hardware values and returns one PlayDesignerUser or null. Rows
        /// that fail the Cypher check show a dialog and are skipped. Any exception, including a
        /// non-numeric ID or a null hardwareinfo, is caught, logged and turned into null.
        /// </summary>
        public static PlayDesignerUser GetPlayDesignerUserData(string tableName, PlayDesignerUser hardwareinfo, MainWindow mw)
        {
            // Holds every row that passes the Cypher check, for the selection after the query.
            List<PlayDesignerUser> users = new List<PlayDesignerUser>();
            PlayDesignerUser userData = new PlayDesignerUser();

            try
            {
                // Inside the try, so even a failure building the connection ends in the logged
                // null return.
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        // All three hardware values must match the same row for it to be returned
                        // by the query.
                        string statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [HardwareID] = @HardwareID AND [HDD_Serial] = @HDD_Serial AND [HDD_Name] = @HDD_Name",
                            tableName);
                        using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                        {
                            // Null hardware values are sent as empty strings, which match only
                            // empty strings in the table, not NULLs.
                            command.Parameters.AddWithValue("@HardwareID", hardwareinfo.HardwareID ?? string.Empty);
                            command.Parameters.AddWithValue("@HDD_Serial", hardwareinfo.HDD_Serial ?? string.Empty);
                            command.Parameters.AddWithValue("@HDD_Name", hardwareinfo.HDD_Name ?? string.Empty);
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // A fresh object per row keeps list entries independent.
                                        userData = new PlayDesignerUser();

                                        // ID must parse as an integer; otherwise the catch below
                                        // turns the whole lookup into null, discarding rows
                                        // already read.
                                        userData.ID = Convert.ToInt32(reader["ID"].ToString().Trim());
                                        userData.Company_Name = reader["Company_Name"].ToString().Trim();
                                        userData.Company_Abbrev = reader["Company_Abbrev"].ToString().Trim();
                                        userData.Contact_ID = reader["Contact_ID"].ToString().Trim();
                                        userData.User_Name = reader["User_Name"].ToString().Trim();
                                        userData.Cypher = reader["Cypher"].ToString().Trim();
                                        // Same Cypher rule as the other GetPlayDesignerUserData
                                        // overload, but each failing row also shows a modal
                                        // message box before it is skipped. The method itself
                                        // keeps going and may still return another row.
                                        if (Security.Decrypt(userData.Cypher, "Developer") != userData.User_Name)
                                        {
                                            MessageBox.Show("Invalid Cypher, PlayDesigner will close.");
                                            continue;
                                        }
                                        // From here on the row's hardware details are copied; they
                                        // are not compared again after the query.
                                        userData.HardwareID = reader["HardwareID"].ToString().Trim();
                                        if (reader["CPU_ID"] != null) userData.CPU_ID = reader["CPU_ID"].ToString().Trim();
                                        if (reader["CPU_Name"] != null) userData.CPU_Name = reader["CPU_Name"].ToString().Trim();
                                        if (reader["CPU_Family"] != null) userData.CPU_Family = reader["CPU_Family"].ToString().Trim();
                                        if (reader["CPU_Cores"] != null) userData.CPU_Cores = reader["CPU_Cores"].ToString().Trim();
                                        if (reader["CPU_Score"] != null) userData.CPU_Score = reader["CPU_Score"].ToString().Trim();
                                        if (reader["HDD_Serial"] != null) userData.HDD_Serial = reader["HDD_Serial"].ToString().Trim();
                                        if (reader["HDD_Name"] != null) userData.HDD_Name = reader["HDD_Name"].ToString().Trim();
                                        if (reader["HDD_Space"] != null) userData.HDD_Space = reader["HDD_Space"].ToString().Trim();
                                        if (reader["HDD_ID"] != null) userData.HDD_ID = reader["HDD_ID"].ToString().Trim();
                                        if (reader["BIOS_SM"] != null) userData.BIOS_SM = reader["BIOS_SM"].ToString().Trim();
                                        if (reader["BIOS_Serial"] != null) userData.BIOS_Serial = reader["BIOS_Serial"].ToString().Trim();
                                        if (reader["BIOS_Caption"] != null) userData.BIOS_Caption = reader["BIOS_Caption"].ToString().Trim();
                                        if (reader["BIOS_Maker"] != null) userData.BIOS_Maker = reader["BIOS_Maker"].ToString().Trim();
                                        if (reader["BIOS_ID"] != null) userData.BIOS_ID = reader["BIOS_ID"].ToString().Trim();
                                        if (reader["SystemMemory"] != null) userData.SystemMemory = reader["SystemMemory"].ToString().Trim();
                                        // UserLibrary, UserFeatures and UserClass are copied as
                                        // text, with no default for NULL.
                                        userData.UserLibrary = reader["UserLibrary"].ToString().Trim();
                                        userData.UserFeatures = reader["UserFeatures"].ToString().Trim();
                                        userData.UserClass = reader["UserClass"].ToString().Trim();
                                        // The value read here is replaced a few lines below in
                                        // every case.
                                        userData.UserType = reader["UserType"] != DBNull.Value ? reader["UserType"].ToString().Trim() : "Rep";
                                        // A NULL TrueUserType becomes 'Rep', which then also
                                        // decides UserType below.
                                        userData.TrueUserType = reader["TrueUserType"] != DBNull.Value ? reader["TrueUserType"].ToString().Trim() : "Rep";


                                        // Only developer or administrator true types, compared
                                        // ignoring case, may take the configured override, and
                                        // only when it is non-empty; everyone else gets UserType
                                        // equal to TrueUserType. Because && short-circuits, mw and
                                        // its settings are dereferenced only for those two types.
                                        if ((userData.TrueUserType.ToUpper() == "DEVELOPER" || userData.TrueUserType.ToUpper() == "ADMINISTRATOR") && mw.PlayDesignerConfigSettings.UserTypeOverride != string.Empty)
                                        {
                                            userData.UserType = mw.PlayDesignerConfigSettings.UserTypeOverride;
                                        }
                                        else
                                            userData.UserType = userData.TrueUserType;

                                        // Active and PM stay as text here; NULL becomes "0".
                                        if (reader["Active"] != DBNull.Value) userData.Active = reader["Active"].ToString().Trim(); else userData.Active = "0";
                                        if (reader["PM"] != DBNull.Value) userData.PM = reader["PM"].ToString().Trim(); else userData.PM = "0";

                                        // Only rows that passed the Cypher check are added.
                                        users.Add(userData);
                                    }
                                }
                            }
                        }
                    }
                    // A single match is returned right away; the using block has already closed
                    // the connection.
                    if (users.Count == 1)
                    {
                        return users[0];
                    }
                    else
                    {
                        // With several matches only the drive-label test applies: the first row
                        // whose HDD_Name is not 'HDD' and equals the C: volume name, ignoring
                        // case, wins. Rows named 'HDD' are never chosen here, and when nothing
                        // matches, including zero rows, the method returns null.
                        foreach (PlayDesignerUser u in users)
                        {
                            if (u.HDD_Name.ToUpper() != "HDD" && u.HDD_Name.ToUpper() == Hardware.getVolumeName("C").ToUpper())
                            {
                                return u;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace is dropped and the caller just sees
                // null.
                Console.WriteLine(string.Format("GetPlayDesignerUserData Error:\n\n{0}", ex.Message));
                return null;
            }
            if (ShowConsoleMessages)
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                    Console.WriteLine("SQL Connection Closed");
                else if (sqlConnection.State == System.Data.ConnectionState.Open)
                    Console.WriteLine("SQL Connection Open");
            }
            // Reached after a failed open or when no row passed the selection.
            return null;
        }

        /// <summary>
        /// Reads the permission flags for pduser.User_Name. Rows are ordered by ID and each
        /// overwrites the same object, so the highest-ID row wins. With no row or a failed open,
        /// the result keeps User_Name '---' and default values; an exception returns null.
        /// </summary>
        public static PlayDesignerPermissions GetPlayDesignerPermissions(string tableName, PlayDesignerUser pduser)
        {
            PlayDesignerPermissions permissions = new PlayDesignerPermissions();
            // '---' marks 'no row found', because it stays unless a row overwrites it.
            permissions.User_Name = "---";

            try
            {
                // Inside the try, so a null pduser or a failed connection setup is caught and
                // returns null.
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        // Ordering by ID makes the last row read, which is the one kept, the one
                        // with the highest ID.
                        using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dbo].[{0}] WHERE [User_Name] = @User_Name ORDER BY [ID]",
                            tableName), sqlConnection))
                        {
                            // A null user name is sent as an empty string.
                            command.Parameters.AddWithValue("@User_Name", pduser.User_Name ?? string.Empty);
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // ID and User_ID use Convert.ToInt32, so non-numeric text
                                        // throws and the catch returns null, unlike the flags
                                        // below.
                                        permissions.ID = Convert.ToInt32(reader["ID"].ToString());
                                        permissions.User_ID = Convert.ToInt32(reader["User_ID"].ToString());
                                        permissions.User_Name = reader["User_Name"].ToString();
                                        // Each flag uses TryParse: text that is not an integer
                                        // yields 0. TryParse always writes intparse, so one flag's
                                        // value never carries over to the next. Example: ' 1 '
                                        // trims to '1' and gives 1; 'yes' gives 0.
                                        int intparse;
                                        int.TryParse(reader["PurchaseManager"].ToString().Trim(), out intparse);
                                        permissions.PurchaseManager = intparse;
                                        int.TryParse(reader["ManagePurchaseRequests"].ToString().Trim(), out intparse);
                                        permissions.ManagePurchaseRequests = intparse;
                                        int.TryParse(reader["ProcessPurchaseRequests"].ToString().Trim(), out intparse);
                                        permissions.ProcessPurchaseRequests = intparse;
                                        int.TryParse(reader["ManagePlayDesignerPricing"].ToString().Trim(), out intparse);
                                        permissions.ManagePlayDesignerPricing = intparse;
                                        int.TryParse(reader["ManageFreight"].ToString().Trim(), out intparse);
                                        permissions.ManageFreight = intparse;
                                        int.TryParse(reader["QuoteFreight"].ToString().Trim(), out intparse);
                                        permissions.QuoteFreight = intparse;
                                        int.TryParse(reader["ManageSubAssemblies"].ToString().Trim(), out intparse);
                                        permissions.ManageSubAssemblies = intparse;
                                        int.TryParse(reader["ManageSubComponents"].ToString().Trim(), out intparse);
                                        permissions.ManageSubComponents = intparse;
                                        int.TryParse(reader["ManageQuoteItems"].ToString().Trim(), out intparse);
                                        permissions.ManageQuoteItems = intparse;
                                        int.TryParse(reader["ManagePurchaseParts"].ToString().Trim(), out intparse);
                                        permissions.ManagePurchaseParts = intparse;
                                        int.TryParse(reader["ManageSpecLinks"].ToString().Trim(), out intparse);
                                        permissions.ManageSpecLinks = intparse;
                                        int.TryParse(reader["PlayViewer"].ToString().Trim(), out intparse);
                                        permissions.PlayViewer = intparse;
                                        int.TryParse(reader["PlayViewerUsers"].ToString().Trim(), out intparse);
                                        permissions.PlayViewerUsers = intparse;
                                        int.TryParse(reader["PlayViewerQuoteRequests"].ToString().Trim(), out intparse);
                                        permissions.PlayViewerQuoteRequests = intparse;
                                        int.TryParse(reader["ManageDistributorData"].ToString().Trim(), out intparse);
                                        permissions.ManageDistributorData = intparse;
                                        int.TryParse(reader["LeadTimes"].ToString().Trim(), out intparse);
                                        permissions.LeadTimes = intparse;
                                        int.TryParse(reader["DesignServices"].ToString().Trim(), out intparse);
                                        permissions.DesignServices = intparse;
                                        int.TryParse(reader["ManagePermissions"].ToString().Trim(), out intparse);
                                        permissions.ManagePermissions = intparse;
                                        int.TryParse(reader["EditTables"].ToString().Trim(), out intparse);
                                        permissions.EditTables = intparse;
                                        int.TryParse(reader["Announcements"].ToString().Trim(), out intparse);
                                        permissions.Announcements = intparse;
                                        int.TryParse(reader["PDMAccess"].ToString().Trim(), out intparse);
                                        permissions.PDMAccess = intparse;
                                        int.TryParse(reader["ManagePlayDesignerVersionData"].ToString().Trim(), out intparse);
                                        permissions.ManagePlayDesignerVersionData = intparse;
                                        int.TryParse(reader["ManagePlayDesignerUsers"].ToString().Trim(), out intparse);
                                        permissions.ManagePlayDesignerUsers = intparse;
                                        int.TryParse(reader["ManagePromoCodes"].ToString().Trim(), out intparse);
                                        permissions.ManagePromoCodes = intparse;
                                        int.TryParse(reader["ManageQuoteReminders"].ToString().Trim(), out intparse);
                                        // The flags are all copied the same way, so adding a
                                        // column means adding one more TryParse pair in this list.
                                        permissions.ManageQuoteReminders = intparse;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Null here is distinct from the '---' object returned when no row matches.
                Console.WriteLine(string.Format("GetPlayDesignerPermissions Error:\n\n{0}", ex.Message));
                return null;
            }
            if (ShowConsoleMessages)
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                    Console.WriteLine("SQL Connection Closed");
                else if (sqlConnection.State == System.Data.ConnectionState.Open)
                    Console.WriteLine("SQL Connection Open");
            }
            // Either the last matching row's values or the '---' placeholder object.
            return permissions;
        }

        /// <summary>
        /// Returns the contact whose ID column matches, with the last matching row winning. No row
        /// or a failed open returns a placeholder with empty first name and email; an exception
        /// returns null.
        /// </summary>
        public static DistributorContactExt GetDistributorContactByID(string tableName, string ID)
        {
            // The initializer sets only these two properties to empty strings; the others keep
            // DistributorContactExt's defaults when no row is found.
            DistributorContactExt contact = new DistributorContactExt { Contact_First_Name = "", Contact_Email = "" };

            try
            {
                // Replaces the shared static connection before opening it.
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dbo].[{0}] WHERE [ID] = @ID",
                           tableName), sqlConnection))
                        {
                            // The ID is sent as a text parameter; a null ID becomes an empty
                            // string.
                            command.Parameters.AddWithValue("@ID", ID ?? string.Empty);
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    // Each row builds a new object with every field trimmed.
                                    while (reader.Read())
                                    {
                                        DistributorContactExt c = new DistributorContactExt
                                        {
                                            ID = reader["ID"].ToString().Trim(),
                                            Contact_First_Name = reader["Contact_First_Name"] != null ? reader["Contact_First_Name"].ToString().Trim() : string.Empty,
                                            Contact_Last_Name = reader["Contact_Last_Name"] != null ? reader["Contact_Last_Name"].ToString().Trim() : string.Empty,
                                            Company_Name = reader["Company_Name"] != null ? reader["Company_Name"].ToString().Trim() : string.Empty,
                                            Company_ID = reader["Company_ID"] != null ? reader["Company_ID"].ToString().Trim() : string.Empty,
                                            Contact_Address = reader["Contact_Address"] != null ? reader["Contact_Address"].ToString().Trim() : string.Empty,
                                            Contact_City = reader["Contact_City"] != null ? reader["Contact_City"].ToString().Trim() : string.Empty,
                                            Contact_State = reader["Contact_State"] != null ? reader["Contact_State"].ToString().Trim() : string.Empty,
                                            Contact_Zip = reader["Contact_Zip"] != null ? reader["Contact_Zip"].ToString().Trim() : string.Empty,
                                            Contact_Country = reader["Contact_Country"] != null ? reader["Contact_Country"].ToString().Trim() : string.Empty,
                                            Territory = reader["Territory"] != null ? reader["Territory"].ToString().Trim() : string.Empty,
                                            Contact_Notes = reader["Contact_Notes"] != null ? reader["Contact_Notes"].ToString().Trim() : string.Empty,
                                            Contact_MailTo_Address = reader["Contact_MailTo_Address"] != null ? reader["Contact_MailTo_Address"].ToString().Trim() : string.Empty,
                                            Contact_MailTo_City = reader["Contact_MailTo_City"] != null ? reader["Contact_MailTo_City"].ToString().Trim() : string.Empty,
                                            Contact_MailTo_State = reader["Contact_MailTo_State"] != null ? reader["Contact_MailTo_State"].ToString().Trim() : string.Empty,
                                            Contact_MailTo_Zip = reader["Contact_MailTo_Zip"] != null ? reader["Contact_MailTo_Zip"].ToString().Trim() : string.Empty,
                                            Contact_MailTo_Country = reader["Contact_MailTo_Country"] != null ? reader["Contact_MailTo_Country"].ToString().Trim() : string.Empty,
                                            Contact_Phone = reader["Contact_Phone"] != null ? reader["Contact_Phone"].ToString().Trim() : string.Empty,
                                            Contact_Fax = reader["Contact_Fax"] != null ? reader["Contact_Fax"].ToString().Trim() : string.Empty,
                                            Contact_Cell = reader["Contact_Cell"] != null ? reader["Contact_Cell"].ToString().Trim() : string.Empty,
                                            Contact_Email = reader["Contact_Email"] != null ? reader["Contact_Email"].ToString().Trim() : string.Empty,
                                            Contact_Position = reader["Contact_Position"] != null ? reader["Contact_Position"].ToString().Trim() : string.Empty,
                                            Department = reader["Department"] != null ? reader["Department"].ToString().Trim() : string.Empty,
                                            AuthCode = reader["AuthCode"] != null ? reader["AuthCode"].ToString().Trim() : string.Empty,
                                            Active = reader["Active"] != null ? reader["Active"].ToString().Trim() : string.Empty,
                                        };

                                        // Each row replaces contact, so duplicate IDs leave the
                                        // last row read.
                                        contact = c;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; callers see null.
                Console.WriteLine(string.Format("GetDistributorContactByID Error:\n\n{0}", ex.Message));
                return null;
            }
            // Logs unconditionally, unlike the methods gated by ShowConsoleMessages.
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                Console.WriteLine("GetDistributorContactByID > Connection Closed");
            else if (sqlConnection.State == System.Data.ConnectionState.Open)
                Console.WriteLine("GetDistributorContactByID > Connection Open");

            // Either a contact built from a row or the placeholder made at the top.
            return contact;
        }

        /// <summary>
        /// Returns the extension flags for a contact as a tuple. ContactID -1 with both flags false
        /// covers no row, a failed open and an exception, which callers cannot tell apart from the
        /// result alone.
        /// </summary>
        public static (int ContactID, bool Sales, bool Admin) GetContactExtByContactID(string ContactID)
        {
            // -1 is the 'not found' value and stays unless a row is read.
            int contactID = -1;
            bool sales = false;
            bool admin = false;

            try
            {
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        // The table name 'DistributorContacts.Ext' goes inside a single pair of
                        // brackets, so the dot is part of one identifier in the dbo schema rather
                        // than a schema separator.
                        using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dbo].[{0}] WHERE [Contact_ID] = @Contact_ID",
                           "DistributorContacts.Ext"), sqlConnection))
                        {
                            // A null contact ID is sent as an empty string.
                            command.Parameters.AddWithValue("@Contact_ID", ContactID ?? string.Empty);
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // The returned ID comes from the row itself, parsed as an
                                        // integer; non-numeric text throws and the catch returns
                                        // the not-found tuple.
                                        contactID = Convert.ToInt32(reader["Contact_ID"].ToString().Trim());
                                        // A flag is true only when its column is non-NULL and
                                        // parses to exactly 1. Example: '1' gives true; '0', '2'
                                        // or NULL give false; non-numeric text throws and the
                                        // catch returns (-1, false, false).
                                        sales = reader["Sales"] != DBNull.Value ? Convert.ToInt32(reader["Sales"].ToString().Trim()) == 1 ? true : false : false;
                                        admin = reader["Admin"] != DBNull.Value ? Convert.ToInt32(reader["Admin"].ToString().Trim()) == 1 ? true : false : false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("GetContactExtByContactID Error:\n\n{0}", ex.Message));
                // Same tuple as the not-found case, so an error looks like a missing contact.
                return (-1, false, false);
            }
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                Console.WriteLine("GetContactExtByContactID > Connection Closed");
            else if (sqlConnection.State == System.Data.ConnectionState.Open)
                Console.WriteLine("GetContactExtByContactID > Connection Open");

            // With several matching rows, the values of the last row read are returned.
            return (contactID, sales, admin);
        }

        /// <summary>
        /// Finds one distributor company by exact name and returns it, or null when there is no row
        /// or the open fails. The catch does not return early, so after an exception the result is
        /// the last company fully built before it, or null. Unlike GetDistributorCompanies,
        /// PriceAdjustment is not read here.
        /// </summary>
        public static DistributorCompanyExt GetDistributorCompanyByName(string tableName, string companyname)
        {
            // Null is the 'not found' value and stays unless a row is read.
            DistributorCompanyExt company = null;

            try
            {
                sqlConnection = new SqlConnection(_SQL_Connection_String);
                // The statement is built before the open; only the company name is parameterized,
                // and a null name is sent as an empty string.
                string statement = string.Format("SELECT * FROM [dbo].[{0}] WHERE [Company_Name]=@Company_Name", tableName);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        using (SqlCommand command = new SqlCommand(statement, sqlConnection))
                        {
                            command.Parameters.AddWithValue("@Company_Name", companyname ?? string.Empty);
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // DiscountAdjustment and SFDiscountAdjustment default to
                                        // 1.0 for NULL; non-numeric text throws and ends the read
                                        // in the catch.
                                        DistributorCompanyExt dc = new DistributorCompanyExt
                                        {
                                            ID = reader["ID"].ToString().Trim(),
                                            AccountNum = reader["AccountNum"].ToString().Trim(),
                                            Company_Name = reader["Company_Name"].ToString().Trim(),
                                            Company_Name_Abbrev = reader["Company_Name_Abbrev"].ToString().Trim(),
                                            Company_Address = reader["Company_Address"].ToString().Trim(),
                                            Company_Address_Line2 = reader["Company_Address_Line2"].ToString().Trim(),
                                            Company_City = reader["Company_City"].ToString().Trim(),
                                            Company_State = reader["Company_State"].ToString().Trim(),
                                            Company_Zip = reader["Company_Zip"].ToString().Trim(),
                                            Company_Country = reader["Company_Country"].ToString().Trim(),
                                            Company_Territories = reader["Company_Territories"].ToString().Trim(),
                                            Company_Territories_Exclusive = reader["Company_Territories_Exclusive"].ToString().Trim(),
                                            Company_Territories_Notes = reader["Company_Territories_Notes"].ToString().Trim(),
                                            Company_Notes = reader["Company_Notes"].ToString().Trim(),
                                            Company_MailTo_Address = reader["Company_MailTo_Address"].ToString().Trim(),
                                            Company_MailTo_City = reader["Company_MailTo_City"].ToString().Trim(),
                                            Company_MailTo_State = reader["Company_MailTo_State"].ToString().Trim(),
                                            Company_MailTo_Zip = reader["Company_MailTo_Zip"].ToString().Trim(),
                                            Company_MailTo_Country = reader["Company_MailTo_Country"].ToString().Trim(),
                                            Company_TollFree = reader["Company_TollFree"].ToString().Trim(),
                                            Company_Phone = reader["Company_Phone"].ToString().Trim(),
                                            Company_Fax = reader["Company_Fax"].ToString().Trim(),
                                            Company_Email = reader["Company_Email"].ToString().Trim(),
                                            Company_Website = reader["Company_Website"].ToString().Trim(),
                                            Company_Logo_Filename = reader["Company_Logo_Filename"].ToString().Trim(),
                                            Company_User_Name = reader["Company_User_Name"].ToString().Trim(),
                                            Company_Foreign = reader["Company_Foreign"].ToString().Trim(),
                                            Company_Main_Contact = reader["Company_Main_Contact"].ToString().Trim(),
                                            Company_Counties_Exclusive = reader["Company_Counties_Exclusive"].ToString().Trim(),
                                            Company_Counties_NonExclusive = reader["Company_Counties_NonExclusive"].ToString().Trim(),
                                            DiscountAdjustment = reader["DiscountAdjustment"] != DBNull.Value ? Convert.ToDouble(reader["DiscountAdjustment"].ToString().Trim()) : 1.0,
                                            SFDiscountAdjustment = reader["SFDiscountAdjustment"] != DBNull.Value ? Convert.ToDouble(reader["SFDiscountAdjustment"].ToString().Trim()) : 1.0,
                                            Active = reader["Active"].ToString().Trim(),
                                        };

                                        // Lead time text that is empty, non-numeric or 0 all end
                                        // up as -1. Example: '21' gives 21; '' and '0' give -1.
                                        // Negative stored values pass through unchanged.
                                        int leadTime = 0;
                                        int.TryParse(reader["QuavivanLeadtime"].ToString().Trim(), out leadTime);
                                        if (leadTime == 0) leadTime = -1;
                                        dc.QuavivanLeadtime = leadTime;

                                        // Each row replaces company, so the last matching row
                                        // wins.
                                        company = dc;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged; execution continues to the return below with whatever company
                // holds.
                Console.WriteLine(string.Format("GetDistributorCompanyByName Error:\n\n{0}", ex.Message));
            }
            return company;
        }

        /// <summary>
        /// Builds a dictionary of a company's active users. KeyDefinition picks the key: "" keys by
        /// the ID text, "User_Name" and "Company_Name" by those fields, and any other value, null
        /// included, adds nothing and yields an empty dictionary. The first row for each key is
        /// kept and later duplicates are dropped. A failed open gives an empty dictionary, an
        /// exception null.
        /// </summary>
        public static Dictionary<string,PlayDesignerUserExt> GetPlayDesignerUserExtDictionary(string tableName, string KeyDefinition, string CompanyName)
        {
            // Also the result after a failed open, when no query runs.
            Dictionary<string, PlayDesignerUserExt> userData = new Dictionary<string, PlayDesignerUserExt>();

            try
            {
                // Replaces the shared static connection before opening it.
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        // Active is compared with the text '1', so only rows whose Active value is
                        // 1 are returned.
                        using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dbo].[{0}] WHERE [Company_Name] = @Company_Name AND [Active] = '1'",
                           tableName), sqlConnection))
                        {
                            // A null company name is sent as an empty string.
                            command.Parameters.AddWithValue("@Company_Name", CompanyName ?? string.Empty);
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // One object per row; whether it is kept depends on the
                                        // key chosen below.
                                        PlayDesignerUserExt u = new PlayDesignerUserExt();

                                        // ID goes through Convert.ToInt32, so a non-numeric ID
                                        // aborts the whole read and returns null.
                                        u.ID = Convert.ToInt32(reader["ID"].ToString().Trim());
                                        u.Company_Name = reader["Company_Name"] != null ? reader["Company_Name"].ToString().Trim() : string.Empty;
                                        // '---' in AccountNum or Contact_ID is turned into an
                                        // empty string, so callers never see that placeholder in
                                        // these two fields.
                                        u.AccountNum = reader["AccountNum"] != null ? reader["AccountNum"].ToString().Trim()!="---" ? reader["AccountNum"].ToString().Trim() : string.Empty : string.Empty;
                                        u.Contact_ID = reader["Contact_ID"] != null ? reader["Contact_ID"].ToString().Trim() != "---" ? reader["Contact_ID"].ToString().Trim() : string.Empty : string.Empty;
                                        u.Company_Abbrev = reader["Company_Abbrev"] != null ? reader["Company_Abbrev"].ToString().Trim() : string.Empty;
                                        u.SerialNumber = reader["SerialNumber"] != null ? reader["SerialNumber"].ToString().Trim() : string.Empty;
                                        u.User_Name = reader["User_Name"] != null ? reader["User_Name"].ToString().Trim() : string.Empty;
                                        u.Email = reader["Email"] != null ? reader["Email"].ToString().Trim() : string.Empty;
                                        // The Cypher is copied but not checked in this method,
                                        // unlike the user lookups above.
                                        u.Cypher = reader["Cypher"].ToString().Trim();
                                        // Hardware and registration fields default to '---' when
                                        // NULL.
                                        u.Department = reader["Department"] != DBNull.Value ? reader["Department"].ToString().Trim() : "---";
                                        u.HardwareID = reader["HardwareID"] != DBNull.Value ? reader["HardwareID"].ToString().Trim() : "---";
                                        u.CPU_ID = reader["CPU_ID"] != DBNull.Value ? reader["CPU_ID"].ToString().Trim() : "---";
                                        u.CPU_Name = reader["CPU_Name"] != DBNull.Value ? reader["CPU_Name"].ToString().Trim() : "---";
                                        u.CPU_Family = reader["CPU_Family"] != DBNull.Value ? reader["CPU_Family"].ToString().Trim() : "---";
                                        u.CPU_Cores = reader["CPU_Cores"] != DBNull.Value ? reader["CPU_Cores"].ToString().Trim() : "---";
                                        u.CPU_Score = reader["CPU_Score"] != DBNull.Value ? reader["CPU_Score"].ToString().Trim() : "---";
                                        u.HDD_Serial = reader["HDD_Serial"] != DBNull.Value ? reader["HDD_Serial"].ToString().Trim() : "---";
                                        u.HDD_Name = reader["HDD_Name"] != DBNull.Value ? reader["HDD_Name"].ToString().Trim() : "---";
                                        u.HDD_Space = reader["HDD_Space"] != DBNull.Value ? reader["HDD_Space"].ToString().Trim() : "---";
                                        u.HDD_ID = reader["HDD_ID"] != DBNull.Value ? reader["HDD_ID"].ToString().Trim() : "---";
                                        u.BIOS_SM = reader["BIOS_SM"] != DBNull.Value ? reader["BIOS_SM"].ToString().Trim() : "---";
                                        u.BIOS_Serial = reader["BIOS_Serial"] != DBNull.Value ? reader["BIOS_Serial"].ToString().Trim() : "---";
                                        u.BIOS_Caption = reader["BIOS_Caption"] != DBNull.Value ? reader["BIOS_Caption"].ToString().Trim() : "---";
                                        u.BIOS_Maker = reader["BIOS_Maker"] != DBNull.Value ? reader["BIOS_Maker"].ToString().Trim() : "---";
                                        u.BIOS_ID = reader["BIOS_ID"] != DBNull.Value ? reader["BIOS_ID"].ToString().Trim() : "---";
                                        u.SystemMemory = reader["SystemMemory"] != DBNull.Value ? reader["SystemMemory"].ToString().Trim() : "---";
                                        // UserLibrary, UserFeatures, UserClass and UserType use
                                        // 'Local', 'Rep', 'Distributor' and 'Rep' as their NULL
                                        // defaults instead.
                                        u.UserLibrary = reader["UserLibrary"] != DBNull.Value ? reader["UserLibrary"].ToString().Trim() : "Local";
                                        u.UserFeatures = reader["UserFeatures"] != DBNull.Value ? reader["UserFeatures"].ToString().Trim() : "Rep";
                                        u.UserClass = reader["UserClass"] != DBNull.Value ? reader["UserClass"].ToString().Trim() : "Distributor";
                                        u.UserType = reader["UserType"] != DBNull.Value ? reader["UserType"].ToString().Trim() : "Rep";
                                        // Both UserType and TrueUserType are changed from
                                        // Developer to Administrator for every user name except
                                        // one hard-coded account, matched case-sensitively; the
                                        // type check itself ignores case.
                                        if (u.UserType.ToUpper()=="DEVELOPER" && u.User_Name != "DevUser01")
                                            u.UserType = "Administrator";
                                        u.TrueUserType = reader["TrueUserType"] != DBNull.Value ? reader["TrueUserType"].ToString().Trim() : "Rep";
                                        if (u.TrueUserType.ToUpper() == "DEVELOPER" && u.User_Name != "DevUser01")
                                            u.TrueUserType = "Administrator";
                                        // Registration, pricing and status fields stay as text,
                                        // with '---', '1' or '0' as NULL defaults depending on the
                                        // field.
                                        u.RegNumber = reader["RegNumber"] != DBNull.Value ? reader["RegNumber"].ToString().Trim() : "---";
                                        u.PriceAdjustment = reader["PriceAdjustment"] != DBNull.Value ? reader["PriceAdjustment"].ToString().Trim() : "1";
                                        u.Pricing = reader["Pricing"] != DBNull.Value ? reader["Pricing"].ToString().Trim() : "0";
                                        u.Active = reader["Active"] != DBNull.Value ? reader["Active"].ToString().Trim() : "0";
                                        u.AX = reader["AX"] != DBNull.Value ? reader["AX"].ToString().Trim() : "0";
                                        u.PM = reader["PM"] != DBNull.Value ? reader["PM"].ToString().Trim() : "0";
                                        u.Version = reader["Version"] != DBNull.Value ? reader["Version"].ToString().Trim() : "---";
                                        // Timestamps are kept as their text form and are not
                                        // parsed.
                                        u.TimeStamp = reader["TimeStamp"] != DBNull.Value ? reader["TimeStamp"].ToString().Trim() : "---";
                                        u.ActivityTimeStamp = reader["ActivityTimeStamp"] != DBNull.Value ? reader["ActivityTimeStamp"].ToString().Trim() : "---";

                                        // Every row uses the same key field. Example: two rows
                                        // with User_Name 'A' and KeyDefinition 'User_Name' give
                                        // one entry, the first row read; keyed by ID they give
                                        // two.
                                        switch (KeyDefinition)
                                        {
                                            case "":
                                                // ContainsKey before Add avoids the
                                                // ArgumentException that Add throws on a duplicate
                                                // key.
                                                if (!userData.ContainsKey(u.ID.ToString()))
                                                    userData.Add(u.ID.ToString(), u);
                                                break;
                                            case "User_Name":
                                                if (!userData.ContainsKey(u.User_Name))
                                                    userData.Add(u.User_Name, u);
                                                break;
                                            case "Company_Name":
                                                if (!userData.ContainsKey(u.Company_Name))
                                                    userData.Add(u.Company_Name, u);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    // Returning from inside the using blocks still disposes the
                                    // reader, command and connection, and skips the state log
                                    // below.
                                    return userData;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; rows already collected are discarded.
                Console.WriteLine(string.Format("GetPlayDesignerUserExtDictionary Error:\n\n{0}", ex.Message));
                return null;
            }
            if (ShowConsoleMessages)
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                    Console.WriteLine("SQL Connection Closed");
                else if (sqlConnection.State == System.Data.ConnectionState.Open)
                    Console.WriteLine("SQL Connection Open");
            }
            // Reached only when the open failed, returning the empty dictionary.
            return userData;
        }


        /// <summary>
        /// Loads every row of the table into a dictionary keyed by Company_Name, keeping the first
        /// row for each name. When skipKC is true, one hard-coded company name is left out. Any
        /// exception, including a numeric column that does not parse, discards everything read so
        /// far and returns null; a failed open returns an empty dictionary.
        /// </summary>
        public static Dictionary<string, DistributorCompanyExt> GetDistributorCompanies(string tableName, bool skipKC)
        {
            // Also the result after a failed open.
            Dictionary<string, DistributorCompanyExt> companies = new Dictionary<string, DistributorCompanyExt>();

            try
            {
                sqlConnection = new SqlConnection(_SQL_Connection_String);

                if (OpenSQLConnection(sqlConnection))
                {
                    using (sqlConnection)
                    {
                        // No WHERE clause: every row in the table is read.
                        using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dbo].[{0}]", tableName), sqlConnection))
                        {
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader != null)
                                {
                                    while (reader.Read())
                                    {
                                        // Read first so the skip test can run before the other
                                        // columns are read.
                                        string company_name = reader["Company_Name"].ToString().Trim();
                                        // The comparison with the hard-coded name is exact and
                                        // case-sensitive, against the trimmed text.
                                        if (skipKC && company_name == "Example Works LLC")
                                            continue;

                                        string id = reader["ID"].ToString().Trim();
                                        string accountNum = reader["AccountNum"].ToString().Trim();
                                        string company_name_abbrev = reader["Company_Name_Abbrev"].ToString().Trim();
                                        string company_address = reader["Company_Address"].ToString().Trim();
                                        string company_address_line2 = reader["Company_Address_Line2"].ToString().Trim();
                                        string company_city = reader["Company_City"].ToString().Trim();
                                        string company_state = reader["Company_State"].ToString().Trim();
                                        string company_zip = reader["Company_Zip"].ToString().Trim();
                                        string company_country = reader["Company_Country"].ToString().Trim();
                                        string company_territories = reader["Company_Territories"].ToString().Trim();
                                        string company_territories_exclusive = reader["Company_Territories_Exclusive"].ToString().Trim();
                                        string company_territories_notes = reader["Company_Territories_Notes"].ToString().Trim();
                                        string company_notes = reader["Company_Notes"].ToString().Trim();
                                        string company_mailto_address = reader["Company_MailTo_Address"].ToString().Trim();
                                        string company_mailto_city = reader["Company_MailTo_City"].ToString().Trim();
                                        string company_mailto_state = reader["Company_MailTo_State"].ToString().Trim();
                                        string company_mailto_zip = reader["Company_MailTo_Zip"].ToString().Trim();
                                        string company_mailto_country = reader["Company_MailTo_Country"].ToString().Trim();
                                        string company_tollfree = reader["Company_TollFree"].ToString().Trim();
                                        string company_phone = reader["Company_Phone"].ToString().Trim();
                                        string company_fax = reader["Company_Fax"].ToString().Trim();
                                        string company_email = reader["Company_Email"].ToString().Trim();
                                        string company_website = reader["Company_Website"].ToString().Trim();
                                        string company_logo_filename = reader["Company_Logo_Filename"].ToString().Trim();
                                        string company_user_name = reader["Company_User_Name"].ToString().Trim();
                                        string company_foreign = reader["Company_Foreign"].ToString().Trim();
                                        string company_main_contact = reader["Company_Main_Contact"].ToString().Trim();
                                        string company_counties_exclusive = reader["Company_Counties_Exclusive"].ToString().Trim();
                                        string company_counties_nonexclusive = reader["Company_Counties_NonExclusive"].ToString().Trim();

                                        // A NULL PriceAdjustment column gives empty text through
                                        // DBNull.ToString, which keeps 1.0; any other text must
                                        // parse as a double. Example: '0.85' gives 0.85, '' gives
                                        // 1.0, 'n/a' throws and the whole method returns null.
                                        double priceadjustment = 1.0;
                                        string padj = reader["PriceAdjustment"] != null ? reader["PriceAdjustment"].ToString().Trim() : "1";
                                        if (padj != string.Empty)
                                            priceadjustment = Convert.ToDouble(reader["PriceAdjustment"].ToString().Trim());
                                        // NULL discount adjustments default to 1.0, the same
                                        // defaults as in GetDistributorCompanyByName.
                                        double discountadjustment = reader["DiscountAdjustment"] != DBNull.Value ? Convert.ToDouble(reader["DiscountAdjustment"].ToString().Trim()) : 1.0;
                                        double sfdiscountadjustment = reader["SFDiscountAdjustment"] != DBNull.Value ? Convert.ToDouble(reader["SFDiscountAdjustment"].ToString().Trim()) : 1.0;
                                        string active = reader["Active"].ToString().Trim();

                                        // Built from the locals above; unlike
                                        // GetDistributorCompanyByName, this one sets
                                        // PriceAdjustment.
                                        DistributorCompanyExt Company = new DistributorCompanyExt
                                        {
                                            ID = id,
                                            AccountNum = accountNum,
                                            Company_Name = company_name,
                                            Company_Name_Abbrev = company_name_abbrev,
                                            Company_Address = company_address,
                                            Company_Address_Line2 = company_address_line2,
                                            Company_City = company_city,
                                            Company_State = company_state,
                                            Company_Zip = company_zip,
                                            Company_Country = company_country,
                                            Company_Territories = company_territories,
                                            Company_Territories_Exclusive = company_territories_exclusive,
                                            Company_Territories_Notes = company_territories_notes,
                                            Company_Notes = company_notes,
                                            Company_MailTo_Address = company_mailto_address,
                                            Company_MailTo_City = company_mailto_city,
                                            Company_MailTo_State = company_mailto_state,
                                            Company_MailTo_Zip = company_mailto_zip,
                                            Company_MailTo_Country = company_mailto_country,
                                            Company_TollFree = company_tollfree,
                                            Company_Phone = company_phone,
                                            Company_Fax = company_fax,
                                            Company_Email = company_email,
                                            Company_Website = company_website,
                                            Company_Logo_Filename = company_logo_filename,
                                            Company_User_Name = company_user_name,
                                            Company_Foreign = company_foreign,
                                            Company_Main_Contact = company_main_contact,
                                            Company_Counties_Exclusive = company_counties_exclusive,
                                            Company_Counties_NonExclusive = company_counties_nonexclusive,
                                            PriceAdjustment = priceadjustment,
                                            DiscountAdjustment = discountadjustment,
                                            SFDiscountAdjustment = sfdiscountadjustment,
                                            Active = active,
                                        };

                                        // Same lead-time rule as in GetDistributorCompanyByName:
                                        // empty, non-numeric or 0 becomes -1.
                                        int leadTime = 0;
                                        int.TryParse(reader["QuavivanLeadtime"].ToString().Trim(), out leadTime);
                                        if (leadTime == 0) leadTime = -1;
                                        Company.QuavivanLeadtime = leadTime;

                                        // Duplicate company names keep the first row; later ones
                                        // are dropped without notice.
                                        if (!companies.ContainsKey(Company.Company_Name))
                                            companies.Add(Company.Company_Name, Company);
                                    }
                                }
                            }
                        }
                    }
                }

                // Logged inside the try after the using has closed the connection, so it normally
                // prints 'Closed'.
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                    Console.WriteLine("GetDistributorCompanies > Connection Closed");
                else if (sqlConnection.State == System.Data.ConnectionState.Open)
                    Console.WriteLine("GetDistributorCompanies > Connection Open");
            }
            catch (Exception ex)
            {
                // Only the message is logged; rows already collected are discarded and the caller
                // sees null.
                Console.WriteLine(string.Format("GetDistributorCompanies Error:\n\n{0}", ex.Message));
                return null;
            }
            // Either all companies read, keyed by name, or an empty dictionary after a failed
            // open.
            return companies;
        }
    }
}
