/*
 * Runs a migration step only when at least one GBAuftragsart row has no #Firma. It then creates a
 * 'STANDARD' GBFirma row and assigns it to every GBAuftragsart and GBMitarbeiter row whose #Firma
 * is NULL. ProcessKonfiguration drives the whole path. It takes the address id from a Büroadresse
 * element of the configuration root, or inserts a placeholder GBAdresse when that element is
 * absent. It then reads the current invoice and offer numbers from GBParameter, inserts the
 * company with them and fills the empty company references. If no GBAuftragsart row lacks a
 * company, the database is left unchanged.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    partial class Migration_4_7_3
    {
        class AddDefaultFirma : GEObüroEinstellungenMigrationsItem
        {
            public AddDefaultFirma(Guid guid)
                : base(guid, "Default Firma hinzufügen.")
            {
            }

            protected override void ProcessKonfiguration(XDocument doc)
            {
                base.ProcessKonfiguration(doc);

                // Because the GBAuftragsart update below clears every NULL #Firma, running this
                // step again finds a count of zero and adds no second company.
                if (IsFirmaInAuftragsartNull())
                {
                    XElement root = this.GetRootElement(doc);

                    // A Büroadresse value of '42' yields 42, and a missing element falls through
                    // to the placeholder address; a non-numeric value makes Convert.ToInt32 throw.
                    int büroAdressId = GetBüroAdressIdFrom(root) ?? CreateBüroAdresse();

                    string rechnungsNr;
                    string angebotsNr;

                    GetRechnungsNummern(out rechnungsNr, out angebotsNr);

                    // AddFirmaWith takes the offer number before the invoice number, so the
                    // arguments are passed in that order here.
                    int firmaId = AddFirmaWith(büroAdressId, angebotsNr, rechnungsNr);

                    AddFirmaToAuftragsartOhneFirma(firmaId);
                    AddFirmaToMitarbeiterOhneFirma(firmaId);
                }
            }

            protected override void ProcessMigration()
            {
                base.ProcessMigration();
            }

            void GetRechnungsNummern(out string rechnungsNr, out string angebotsNr)
            {
                // {0} is filled with a fixed parameter name; when no GBParameter row matches,
                // ExecuteScalar returns null and the number falls back to "1".
                string query="select Wert from GBParameter WHERE Name='{0}'";

                object wert = GBDB.Instance.CreateCommand(string.Format(query,"Rechnungsnummer")).ExecuteScalar();
                rechnungsNr = wert == null ? "1" : wert.ToString();

                wert = GBDB.Instance.CreateCommand(string.Format(query, "Angebotsnummer")).ExecuteScalar();
                angebotsNr = wert == null ? "1" : wert.ToString();
            }

            bool IsFirmaInAuftragsartNull()
            {
                return Convert.ToInt32(GBDB.Instance.CreateCommand(@"select count(ID) from GBAuftragsart WHERE #Firma IS NULL").ExecuteScalar())>0;
            }

            int? GetBüroAdressIdFrom(XElement root)
            {
                XElement bueroadr = root.Elements().Where(item => item.Name == "Büroadresse").FirstOrDefault();
                if (bueroadr != null)
                {
                    return Convert.ToInt32(bueroadr.Value);
                }

                return null;
            }

            int CreateBüroAdresse()
            {
                // Inserts a placeholder address and returns its new identity; coalesce falls back
                // to @@IDENTITY when SCOPE_IDENTITY() yields NULL.
                return Convert.ToInt32(GBDB.Instance.CreateCommand(@"
INSERT INTO GBAdresse(Nachname, PLZ,Ort,Archiviert,dauernd)
VALUES('Firma Konvertierung','99999','Dummy',0,1);
SELECT coalesce(Scope_Identity(),@@IDENTITY)").ExecuteScalar());
            }

            int AddFirmaWith(int büroAdressId, string angebotsNr, string rechnungsNr)
            {
                string query = string.Format(@"
INSERT INTO GBFirma(Kurzname, Name,#Adresse,Lizenzname,Rechnungsnr,Angebotsnr)
VALUES('STANDARD', 'STANDARD', {0} , '', ?, ?);SELECT coalesce(Scope_Identity(),@@IDENTITY)", büroAdressId);

                IDbCommand command = GBDB.Instance.CreateCommand(query);
                // The ? markers are positional, so rechnungsNr must be added before angebotsNr to
                // match the column order Rechnungsnr, Angebotsnr.
                AddParameter(command, rechnungsNr);
                AddParameter(command, angebotsNr);

                return Convert.ToInt32(command.ExecuteScalar());
            }

            /// <summary>
            /// Adds an unnamed parameter, so only the order of these calls decides which ? marker
            /// the value fills.
            /// </summary>
            static void AddParameter(IDbCommand command, object value)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }

            void AddFirmaToAuftragsartOhneFirma(int firmaId)
            {
                string query = string.Format(@"
UPDATE GBAuftragsart
SET #Firma={0}
WHERE #Firma IS NULL;", firmaId);
                
                GBDB.Instance.CreateCommand(query).ExecuteNonQuery();
            }

            void AddFirmaToMitarbeiterOhneFirma(int firmaId)
            {
                string query = string.Format(@"
UPDATE GBMitarbeiter
SET #Firma={0}
WHERE #Firma IS NULL;", firmaId);

                GBDB.Instance.CreateCommand(query).ExecuteNonQuery();
            }
        }
    }
}
