/*
 * Archives every order matched by the injected filter, together with addresses no longer used by
 * any unarchived order. Inside one database transaction it creates an archive process per order,
 * zips technical data, flags the orders and then the addresses, and reports both counts. Any
 * failure rolls back and rethrows. The order matters: the first two steps select orders still
 * flagged archiviert=0, and the address update skips any address that an unarchived order still
 * references.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Auftragsliste
{
	internal class AufträgeUndAdressenArchivieren
	{
		private readonly IDbConnector connector;
		private readonly Func<ITechnischeDatenVerifier> technischeDatenVerifier;
		private readonly ITechnischeDatenProgramme technischeDatenProgramme;
		private readonly IAuftragsfilterChangePermission permission;
		private readonly IQueryWhere filter;
		private readonly IAuftragsfilterUserCommunication kommunkation;

		public AufträgeUndAdressenArchivieren(IDbConnector connector, Func<ITechnischeDatenVerifier> technischeDatenVerifier, 
			ITechnischeDatenProgramme technischeDatenProgramme, IAuftragsfilterChangePermission permission, IQueryWhere filter,
			IAuftragsfilterUserCommunication kommunkation)
		{
			this.technischeDatenVerifier = technischeDatenVerifier;
			this.technischeDatenProgramme = technischeDatenProgramme;
			this.permission = permission;
			this.filter = filter;
			this.kommunkation = kommunkation;
			this.connector = connector;
		}

		/// <summary>
		/// Both the archiving licence and save permission are required; otherwise the user is only
		/// told that permission is missing.
		/// </summary>
		public void ArchiviereAlleAufträgeUndDerenAdressen()
		{
			var speichernErlaubt = permission.IsSpeichernErlaubt();
			if (permission.IsArchivierenLizenziert() && speichernErlaubt)
			{
				connector.BeginTransaction();
				try
				{
					// The filter text is built once and reused by every step.
					var where = filter.GetWhere();
					SetzeArchiviertVorgang(where);
					ZipTechnischeDaten(where);
					var aufträgeAnzahl = SetzeAufträgeArchiviert(where);
					var adressenAnzahl = SetzeAdressenArchiviert(where);
					connector.CommitTransaction();
					kommunkation.UserInfoAufträgeAdressenArchiviert(aufträgeAnzahl, adressenAnzahl);
				}
				catch
				{
					// Rolls back and rethrows, so the caller sees the error and no success message
					// is shown.
					connector.RollbackTransaction();
					throw;
				}
			}
			else
			{
				kommunkation.UserInfoMissingPermission();
			}
		}

		private int SetzeAdressenArchiviert(string where)
		{
			// Removes the literal text where GBAuftrag.archiviert=0 from the filter, because the
			// statement brings its own WHERE and appends the filter after and.
			var nurWO = where.Replace("where GBAuftrag.archiviert=0", "");
			// Archives addresses that are not permanent and not yet archived, are linked to a
			// filtered order, and are linked to no order still unarchived. The timestamp is the
			// current Central European time cut to whole seconds.
			var sqlAdressen = @"
update GBAdresse
set archiviert=1, Datum_archiviert=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
from GBAdresse
join GBAuftragAdresse on GBAdresse.ID=GBAuftragAdresse.#Adresse
join GBAuftrag on GBAuftrag.id=GBAuftragAdresse.#Auftrag
where
	GBAdresse.dauernd=0
	and
	GBAdresse.archiviert=0
	and
	GBAdresse.ID not in (
		select #Adresse
		from GBAuftragAdresse
		join GBAuftrag on #Auftrag=GBAuftrag.ID
		where GBAuftrag.Archiviert=0
	)
	and
	" + nurWO + @"
";
			return connector.ExecuteNonQuery(sqlAdressen);
		}

		private int SetzeAufträgeArchiviert(string where)
		{
			// Only orders not yet archived are updated, so a second run over the same filter
			// updates none of them.
			var sqlAufträge = "update GBAuftrag set archiviert=1 where archiviert=0 and " + where;
			return connector.ExecuteNonQuery(sqlAufträge);
		}

		private void ZipTechnischeDaten(string where)
		{
			// Zipping happens only when AutoZip is set, and the verifier factory is called once
			// per run.
			if (technischeDatenProgramme.AutoZip)
			{
				using (var dt = GetTechnikPfadeDataTable(where))
				{
					var verifier = technischeDatenVerifier();
					var techDaten = new TechnischeDaten(technischeDatenProgramme, verifier);
					foreach (DataRow row in dt.Rows)
					{
						// Column 0 is the order ID from the select.
						int auftragsID = (int)row[0];
						Compress(techDaten, auftragsID);
					}
				}
			}
		}

	    private static void Compress(TechnischeDaten techData, int auftragsId)
	    {
	        // Each order's technical data is compressed with the suffix _gbtb.zip.
	        techData.Compress(auftragsId, "_gbtb.zip");
	    }

	    private DataTable GetTechnikPfadeDataTable(string where)
		{
			string sqlTechnikPfad = "select ID, TechnikPfad from GBAuftrag where archiviert=0 and " + where;
			// The adapter is disposed here, while the caller disposes the returned table.
			using (OleDbDataAdapter Adap = connector.CreateDataAdapter(sqlTechnikPfad))
			{
				DataTable dt = new DataTable();
				Adap.Fill(dt);
				return dt;
			}
		}

		private void SetzeArchiviertVorgang(string where)
		{
			// Archive processes are created only when an archive process type is configured, that
			// is, when its ID is positive.
			if (GEObüroMain.GBEinstellungen.VorgangsartArchivieren.ID > 0)
			{
				using (var dt = GetNichtArchivierteAufträgeDataTable(where))
				{
					foreach (DataRow row in dt.Rows)
					{
						CreateArchivVorgang((int)row[0]);
					}
				}
			}
		}

		private static void CreateArchivVorgang(int auftragsID)
		{
			// Creates the process for the given order with an empty text.
			GEObüroMain.GBEinstellungen.VorgangsartArchivieren.SetVorgang(auftragsID, string.Empty);
		}

		private DataTable GetNichtArchivierteAufträgeDataTable(string where)
		{
			string sqlArchivierteAufträge = "select ID from GBAuftrag where archiviert=0 and " + where;
			using (OleDbDataAdapter Adap = connector.CreateDataAdapter(sqlArchivierteAufträge))
			{
				DataTable dt = new DataTable();
				Adap.Fill(dt);
				return dt;
			}
		}
	}
}
