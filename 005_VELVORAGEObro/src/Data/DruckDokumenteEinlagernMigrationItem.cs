/*
 * Moves print documents from the print directory into document storage. ProcessKonfiguration reads
 * the Druckpfad setting. ProcessMigration then queries documents in the print list that have no
 * stored content, and stores each one whose file exists under the print path with status Aktiv,
 * while GBForm.UserID is temporarily 0.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	public class DruckDokumenteEinlagernMigrationItem : GEObüroEinstellungenMigrationsItem
	{
		private string druckPfadAusEinstellungen;

		public DruckDokumenteEinlagernMigrationItem(Guid guid)
			: base(guid, "Einlagern der Dokumente im Druckverzeichnis.")
		{
		}

		protected override void ProcessKonfiguration(XDocument doc)
		{
			base.ProcessKonfiguration(doc);

			var druckPfadGivenSettings = GetRootElement(doc)
				.Elements()
				.Where(item => item.Name == "Druckpfad")
				.ToList();

			// The setting is taken only when exactly one Druckpfad element exists; otherwise the
			// field stays null.
			if (druckPfadGivenSettings.Count == 1)
			{
				druckPfadAusEinstellungen = druckPfadGivenSettings[0].Value;
			}
		}

		protected override void ProcessMigration()
		{
			base.ProcessMigration();

			// Datei joins the ID and Dokumenttyp: ID 42 with type ".pdf" gives "42.pdf", the file
			// name looked for on disk.
			string sql = @"
select DISTINCT gbdokument.id, convert(varchar, gbdokument.id)+Dokumenttyp Datei
from gbdruckliste 
join gbdokument on gbdruckliste.#dokument=gbdokument.id
WHERE gbdokument.id NOT IN (select #dokument FROM DokumentIdsWhereFsDatenExistView);
";
			using var missingDokumentIds = new DataTable();
			// A CommandTimeout of 0 lets this select run without a time limit.
			using (var adapter = GBDB.Instance.CreateDataAdapter(sql, (a) => a.SelectCommand.CommandTimeout = 0, null))
			{
				adapter.Fill(missingDokumentIds);
			}

			string druckpfad = GEObüroMain.GBEinstellungen.BuildPath(druckPfadAusEinstellungen, "Druck");

			// The previous user ID is restored in finally, even if an insert throws.
			int userID = GBForm.UserID;
			try
			{
				GBForm.UserID = 0;

				foreach (DataRow dataRow in missingDokumentIds.Rows)
				{
					var path = Path.Combine(druckpfad, dataRow["Datei"].ToString());
					// Documents without a matching file are skipped without notice.
					if (File.Exists(path))
					{
						Dokumente.DokumentenManagement.Instance.DokumentAblage.InsertDokumentContent((int)dataRow["ID"], path, "Migration", DokumentStatus.Aktiv);
					}
				}
			}
			finally
			{
				GBForm.UserID = userID;
			}
		}
	}
}
