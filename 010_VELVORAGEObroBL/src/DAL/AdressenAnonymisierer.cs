/*
 * Anonymises address rows. AnonymisiereAuftragsadressen collects the distinct #Adresse ids that
 * GBAuftragAdresse links to the given Auftrag ids and hands them to Anonymiere. Anonymiere runs
 * one SQL batch that clears the personal fields of GBAdresse, writes placeholders and records the
 * time and the user, then deletes the matching GBAdresseKommunikation and GBAdresseUserDaten rows.
 * The userID passed to the constructor is stored in #Benutzer_#anonymisiert.
 */
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL {
    public class AdressenAnonymisierer {
        private readonly IDbConnector connector;
        private readonly int userID;

        public AdressenAnonymisierer(IDbConnector connector, int userID) {
            this.userID = userID;
            this.connector = connector;
        }

        public void AnonymisiereAuftragsadressen(int[] auftragsIds) {

            // An empty array returns at once, because "in ()" is not valid SQL.
            if (auftragsIds.Length == 0) {
                return;
            }

            var adressIds = new System.Collections.Generic.List<int>();
            // The ids are joined into a literal list, so {4, 7} becomes "in (4,7)".
            using (var selectCommand = connector.CreateCommand("select distinct [#Adresse] from GBAuftragAdresse where [#Auftrag] in (" + string.Join(",", auftragsIds) + ")")) {
                using (var reader = selectCommand.ExecuteReader()) {
                    while (reader.Read()) {
                        adressIds.Add((int)reader[0]);
                    }
                }
            }

            // Anonymiere is called only when at least one address was found.
            if (adressIds.Count > 0) {
                Anonymisiere(adressIds.ToArray());
            }
        }

        public void Anonymisiere(int[] adressIds) {
            // The same IN list restricts all three statements in the batch.
            string inAdressIds = " IN (" + string.Join(",", adressIds) + ")";

            // Firma and Ort become 'ANONYMISIERT' and PLZ becomes '00000'; both date columns get
            // the current Central European time and every other listed field becomes null.
            string sql = $@"
UPDATE GBAdresse
SET
Kurzname = null,
Anrede = null,
Name1 = null,
Name2 = null,
Name3 = null,
Name4 = null,
Name5 = null,
Strasse = null,
Kundennummer = null,
Briefanrede = null,
GebDatum = null,
GebName = null,
GebOrt = null,
Postfach = null,
PostfachPLZ = null,
PostfachOrt = null,
#Funktion = null,
Datum_geändert = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
#PAnrede = null,
#Titel = null,
Vorname = null,
Nachname = null,
#PAnrede#PAnrede2 = null,
#Titel#Titel2 = null,
Vorname2 = null,
Nachname2 = null,
Firma = 'ANONYMISIERT',
Abteilung = null,
Hausnr = null,
#Land = null,
#Bundesland = null,
AnredeAlt = null,
SEPASignature = null,
B2B = null,
PLZ = '00000',
Ort = 'ANONYMISIERT',
Datum_anonymisiert = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
#Benutzer_#anonymisiert={userID}
WHERE ID {inAdressIds};

delete from GBAdresseKommunikation
WHERE #Adresse {inAdressIds};

delete from GBAdresseUserDaten
WHERE _#Adresse {inAdressIds};
			";

            connector.CreateCommand(sql).ExecuteNonQuery();
        }
    }
}
