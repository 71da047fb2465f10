/*
 * Loads a user's profiles from a SQLite database and deletes single profiles. Constructing a User
 * runs GetProfileList at once, using the connection string from UserInfo, and caches the table (or
 * null) that ProfileList, MWProfiles and DefaultProfile then read. Profile.Remove instead takes
 * its connection string per call and deletes by user code and profile id together.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace FT.TradingBL
{
    public class UserInfo
    {
        public string OCProfileDBConString
        {
            // ConnectionStrings returns null for a missing "OCProfileDB" entry, so reading
            // ConnectionString then throws NullReferenceException.
            get { return ConfigurationManager.ConnectionStrings["OCProfileDB"].ConnectionString; }
        }
    }

    public class User
    {
        #region private variables

        private string strUserCode = string.Empty;
        private DataTable dtProfileList = null;
        private UserInfo objUserInfo = new UserInfo();

        #endregion

        public User(string strUserCode)
        {
            this.strUserCode = strUserCode;
            // objUserInfo is set by its field initializer before this body runs, so GetProfileList
            // can already read UserInfo; any query failure escapes the constructor as the wrapped
            // exception.
            dtProfileList = GetProfileList();
        }

        #region Properties

        public string UserCode
        {
            get { return strUserCode; }
        }

        public UserInfo UserInfo
        {
            get { return objUserInfo; }
        }

        public DataTable ProfileList
        {
            get { return dtProfileList; }
            // Replacing the table also changes what MWProfiles and DefaultProfile see, since all
            // three share dtProfileList.
            set { dtProfileList = value; }
        }

        //the market watch profiles: the user's profile list
        public DataTable MWProfiles
        {
            get { return dtProfileList; }
        }

        #endregion

        #region Public Methods

        //the user's profiles, null when the user has none
        public DataTable GetProfileList()
        {
            try
            {
                DataTable dtProfiles = new DataTable();
                using (SqliteConnection objCon = new SqliteConnection(UserInfo.OCProfileDBConString))
                {
                    // Fill opens and closes a closed connection itself, so no Open call is needed
                    // here; the parameter keeps the user code out of the SQL text.
                    SqliteDataAdapter objAdapter = new SqliteDataAdapter("SELECT ProfileId, ProfileName, TemplateName, IsDefault FROM Profiles WHERE UserCode = @UserCode", objCon);
                    objAdapter.SelectCommand.Parameters.AddWithValue("@UserCode", strUserCode);
                    objAdapter.Fill(dtProfiles);
                }
                // An empty result becomes null, so callers must test for null rather than for zero
                // rows.
                return dtProfiles.Rows.Count > 0 ? dtProfiles : null;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with this label, the original kept as InnerException.
                throw new Exception("User GetProfileList", ex);
            }
        }

        //the default profile: its id at [0], its name at [1]
        public string[] DefaultProfile()
        {
            if (dtProfileList != null)
            {
                foreach (DataRow drProfile in dtProfileList.Rows)
                {
                    // The first row whose IsDefault is 1 wins: with rows flagged 0, 1, 1 the
                    // second row is returned.
                    if (Convert.ToInt32(drProfile["IsDefault"]) == 1)
                    {
                        return new string[] { drProfile["ProfileId"].ToString(), drProfile["ProfileName"].ToString() };
                    }
                }
            }
            // Two empty strings when there is no list or no default row, so callers can index [0]
            // and [1] without a null check.
            return new string[] { string.Empty, string.Empty };
        }

        #endregion
    }

    public class Profile
    {
        #region private variables

        private string strUserCode = string.Empty;
        private string strProfileId = string.Empty;

        #endregion

        /// <summary>
        /// Leaves user code and profile id empty until they are set through the properties, which
        /// Remove needs.
        /// </summary>
        public Profile()
        {
        }

        public Profile(string strConString, string strProfileId, string strProfileName, string strUserCode)
        {
            this.strProfileId = strProfileId;
            this.strUserCode = strUserCode;
        }

        #region Properties

        public string UserCode
        {
            get { return strUserCode; }
            set { strUserCode = value; }
        }

        public string ProfileId
        {
            get { return strProfileId; }
            set { strProfileId = value; }
        }

        #endregion

        #region Public Methods

        //deletes this profile of this user: 0 when it was deleted, else 1
        public int Remove(string strConString)
        {
            try
            {
                using (SqliteConnection objCon = new SqliteConnection(strConString))
                {
                    SqliteCommand objCmd = new SqliteCommand("DELETE FROM Profiles WHERE UserCode = @UserCode AND ProfileId = @ProfileId", objCon);
                    objCmd.Parameters.AddWithValue("@UserCode", strUserCode);
                    objCmd.Parameters.AddWithValue("@ProfileId", strProfileId);
                    objCon.Open();
                    // The affected-row count becomes a status: one row deleted gives 0, no
                    // matching row gives 1.
                    return objCmd.ExecuteNonQuery() > 0 ? 0 : 1;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Profile Remove", ex);
            }
        }

        #endregion
    }
}
