/*
 * Warns the current user at most once per day when the connected SQL Server is version 2014 or
 * older. Verify checks the server version, then reads the user's last warning time from
 * GBBenutzer. Only when none is stored or it lies before today does it show the message and then
 * write the current time back, so the next check that day stays silent.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using System;
using System.ComponentModel;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	public class Sql2014Warning
	{
		private readonly IDbConnector connector;
		/// <summary>
		/// Lazy, so the communicator is created only when a warning is actually shown.
		/// </summary>
		private readonly Lazy<IUserCommunicator> userCommunicator;
		private readonly IGEObüroParameter parameter;

		public Sql2014Warning(IDbConnector connector, Lazy<IUserCommunicator> userCommunicator, IGEObüroParameter parameter)
        {
			this.userCommunicator = userCommunicator;
			this.parameter = parameter;
			this.connector = connector;
        }

		public void Verify()
		{
			var connection = connector.Connection;

			if (!ConnectionVerifier.IsMaxSQL2014(connection))
				return;

			var date = GetLastWarningDateFromUser();
			// A null date means the user was never warned and always leads to the warning. Because
			// the stored time is compared with midnight today, a warning shown earlier today is
			// not repeated.
			if (ExistWarningDate(date) && !IsLastWarningOlderToday(date))
				return;

			ShowWarning(connection);
			UpdateWarningDateForUser();
		}

		private bool ExistWarningDate(DateTime? date) => date != null;

		private bool IsLastWarningOlderToday(DateTime? date) => date < DateTime.Today;

		private DateTime? GetLastWarningDateFromUser()
		{
			var sql = string.Format("SELECT _Sql2014Warnung FROM GBBenutzer WHERE ID={0}", parameter.UserID);
			return connector.ExecuteScalar<DateTime?>(sql);
		}

		private void ShowWarning(OleDbConnection connection)
		{
			// The major version is turned into text through its TypeConverter for the message.
			var version = ConnectionVerifier.GetMajorServerVersion(connection);

			var converter = TypeDescriptor.GetConverter(version);
			var versionAsString = converter.ConvertToString(version);

			var text = "Sie nutzen momentan einen SQL-Server der Version " + versionAsString +
					"\r\nGEObüro wird ab der kommenden Version 5.7.0.0 diese Version des SQL-Servers nicht mehr unterstützen." +
					"\r\nSomit ist diese GEObüro-Version die letzte Version, die diesen SQL-Server noch unterstützt." +
					"\r\nIdealerweise nutzen Sie für GEObüro einen SQL-Server der Version 2019.";

			userCommunicator.Value.Warning("Update-Warnung", text);
		}

		private void UpdateWarningDateForUser()
		{
			// The stored time is the server's current time converted to Central European time and
			// cut to whole seconds by datetime2(0).
			var sql =
		   (@"
UPDATE GBBenutzer
SET _Sql2014Warnung=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + string.Format(@"
WHERE ID={0}
", parameter.UserID));

			connector.ExecuteNonQuery(sql);
		}
	}
}
