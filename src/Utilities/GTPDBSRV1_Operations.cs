/*
 * Reads announcement rows and the server's current time from a SQL Server database. The server,
 * database, user and password values are decrypted once, at type initialization, with a salt built
 * from a fixed string. Each query method puts a new connection into the shared static field and
 * opens it through OpenSQLConnection. It then runs one command inside using blocks, so the
 * connection is disposed afterwards, and logs the connection state to the console.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using PlayLauncher.DataStructures;

namespace PlayLauncher.Utilities
{
	public class GTPDBSRV1_Operations
	{
		public static String ErrorMessage { get; set; }

		/// <summary>
		/// Splitting on '!' gives three parts, the last one empty because of the trailing '!', and
		/// only the first two are used. Each of those loses its first character, which is replaced
		/// by 'k' and 'c' respectively. The salt is the 'k' part followed by the 'c' part.
		/// </summary>
		private static string sbase = "Example!Placeholder!";
		private static string[] sb1 = sbase.Split('!');
		private static string sb2 = string.Format("{0}{1}", 'k'.ToString(), sb1[0].Substring(1, sb1[0].Length - 1));
		private static string sb3 = string.Format("{1}{0}", sb1[1].Substring(1, sb1[1].Length - 1), 'c'.ToString());
		private static string salt = string.Format("{1}{0}", sb3, sb2);
		public static string Salt { get { return salt; } set { salt = value; } }
		/// <summary>
		/// Static fields initialize in declaration order, so salt must stay above these Decrypt
		/// calls. Changing Salt later does not decrypt these values again, and a failed decrypt
		/// leaves an empty string.
		/// </summary>
		private static string _SRVDC = Security.Decrypt("ccih5;=[o]njot9Ti~Y", salt);

		private static String _DBDC = Security.Decrypt("zz{TRVAAR5}pnl^\0V|^N^M]", salt);
		private static String _UDC = Security.Decrypt("nXXJ]_=TWW\\ae", salt);
		private static String _PDC = Security.Decrypt("VogJ3fgb}Y[,[", salt);


		/// <summary>
		/// This string is built once from the decrypted values and is used only by the announcement
		/// query, with encryption on and up to three reconnect attempts five seconds apart.
		/// </summary>
		private static String _SQL_Connection_String = String.Format("Server={0}; Database={1}; UID={2}; Pwd={3};Encrypt=True; TrustServerCertificate=False; ConnectRetryCount=3; ConnectRetryInterval=5; Connection Timeout=15;", _SRVDC, _DBDC, _UDC, _PDC);
		private static String _FQTableName = "PartRequests.FreightQuotes";
		private static Int32 _Timeout = 30;
		private static String _Pooling = "false";
		private static Int32 _repeatTime = 3000;
		private static Boolean _debugBeep = true;

		private static SqlConnection sqlConnection = new SqlConnection();

		private static Boolean ShowConsoleMessages = false;

		private static Boolean OpenSQLConnection(SqlConnection connection)
		{
			try
			{
				connection.Open();
				return true;
			}
			catch (SqlException SQLException)
			{
				// Only error numbers 0, 1042 and 1045 print a message. Any other SqlException
				// returns false silently, and exceptions of other types propagate to the caller.
				switch (SQLException.Number)
				{
					case 0:
						Console.WriteLine(String.Format("Error {0} - Cannot connect to Server: {1}.", SQLException.Number, _SRVDC));
						break;
					case 1042:
						Console.WriteLine(String.Format("Error {0} - Cannot connect to Host.", SQLException.Number));
						break;
					case 1045:
						Console.WriteLine(String.Format("Error {0} - Invalid Username or Password.", SQLException.Number));
						break;
				}
				return false;
			}//End of Try Catch
		}

		private static Boolean CloseSQLConnection(SqlConnection connection)
		{
			try
			{
				Console.WriteLine("SQL Connection Closing");
				connection.Close();
				return true;
			}
			catch (SqlException sqle)
			{
				MessageBox.Show(sqle.Message);
				return false;
			}
		}

		internal static List<AnnouncementData> GetAnnouncementDataFromDatabase(String tablename)
		{
			List<AnnouncementData> announcementData = new List<AnnouncementData>();

			try
			{
				sqlConnection = new SqlConnection(_SQL_Connection_String);

				if (OpenSQLConnection(sqlConnection))
				{
					using (sqlConnection)
					{
						// Closing brackets in the table name are doubled so it stays one bracketed
						// identifier, e.g. a]b becomes [a]]b].
						using (SqlCommand command = new SqlCommand(String.Format("SELECT * FROM [{0}].[dbo].[{1}] ORDER BY [SortOrder]", _DBDC, tablename.Replace("]", "]]")), sqlConnection))
						{
							using (SqlDataReader reader = command.ExecuteReader())
							{
								if (reader != null)
								{
									while (reader.Read())
									{
										AnnouncementData ad = new AnnouncementData();
										ad.AnnouncementID = reader["AnnouncementID"].ToString().Trim();
										// A non-numeric SortOrder throws here, and the outer catch
										// then discards every row read so far by returning null.
										ad.SortOrder = (System.Convert.ToInt32(reader["SortOrder"].ToString().Trim()));
										ad.Date = StringUtilities.ConvertStringToDateTime(reader["Date"].ToString().Trim()).Date.ToShortDateString();
										ad.Title = StringUtilities.SafeReplace(reader["Title"].ToString().Trim(), "`", "'", true);
										// Content, unlike the other columns, is not trimmed before
										// backticks become apostrophes and the text is
										// deserialized.
										ad.ContentFD = ad.DeSerializeFD(StringUtilities.SafeReplace(reader["Content"].ToString(), "`", "'", true));
										announcementData.Add(ad);
									}
								}
							}
						}
					}
				}
				// After the using block disposes the connection, this normally reports Closed. It
				// also reports Closed when opening failed, in which case an empty list is
				// returned.
				if (sqlConnection.State == ConnectionState.Closed)
					Console.WriteLine("GetAnnouncementDataFromDatabase > Connection Closed");
				else if (sqlConnection.State == ConnectionState.Open)
					Console.WriteLine("GetAnnouncementDataFromDatabase > Connection Open");
			}
			catch
			{
				Console.WriteLine("Error in function GetAnnouncementDataFromDatabase");
				return null;
			}

			return announcementData;
		}

		public static DateTime GetSQLServerTime()
		{
			DateTime sqlDate;
			sqlDate = default(DateTime);
			// Unlike the announcement string, this one uses a 30-second timeout, disables pooling
			// and sets no encryption option.
			String connectionString = String.Format("Server={0};Database={1};User ID={2};Password={3};Trusted_Connection=No; Connection Timeout={4}; Pooling={5};", _SRVDC, _DBDC, _UDC, _PDC, _Timeout, _Pooling);

			sqlConnection = new SqlConnection(connectionString);

			if (OpenSQLConnection(sqlConnection))
			{
				using (sqlConnection)
				{
					using (SqlCommand command = new SqlCommand("SELECT SYSDATETIME()", sqlConnection))
					{

						// Nothing in this method catches exceptions, so a failed query reaches the
						// caller, while a failed open returns the default DateTime.
						sqlDate = (DateTime)command.ExecuteScalar();
					}//End of SqlCommand Using Statement
				}//End of SqlConnection Using Statement
			}//End of SQLConnection If Statement
			if (sqlConnection.State == ConnectionState.Closed)
				Console.WriteLine("SQL Connection Closed");
			else if (sqlConnection.State == ConnectionState.Open)
				Console.WriteLine("SQL Connection Open");

			return sqlDate;
		}//function GetSQLServerTime
	}
}
