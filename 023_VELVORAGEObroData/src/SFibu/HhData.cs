/*
 * Supplies data keyed by invoice and VAT rate. GetQuery builds SQL with net and gross sums per
 * rate up to a cutoff. The other methods read lookup tables and assign customer numbers. The
 * street and communication SQL fragments come from the injected address manager, and all
 * statements run through the inherited connector.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class HhData : SFibuData, IHhData
    {
        private readonly IAdressDataManager adressDataManager;

        public HhData(IDbConnector connector, IAdressDataManager adressDataManager) : base(connector)
        {
            this.adressDataManager = adressDataManager;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            // A negative firma means no company filter, while firma 4 adds "and
            // gbrechnung.#Firma=4". The cutoff is written as yyyyMMdd with the invariant culture,
            // so bookings dated on that day or later are left out. The komm subquery text from the
            // address manager has to expose an #adresse column for its join. The outer query skips
            // Vorgang rows whose #Vorgangsart is 3.
            var firmaCondition = firma >= 0 ? "and gbrechnung.#Firma=" + firma : string.Empty;

            // Both subqueries group by invoice and VAT rate. The first leaves out booking types
            // ending in 3 (type % 100 = 3), so it yields net sums per rate; the second keeps them,
            // so teilbetrag is the gross sum of that rate. They are joined on invoice and rate, so
            // each net row meets exactly one gross row.
            return string.Format(@"
						select gbrechnung.Buchungszeichen, gbrechnung.nummer, gbrechnung.#auftrag, TeilbetragBrutto.Betrag teilbetrag,
						gbbuchung.betrag, gbbuchung.ustSatz,
						gbvorgang.datum, gbvorgang.frist,gbbenutzer.kurzname Benutzer,
						gbadresse.*, komm.*,
						gbauftrag.nummer auftragsnummer,
						gbauftragsart.Finanzposition,
						storno.Nummer StornoNummer 
						from gbrechnung
						join (
							select #rechnung, sum(betrag) Betrag, ustSatz 
							from gbbuchung
							where #Buchungsart>0 and #Buchungsart%100 != 3 and Betrag<>0 and Datum<'{0}' and buchen=1
							group by #rechnung, ustSatz
							) gbbuchung 
							on gbrechnung.id=gbbuchung.#rechnung
						join (
							select #rechnung, sum(betrag) Betrag, ustSatz 
							from gbbuchung
							where #Buchungsart>0 and Betrag<>0 and Datum<'{0}' and buchen=1
							group by #rechnung, ustSatz
							) TeilbetragBrutto 
							on gbrechnung.id=TeilbetragBrutto.#rechnung and gbbuchung.ustSatz=TeilbetragBrutto.ustSatz
						join gbvorgang on gbvorgang.id=gbrechnung.#vorgang
						join gbbenutzer on #benutzer#bearbeiter = gbbenutzer.id
						join gbadresse on gbadresse.id=gbvorgang.#adresse
						join gbauftrag on gbauftrag.id=gbrechnung.#auftrag
						join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
						left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert
						left join ({1}) komm on komm.#adresse=gbadresse.id
						where #Vorgangsart !=3 {2}
						order by gbrechnung.nummer
					"
            , stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)
            , adressDataManager.AdressKommunikationSELECT
            , firmaCondition);
        }

        public object GetKnr(int id)
        {
            // Takes the highest Kundennummer in GBAdresse as an int and adds one; isnull turns an
            // empty max into 0, so the first number is 1. For example, a highest number of 41
            // gives 42. The result is written to the given address and returned. Every stored
            // Kundennummer has to convert to int for the cast to succeed.
            string SQL = "declare @kd as int set @kd = (select 1 + isnull(MAX(cast (kundennummer as int)),0) from GBAdresse) update GBAdresse set Kundennummer = @kd where ID=" + id + " select @kd";

            return connector.ExecuteScalar<object>(SQL);
        }

        public Dictionary<int, string> CreateTitelHash()
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            // Maps each GBTitel ID to its Name. A NULL Name fails the string cast, and a repeated
            // ID makes Add throw.
            using (OleDbDataReader reader = connector.CreateCommand("select ID, Name from GBTitel").ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add((int)reader[0], (string)reader[1]);
                }
            }
            return result;
        }

        public Dictionary<int, string> CreateLandHash()
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            // Same pattern as the title lookup, keyed by GBLand ID with Kurzname as the value.
            using (OleDbDataReader reader = connector.CreateCommand("select ID, Kurzname from GBLand").ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add((int)reader[0], (string)reader[1]);
                }
            }
            return result;
        }

        public string GetFirma(int adressID)
        {
            // Returns null both when no address has this ID and when its Firma is NULL, because
            // the as cast turns a missing row or DBNull into null.
            return connector.CreateCommand("select Firma from gbadresse where ID=" + adressID).ExecuteScalar() as string;
        }

        public object SetNextKundenNummer(int adressId)
        {
            // Runs the same statement as GetKnr, giving this address the next numeric Kundennummer
            // and returning it, but executes it through a command created on the connector.
            string SQL = "declare @kd as int set @kd = (select 1 + isnull(MAX(cast (kundennummer as int)),0) from GBAdresse) update GBAdresse set Kundennummer = @kd where ID=" + adressId + " select @kd";

            return connector.CreateCommand(SQL).ExecuteScalar();
        }

    }
}
