/*
 * Archives every order matched by a filter, together with addresses no longer linked to any active
 * order, inside one database transaction. After the license and save-permission checks, the
 * filter's where text drives four steps in a fixed order. An archive process entry is created per
 * unarchived order, each order's technical data may be compressed, the orders are flagged, and
 * finally the addresses are flagged. The first two steps select orders with archiviert=0, so they
 * must run before the orders are flagged, and the address step depends on the orders already being
 * flagged. The counts are shown only after a commit.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
namespace VELVORA.GEObüro.Auftragsliste
{

    internal class AufträgeUndAdressenArchivieren
    {
        private readonly IDbConnector connector;
        /// <summary>
        /// This factory is invoked once per archive run inside ZipTechnischeDaten.
        /// </summary>
        private readonly Func<ITechnischeDatenVerifier> technischeDatenVerifier;
        private readonly ITechnischeDatenProgramme technischeDatenProgramme;
        private readonly IAuftragsfilterChangePermission permission;
        private readonly IQueryWhere filter;
        private readonly IAuftragsfilterUserCommunication kommunkation;

        public AufträgeUndAdressenArchivieren(IDbConnector connector, 
            Func<ITechnischeDatenVerifier> technischeDatenVerifier, 
            ITechnischeDatenProgramme technischeDatenProgramme, 
            IAuftragsfilterChangePermission permission, 
            IQueryWhere filter,
            IAuftragsfilterUserCommunication kommunkation)
        {
            this.technischeDatenVerifier = technischeDatenVerifier;
            this.technischeDatenProgramme = technischeDatenProgramme;
            this.permission = permission;
            this.filter = filter;
            this.kommunkation = kommunkation;
            this.connector = connector;
        }

        public void ArchiviereAlleAufträgeUndDerenAdressen()
        {
            // Save permission is queried before the combined check, so it is asked even when
            // archiving is not licensed. If either check fails, the missing-permission message
            // appears.
            var isSpeichernErlaubt = permission.IsSpeichernErlaubt();
            if (permission.IsArchivierenLizenziert() && isSpeichernErlaubt)
            {
                connector.BeginTransaction();
                try
                {
                    // The where text is fetched once and passed unchanged to every step.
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
                    // If any step fails, the database changes are rolled back and the exception is
                    // rethrown, so no success message appears.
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
            // The address statement already has its own where clause and appends the filter after
            // "and", so any "where GBAuftrag.archiviert=0" text inside the filter is removed.
            var sqlWhere = where.Replace("where GBAuftrag.archiviert=0", "");
            // Only unarchived addresses with dauernd=0 that are linked to a matched order qualify,
            // and any address still linked to an order with Archiviert=0 is skipped. Because the
            // matched orders were flagged just before, their addresses pass that test unless
            // another active order uses them. Datum_archiviert gets the current Central European
            // time, truncated to whole seconds.
            var sqlCommandText = @"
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
	" + sqlWhere + @"
";

            // The value ExecuteNonQuery reports is passed on as the address count for the final
            // message.
            var adressenAnzahl = connector.ExecuteNonQuery(sqlCommandText);

            return adressenAnzahl;
        }

        private int SetzeAufträgeArchiviert(string where)
        {
            // The archiviert=0 test keeps already archived orders out of the count.
            var sqlCommandText = "update GBAuftrag set archiviert=1 where archiviert=0 and " + where;

            var aufträgeAnzahl = connector.ExecuteNonQuery(sqlCommandText);

            return aufträgeAnzahl;
        }

        private void ZipTechnischeDaten(string where)
        {
            // Compression happens only when AutoZip is enabled; otherwise the technical data is
            // left untouched.
            if (technischeDatenProgramme.AutoZip)
            {
                var dataTable = GetTechnikPfadeDataTable(where);

                var technischeDatenVerifier = this.technischeDatenVerifier.Invoke();
                var techData = new TechnischeDaten(technischeDatenProgramme, technischeDatenVerifier);
                foreach (DataRow row in dataTable.Rows)
                {
                    // Column 0 holds the order ID, and each order's data is compressed under the
                    // name "_gbtb.zip".
                    var id = (int)row[0];
                    Compress(techData, id);
                }
            }
        }

        private static void Compress(TechnischeDaten techData, int auftragsId)
        {
            techData.Compress(auftragsId, "_gbtb.zip");
        }

        private DataTable GetTechnikPfadeDataTable(string where)
        {
            var select = "select ID, TechnikPfad from GBAuftrag where archiviert=0 and " + where;
            using (var adapter = connector.CreateDataAdapter(select))
            {
                var dataTable = new DataTable();
                adapter.Fill(dataTable);
                
                return dataTable;
            }
        }

        private void SetzeArchiviertVorgang(string where)
        {
            // Archive process entries are created only when an archive process type is configured,
            // that is, when its ID is above zero.
            if (GEObüroMain.GBEinstellungen.VorgangsartArchivieren.ID > 0)
            {
                var dataTable = GetNichtArchivierteAufträgeDataTable(where);
                foreach (DataRow row in dataTable.Rows)
                {
                    CreateArchivVorgang((int)row[0]);
                }
            }
        }

        private static void CreateArchivVorgang(int auftragsID)
        {
            GEObüroMain.GBEinstellungen.VorgangsartArchivieren.SetVorgang(auftragsID, string.Empty);
        }

        private DataTable GetNichtArchivierteAufträgeDataTable(string where)
        {
            string select = "select ID from GBAuftrag where archiviert=0 and " + where;
            using (var adapter = connector.CreateDataAdapter(select))
            {
                var dataTable = new DataTable();
                adapter.Fill(dataTable);

                return dataTable;
            }
        }
    }
}
