/*
 * Migration that adds ServiceBw Vorgangsart rows to GBVorgangsart. ProcessMigration runs three
 * groups against GBDB.Instance: one plain entry, a list of entries with Dokumentablage set, and
 * two entries that point to a follow-up Vorgangsart. Each group prepares one parameterized insert
 * and reuses it for every row. A row is inserted only if no GBVorgangsart has its ServiceBw tag
 * yet, so a rerun adds only the missing rows.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;


namespace VELVORA.GEObüro.Data
{
    public class ServiceBwVorgangsartenMigrationsItem : VELVORA.Core.Data.MigrationItem
    {
        /// <summary>
        /// Written as the #Vorgangsart#Folgevorgang value of both rows added by
        /// AddVorgangsartenMitFolgeVorgang.
        /// </summary>
        private const int VorgangsartAuftragFertig = 10;

        public ServiceBwVorgangsartenMigrationsItem(System.Guid guid)
            : base(guid, "Vorgangsarten hinzufügen")
        {
        }

        protected override void ProcessMigration()
        {
            // All three steps share this connector and run in sequence. No transaction is opened
            // here, so a failure in a later step leaves earlier inserts in place.
            IDbConnector connector = GBDB.Instance;
            AddVorgangsarten(connector);
            AddDokumentVorgangsarten(connector);
            AddVorgangsartenMitFolgeVorgang(connector);
        }

        private void AddVorgangsartenMitFolgeVorgang(IDbConnector connector)
        {
            var insert = CreateInsertMitFolgeVorgang();
            var vorgangsarten = new[]
            {
                (Kurzname: "ABLE", Name: "sAblehnung", ServiceTag: "Ablehnung", FolgeVorgang: VorgangsartAuftragFertig),
                (Kurzname: "ABBR", Name: "sAbbruch", ServiceTag: "Abbruch", FolgeVorgang: VorgangsartAuftragFertig)
            };
            ExecuteInsertMitFolgevorgang(connector, insert, vorgangsarten);
        }

        private string CreateInsertMitFolgeVorgang()
        {
            // The placeholders are positional: Kurzname, Name, ServiceBw and Folgevorgang, in that
            // order. They are followed by the fixed values Dokumentablage 1, gesperrt 0,
            // VorOrtTermin 0, and 1 for planbar, AuftragEditierbar and AdresseEditierbar.
            return @"
INSERT INTO [dbo].[GBVorgangsart]
           ([Kurzname]
           ,[Name]
					 ,ServiceBw
					 ,#Vorgangsart#Folgevorgang
           ,[Dokumentablage]
           ,[gesperrt]
           ,[VorOrtTermin]
           ,[planbar]
           ,[AuftragEditierbar]
           ,[AdresseEditierbar])
     VALUES (?,?,?,?,1,0,0,1,1,1);
";
        }

        private void ExecuteInsertMitFolgevorgang(IDbConnector connector, string insert,
            (string Kurzname, string Name, string ServiceTag, int FolgeVorgang)[] vorgangsarten)
        {
            using (var command = connector.CreateCommand(insert))
            {
                // Parameters bind in the order they are added, not the order their values are set
                // below, so the Add sequence must match the placeholder order in the insert.
                var paraKurzName = connector.CreateParameter("");
                var paraName = connector.CreateParameter("");
                var paraServiceTag = connector.CreateParameter("");
                var paraFolgevorgang = connector.CreateParameter(0);
                command.Parameters.Add(paraKurzName);
                command.Parameters.Add(paraName);
                command.Parameters.Add(paraServiceTag);
                command.Parameters.Add(paraFolgevorgang);

                foreach (var vorgangsart in vorgangsarten)
                {
                    // The table is queried before each row, so tags already present are skipped,
                    // including tags inserted earlier in this run.
                    if (!ExistVorgangsartForServiceTag(connector, vorgangsart.ServiceTag))
                    {
                        paraKurzName.Value = vorgangsart.Kurzname;
                        paraServiceTag.Value = vorgangsart.ServiceTag;
                        paraName.Value = vorgangsart.Name;
                        paraFolgevorgang.Value = vorgangsart.FolgeVorgang;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private bool ExistVorgangsartForServiceTag(IDbConnector connector, string serviceBwTag)
        {
            // COUNT yields an int, which ExecuteScalar returns boxed, so the cast to int matches.
            // Any count above zero means the tag already exists.
            var sql = "SELECT Count(id) Anzahl FROM GBVorgangsart WHERE ServiceBw = ?";
            using (var command = connector.CreateCommand(sql))
            {
                command.Parameters.Add(connector.CreateParameter(serviceBwTag));
                return (int)command.ExecuteScalar() > 0;
            }
        }

        private void AddVorgangsarten(IDbConnector connector)
        {
            var insert = CreateInsert(false);
            var vorgangsarten = new[]
            {
                (Kurzname: "VeSe", Name: "sVersenden",  ServiceTag: "Versenden")
            };
            ExecuteInsertVorgangsarten(connector, insert, vorgangsarten);
        }

        private void AddDokumentVorgangsarten(IDbConnector connector)
        {
            // These rows get Dokumentablage 1. The ServiceTag, not Kurzname or Name, decides
            // whether a row already exists.
            var insert = CreateInsert(true);
            var vorgangsarten = new[]
            {
                (Kurzname: "BENA", Name: "sBestandsnachweis", ServiceTag: "Bestandsnachweis"),
                (Kurzname: "BEWI", Name: "sBewilligung", ServiceTag: "Bewilligung"),
                (Kurzname: "DXF", Name: "sDXF", ServiceTag: "DXF"),
                (Kurzname: "Fehl", Name: "sFehler", ServiceTag: "Fehler"),
                (Kurzname: "FEn", Name: "sFlurstücks- und Eigentumsnachweis", ServiceTag: "Flurstücks_und_Eigentumsnachweis"),
                (Kurzname: "FEnB", Name: "sFlurstücks- und Eigentumsnachweis mit Bodenschä.", ServiceTag: "Flurstücks_und_Eigentumsnachweis_mit_Bodenschä"),
                (Kurzname: "Fn", Name: "sFlurstücksnachweis", ServiceTag: "Flurstücksnachweis"),
                (Kurzname: "FnB", Name: "sFlurstücksnachweis mit Bodenschätzung", ServiceTag: "Flurstücksnachweis_mit_Bodenschätzung"),
                (Kurzname: "GsNa", Name: "sGrundstücksnachweis", ServiceTag: "Grundstücksnachweis"),
                (Kurzname: "KaAu", Name: "sKartenauschnitt", ServiceTag: "Kartenauschnitt"),
                (Kurzname: "NAS", Name: "sNAS", ServiceTag: "NAS"),
                (Kurzname: "PAP", Name: "sPapier", ServiceTag: "Papier"),
                (Kurzname: "P10", Name: "sPapier 1:1000", ServiceTag: "Papier_1_1000"),
                (Kurzname: "P25", Name: "sPapier 1:2500", ServiceTag: "Papier_1_2500"),
                (Kurzname: "P5", Name: "sPapier 1:500", ServiceTag: "Papier_1_500"),
                (Kurzname: "PDF", Name: "sPDF", ServiceTag: "PDF"),
                (Kurzname: "PD10", Name: "sPDF 1:1000", ServiceTag: "PDF_1_1000"),
                (Kurzname: "PD25", Name: "sPDF 1:2500", ServiceTag: "PDF_1_2500"),
                (Kurzname: "PD5", Name: "sPDF 1:500", ServiceTag: "PDF_1_500"),
                (Kurzname: "Rück", Name: "sRückfrage", ServiceTag: "Rückfrage"),
                (Kurzname: "VeBe", Name: "sVersandbestätigung", ServiceTag: "Versandbestätigung"),
                (Kurzname: "Bere", Name: "sBerechtigung", ServiceTag: "Berechtigung"),
                (Kurzname: "Unbe", Name: "sUnbestimmt", ServiceTag: "Unbestimmt"),
                (Kurzname: "SeBw", Name: "sServiceBw", ServiceTag: "ServiceBw"),
                (Kurzname: "KOÜE", Name: "sKostenübernahmeerklärung", ServiceTag: "Kostenübernahme"),
                (Kurzname: "ERGÄ", Name: "sErgänzung", ServiceTag: "Ergänzung")
            };
            ExecuteInsertVorgangsarten(connector, insert, vorgangsarten);
        }

        private string CreateInsert(bool withDokumentablage)
        {
            // Only this 0/1 value is written into the SQL text itself; the row values go through
            // parameters.
            var dokumentablageWert = withDokumentablage ? 1 : 0;
            // The three placeholders are followed by the fixed values gesperrt 0, VorOrtTermin 0,
            // and 1 for planbar, AuftragEditierbar and AdresseEditierbar.
            return $@"
INSERT INTO [dbo].[GBVorgangsart]
           ([Kurzname]
           ,[Name]
					 ,ServiceBw
           ,[Dokumentablage]
           ,[gesperrt]
           ,[VorOrtTermin]
           ,[planbar]
           ,[AuftragEditierbar]
           ,[AdresseEditierbar])
     VALUES (?,?,?,{dokumentablageWert},0,0,1,1,1);
";
        }

        private void ExecuteInsertVorgangsarten(IDbConnector connector, string insert,
            (string Kurzname, string Name, string ServiceTag)[] vorgangsarten)
        {
            // Same reuse as in ExecuteInsertMitFolgevorgang: one command with three positional
            // parameters added in placeholder order, and only their values change per row.
            var command = connector.CreateCommand(insert);
            var paraKurzName = connector.CreateParameter("");
            var paraName = connector.CreateParameter("");
            var paraServiceTag = connector.CreateParameter("");
            command.Parameters.Add(paraKurzName);
            command.Parameters.Add(paraName);
            command.Parameters.Add(paraServiceTag);

            foreach (var vorgangsart in vorgangsarten)
            {
                if (!ExistVorgangsartForServiceTag(connector, vorgangsart.ServiceTag))
                {
                    paraKurzName.Value = vorgangsart.Kurzname;
                    paraServiceTag.Value = vorgangsart.ServiceTag;
                    paraName.Value = vorgangsart.Name;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
