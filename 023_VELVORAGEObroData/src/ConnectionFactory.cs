using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;

namespace VELVORA.GEObüro.Data
{
    public class ConnectionFactory
    {
        /// <summary>
        /// Static, so the most recently constructed factory sets it for all instances.
        /// </summary>
        public static bool IsAzureConnection { get; private set; } = false; //use for make a better error message
        public GbConnectionStringBuilder ConnectionStringBuilder { get; }

        private readonly ConnectionVerifier connectionVerifier;
        private readonly bool isMasterUdl;
        private readonly string language;
        //total connection time for 100 connections from about 320 seconds to under 100 seconds
        //attention: not case dependent
        private bool? existPasswordInConnectionStringCached = null; 

        public ConnectionFactory(GbConnectionStringBuilder connectionStringBuilder, string language, ConnectionVerifier connectionVerifier, bool isMasterUdl)
        {
            ConnectionStringBuilder = connectionStringBuilder;
            this.connectionVerifier = connectionVerifier;
            this.isMasterUdl = isMasterUdl;
            this.language = language;
            IsAzureConnection = ConnectionStringBuilder.IsVelvoraAzureConnectionActive;
        }

        /// <summary>
        /// Can return null when every attempted login is rejected for authorization.
        /// </summary>
        public OleDbConnection CreateNewConnection()
        {
            OleDbConnection conn = CreateConnection();

            this.connectionVerifier.Verify(conn);
            conn.SetLanguage(this.language);

            return conn;
        }

        private OleDbConnection CreateConnection()
        {
            // A per-user login is used only without a master UDL and when the connection string
            // holds no password.
            if (!isMasterUdl && !ExistPasswortInConnectionString())
            {
                return CreateConnectionByUsers();
            }

            return CreateConnectionByConnectionString();
        }

        private OleDbConnection CreateConnectionByConnectionString()
        {
            var connString = ConnectionStringBuilder.ConnectionString;
            return CreateConnection(connString);
        }

        /// <summary>
        /// Cached per factory after the first check, so later changes to the connection string are
        /// not seen here.
        /// </summary>
        private bool ExistPasswortInConnectionString()
        {
            if(existPasswordInConnectionStringCached.HasValue)
            {
                return existPasswordInConnectionStringCached.Value;
            }

            var connString = ConnectionStringBuilder.ConnectionString;
            existPasswordInConnectionStringCached = GbConnectionStringBuilder.ExistPasswordInConnectionString(connString);
            return existPasswordInConnectionStringCached.Value;
        }

        /// <summary>
        /// Tries the user, install, old-password and configured strings in turn. If a fallback
        /// succeeds, the password is set and the user ensured before reconnecting with the user
        /// string; that last attempt can still give null.
        /// </summary>
        private OleDbConnection CreateConnectionByUsers()
        {
            var conn = CreateConnection(ConnectionStringBuilder.CreateGEObüroUserString());
            if (conn is null)
            {
                conn = CreateConnection(ConnectionStringBuilder.CreateGEObüroUserInstallString());
                if(conn is null)
                {
                    conn = CreateConnection(ConnectionStringBuilder.CreateGEObüroUserOldPwString());
                }

                if (conn is null)
                {
                    conn = CreateConnection(ConnectionStringBuilder.ConnectionString);
                }

                if (conn != null)
                {
                    SetLizenzPasswordOrNewPassword(conn);
                    ResetUser(conn);
                    conn.Close();
                    conn = CreateConnection(ConnectionStringBuilder.CreateGEObüroUserString());
                }
            }
            return conn;
        }

        /// <summary>
        /// old_password is added only when the connection runs as the user being changed and its
        /// password is known; otherwise the statement runs without it.
        /// </summary>
        public void ChangePasswordInAzureSql(OleDbConnection con, string newPassword = null)
        {
            string oldConnectionstring = con.ConnectionString;
            string oldConnectionUserId = ConnectionStringBuilder.GetUserId(oldConnectionstring);
            string oldConnectionPassword = ConnectionStringBuilder.GetPassword(oldConnectionstring);
            string newPasswordToUse = newPassword ?? ConnectionStringBuilder.PW;

            //see https://learn.microsoft.com/en-gb/sql/relational-databases/security/authentication-access/alter-login-transact-sql?view=sql-server-ver16
            string isOldPwNecessaryForNewPassword = $"alter user {QuoteIdentifier(ConnectionStringBuilder.UserId)} with password=N'{QuoteLiteral(newPasswordToUse)}'"; //assume pw must be changed, maybe pw or userid in connection way wrong
            if(ConnectionWurdeMitSelbenBenutzerAufgebaut(oldConnectionUserId) && ImConnectionStringWurdeEinPasswortDefiniert(oldConnectionPassword))
            {
                isOldPwNecessaryForNewPassword += $" old_password='{QuoteLiteral(oldConnectionPassword)}'";
            }

            Execute(con, isOldPwNecessaryForNewPassword);
        }

        private bool ImConnectionStringWurdeEinPasswortDefiniert(string connectionPassword)
        {
            return !string.IsNullOrEmpty(connectionPassword);
        }

        private bool ConnectionWurdeMitSelbenBenutzerAufgebaut(string connectionUserId)
        {
            return connectionUserId == ConnectionStringBuilder.UserId;
        }

        public void SetLizenzPasswordOrNewPassword(OleDbConnection connection, string newPassword = null)
        {
            if (GbConnectionStringBuilder.IsAzureConnection(connection.ConnectionString))
            {
                ChangePasswordInAzureSql(connection, newPassword);
            }
            else
            {
                CreateOrAlterLoginForSqlServer(connection, newPassword);
            }
        }

        /// <summary>
        /// Does nothing on Azure. Errors from creating the user propagate, but any error from
        /// adding sysadmin is swallowed.
        /// </summary>
        public void ResetUser(OleDbConnection connection)
        {
            if (GbConnectionStringBuilder.IsAzureConnection(connection.ConnectionString))
            {
                return;
            }

            CreateUserForSqlServer(connection);
            try
            {
                SetAdminToLoginForSqlServer(connection);
            }
            catch (System.Exception)
            {
                //meistens "benutzer bereits zugeordnet"                  
            }
        }

        private void CreateOrAlterLoginForSqlServer(OleDbConnection connection, string newPassword = null)
        {
            string password = QuoteLiteral(newPassword ?? ConnectionStringBuilder.PW);
            string userId = QuoteIdentifier(ConnectionStringBuilder.UserId);

            // Creates the login if it is missing, else resets its password; policy and expiration
            // checks are switched off for the login.
            string createOrAlterLogin = $@"
if not exists (select * from sys.syslogins where name = '{QuoteLiteral(ConnectionStringBuilder.UserId)}') 
	create login {userId} with password=N'{password}', check_expiration=off, check_policy=off
else
	alter login {userId} with password=N'{password}', check_expiration=off, check_policy=off;
";
            Execute(connection, createOrAlterLogin);
        }

        private void Execute(OleDbConnection connection, string createOrAlterLogin)
        {
            using (var cmdCreateOrAlterLogin = new OleDbCommand(createOrAlterLogin, connection))
            {
                cmdCreateOrAlterLogin.ExecuteNonQuery();
            }
        }

        private void SetAdminToLoginForSqlServer(OleDbConnection connection)
        {
            string userId = QuoteLiteral(ConnectionStringBuilder.UserId);
            var admin = $@"
if not exists(
	select * from sys.server_role_members as rm
	join sys.server_principals as dbpDBO on rm.role_principal_id = dbpDBO.principal_id and dbpDBO.name = 'sysadmin'
	join sys.server_principals as dbpGB on rm.member_principal_id = dbpGB.principal_id and dbpGB.name = '{userId}'
)
begin
	exec sp_addsrvrolemember '{userId}', 'sysadmin';
end	
			";
            Execute(connection, admin);

        }

        public void CreateUserForSqlServer(OleDbConnection connection)
        {
            string userId = QuoteIdentifier(ConnectionStringBuilder.UserId);
            string createOrAlterUser = $@"
If not exists(select * from sys.database_principals where name = '{QuoteLiteral(ConnectionStringBuilder.UserId)}') 
begin
	create user {userId} for login {userId} with default_schema=dbo;
end
";
            Execute(connection, createOrAlterUser);
        }

        /// <summary>
        /// Doubles single quotes for use inside '...', e.g. O'Brien becomes O''Brien; null stays
        /// null.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Wraps in brackets and doubles ']', e.g. a]b becomes [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string value)
        {
            return "[" + value?.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Only this error code yields null so callers can try the next login; every other
        /// OleDbException propagates.
        /// </summary>
        private OleDbConnection CreateConnection(string connectionString)
        {
            OleDbConnection conn = null;
             
            try
            {
                conn = new OleDbConnection(connectionString);
                conn.Open();
            }
            catch (OleDbException ex)
            {
                if (ex.ErrorCode == -2147217843) //Invalid-Authorisationsspezifikation
                {
                    conn = null;
                }
                else
                {
                    throw;
                }
            }

            return conn;
        }
    }
}
