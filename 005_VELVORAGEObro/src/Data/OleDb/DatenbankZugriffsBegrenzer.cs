using System;
using System.Collections.Generic;
using System.Data.OleDb;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Data;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Data.OleDb
{
	/// <summary>
	/// Limits the computers that work on the database to the access licences (Zugriffslizenzen) of the
	/// licence. The computers connected to the database are read as the licence manager reads them; when
	/// those other than this one already take every access licence, the user is told, the licence page is
	/// shown and the start ends with an exception.
	/// </summary>
	public class DatenbankZugriffsBegrenzer
	{
		private readonly ILizenzManager lizenzManager;
		private readonly IDbConnector connector;
		private readonly Lazy<IUserCommunicator> userCommunicator;
		private readonly Action zeigeLizenz;

		public DatenbankZugriffsBegrenzer(ILizenzManager lizenzManager, IDbConnector connector, Lazy<IUserCommunicator> userCommunicator, Action zeigeLizenz)
		{
			this.lizenzManager = lizenzManager;
			this.connector = connector;
			this.userCommunicator = userCommunicator;
			this.zeigeLizenz = zeigeLizenz;
		}

		public void Verify()
		{
			if (ExistFreieZugriffslizenz())
				return;

			userCommunicator.Value.Error(ML.ml.ml_string(1695, "Lizenz"), ML.ml.ml_string(2662, "keine freie Zugriffslizenz gefunden"));
			zeigeLizenz();
			throw new ApplicationException("Bitte starten Sie GEObüro erneut, um die Lizenz einzuspielen.");
		}

		/// <summary>
		/// Free when the licence has more access licences than there are other computers connected (one
		/// entry of this computer is left out of the count).
		/// </summary>
		private bool ExistFreieZugriffslizenz()
		{
			List<string> clients = ReadClientList();
			clients.Remove(FormatClientName(new SystemInfo().GetClientName()));

			return lizenzManager.AnzahlZugriffsLizenzen > clients.Count;
		}

		private List<string> ReadClientList()
		{
			var clients = new List<string>();
			string qry = "/* DatenbankZugriffsBegrenzer->ReadClientList */\r\n" + VELVORA.GEObüro.Data.Queries.Database.SelectComputerList;

			using (OleDbCommand command = connector.CreateCommand(qry))
			using (OleDbDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
					clients.Add(FormatClientName(reader.GetString(1)));
			}

			return clients;
		}

		private static string FormatClientName(string clientName)
		{
			return clientName.ToUpper().Trim();
		}
	}
}
