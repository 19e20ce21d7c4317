/*
 * Adds GBVorgangsart rows for ServiceBw tags in three groups, run in order by ProcessMigration:
 * one plain entry, the document entries with Dokumentablage set, then ABLE and ABBR, whose
 * follow-up is the Vorgangsart with id 10. Before each insert a count query on the ServiceBw
 * column checks for the tag, and a tag already present is skipped, so a repeated run adds only
 * missing rows. Each group reuses one prepared command and only updates its parameter values per
 * row.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    public class ServiceBwVorgangsartenMigrationsItem
        : MigrationItem
    {
        /// <summary>
        /// Id of the Vorgangsart written as the follow-up for the rejection and cancellation
        /// entries.
        /// </summary>
        private const int VorgangsartAuftragFertig = 10;

        public ServiceBwVorgangsartenMigrationsItem(Guid guid)
            : base(guid, "Vorgangsarten hinzufügen")
        {
        }

        protected override void ProcessMigration()
        {
            var connector = GBDB.Instance;
            AddVorgangsarten(connector);
            AddDokumentVorgangsarten(connector);
            AddVorgangsartenMitFolgeVorgang(connector);
        }

        void AddVorgangsartenMitFolgeVorgang(IDbConnector connector)
        {
            var insert          = CreateInsertMitFolgeVorgang();
            var vorgangsarten = new (string Name, string Beschreibung, string ServiceBwTag, int FolgevorgangId)[]
            {
                ("ABLE", "sAblehnung", "Ablehnung", VorgangsartAuftragFertig),
                ("ABBR", "sAbbruch", "Abbruch", VorgangsartAuftragFertig),
            };

            ExecuteInsertMitFolgevorgang(connector, insert, vorgangsarten);
        }

        string CreateInsertMitFolgeVorgang()
        {
            // OleDb parameters bind by position: the four ? take Kurzname, Name, ServiceBw and the
            // follow-up id in the order the parameters are added. The literals set Dokumentablage
            // 1, gesperrt 0, VorOrtTermin 0, and planbar, AuftragEditierbar and AdresseEditierbar
            // 1.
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

        void ExecuteInsertMitFolgevorgang(IDbConnector connector, string insert,
            (string Name, string Beschreibung, string ServiceBwTag, int FolgevorgangId)[] vorgangsarten)
        {
            using (var cmdInsert = connector.CreateCommand(insert))
            {
                var pName = connector.CreateParameter("");
                var pDescription = connector.CreateParameter("");
                var pServiceTag = connector.CreateParameter("");
                var pFolgevorgang = connector.CreateParameter(0);

                // The order of addition must match the column order of the insert: the tuple's
                // Name goes to Kurzname, Beschreibung goes to Name, and the tag goes to ServiceBw.
                cmdInsert.Parameters.Add(pName);
                cmdInsert.Parameters.Add(pDescription);
                cmdInsert.Parameters.Add(pServiceTag);
                cmdInsert.Parameters.Add(pFolgevorgang);

                foreach (var vorgangsart in vorgangsarten)
                {
                    // The existence check runs per row before its insert, so a tag repeated within
                    // one list is inserted only once.
                    if (!ExistVorgangsartForServiceTag(connector, vorgangsart.ServiceBwTag))
                    {
                        pName.Value = vorgangsart.Name;
                        pServiceTag.Value = vorgangsart.ServiceBwTag;
                        pDescription.Value = vorgangsart.Beschreibung;
                        pFolgevorgang.Value = vorgangsart.FolgevorgangId;
                        
                        cmdInsert.ExecuteNonQuery();
                    }
                }
            }
        }

        private bool ExistVorgangsartForServiceTag(IDbConnector connector, string serviceBwTag)
        {
            var query = "SELECT Count(id) Anzahl FROM GBVorgangsart WHERE ServiceBw = ?";
            using (var command = connector.CreateCommand(query))
            {
                // A null tag is passed as DBNull.Value, because OleDb does not take a bare null as
                // a parameter value.
                command.Parameters.Add(new OleDbParameter("ServiceBw", (object)serviceBwTag ?? DBNull.Value));
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        void AddVorgangsarten(IDbConnector connector)
        {
            var insert          = CreateInsert(withDokumentablage: false);
            var vorgangsarten = new (string Name, string Beschreibung, string ServiceBwTag)[]
            {
                ("VeSe", "sVersenden", "Versenden")
            };

            ExecuteInsertVorgangsarten(connector, insert, vorgangsarten);
        }

        void AddDokumentVorgangsarten(IDbConnector connector)
        {
            var insert          = CreateInsert(withDokumentablage: true);
            var vorgangsarten = new (string Name, string Beschreibung, string ServiceBwTag)[]
            {
                ("BENA", "sBestandsnachweis", "Bestandsnachweis"),
                ("BEWI", "sBewilligung", "Bewilligung"),
                ("DXF", "sDXF", "DXF"),
                ("Fehl", "sFehler", "Fehler"),
                ("FEn", "sFlurstücks- und Eigentumsnachweis", "Flurstücks_und_Eigentumsnachweis"),
                ("FEnB", "sFlurstücks- und Eigentumsnachweis mit Bodenschä.", "Flurstücks_und_Eigentumsnachweis_mit_Bodenschä"),
                ("Fn", "sFlurstücksnachweis", "Flurstücksnachweis"),
                ("FnB", "sFlurstücksnachweis mit Bodenschätzung", "Flurstücksnachweis_mit_Bodenschätzung"),
                ("GsNa", "sGrundstücksnachweis", "Grundstücksnachweis"),
                ("KaAu", "sKartenauschnitt", "Kartenauschnitt"),
                ("NAS", "sNAS", "NAS"),
                ("PAP", "sPapier", "Papier"),
                ("P10", "sPapier 1:1000", "Papier_1_1000"),
                ("P25", "sPapier 1:2500", "Papier_1_2500"),
                ("P5", "sPapier 1:500", "Papier_1_500"),
                ("PDF", "sPDF", "PDF"),
                ("PD10", "sPDF 1:1000", "PDF_1_1000"),
                ("PD25", "sPDF 1:2500", "PDF_1_2500"),
                ("PD5", "sPDF 1:500", "PDF_1_500"),
                ("Rück", "sRückfrage", "Rückfrage"),
                ("VeBe", "sVersandbestätigung", "Versandbestätigung"),
                ("Bere", "sBerechtigung", "Berechtigung"),
                ("Unbe", "sUnbestimmt", "Unbestimmt"),
                ("SeBw", "sServiceBw", "ServiceBw"),
                ("KOÜE", "sKostenübernahmeerklärung", "Kostenübernahme"),
                ("ERGÄ", "sErgänzung", "Ergänzung") };

            ExecuteInsertVorgangsarten(connector, insert, vorgangsarten);
        }

        string CreateInsert(bool withDokumentablage)
        {
            var withDokumentablageInt = withDokumentablage ? 1 : 0;
            // Fills {0} with the ServiceBw column name and {1} with the Dokumentablage flag;
            // withDokumentablage true gives VALUES (?,?,?,1,0,0,1,1,1).
            return string.Format(@"
INSERT INTO [dbo].[GBVorgangsart]
           ([Kurzname]
           ,[Name]
					 ,{0}
           ,[Dokumentablage]
           ,[gesperrt]
           ,[VorOrtTermin]
           ,[planbar]
           ,[AuftragEditierbar]
           ,[AdresseEditierbar])
     VALUES (?,?,?,{1},0,0,1,1,1);
", "ServiceBw", withDokumentablageInt);
        }

        void ExecuteInsertVorgangsarten(IDbConnector connector, string insert,
            (string Name, string Beschreibung, string ServiceBwTag)[] vorgangsarten)
        {
            var cmdInsert = connector.CreateCommand(insert);
            var pName = connector.CreateParameter("");
            var pDescription = connector.CreateParameter("");
            var pServiceTag = connector.CreateParameter("");
            // Same positional binding as the insert with follow-up: Kurzname, Name, then
            // ServiceBw.
            cmdInsert.Parameters.Add(pName);
            cmdInsert.Parameters.Add(pDescription);
            cmdInsert.Parameters.Add(pServiceTag);

            foreach (var vorgangsart in vorgangsarten)
            {
                if (!ExistVorgangsartForServiceTag(connector, vorgangsart.ServiceBwTag))
                {
                    pName.Value = vorgangsart.Name;
                    pServiceTag.Value = vorgangsart.ServiceBwTag;
                    pDescription.Value = vorgangsart.Beschreibung;

                    cmdInsert.ExecuteNonQuery();
                }
            }
        }
    }
}
