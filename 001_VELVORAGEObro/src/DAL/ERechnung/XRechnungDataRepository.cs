/*
 * Gathers the data for an XRechnung electronic invoice and records the generated documents as
 * GBVorgang entries. LoadFor fills DataTables from query objects for the seller address, the buyer
 * address and the order, and stores the three together in XRechnungData, which callers read after
 * the call. The remaining methods run formatted SQL against GBVorgang, GBRechnung, GBVorgangsart
 * and GBAdresse. They find an invoice's Vorgang and deadline, look up or add a child Vorgang
 * holding the e-invoice document, and copy date, correspondence number and remark from the parent
 * invoice Vorgang.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.DI;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO.XRechnungen.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using Vorgangsart = VELVORA.GEObüro.Contracts.Vorgangsart;


namespace VELVORA.GEObüro.DAL.ERechnung
{
    [ComponentService(typeof(IXRechnungDataRepository))]
    public class XRechnungDataRepository : IXRechnungDataRepository
    {
        public XRechnungData XRechnungData { get; private set; }

        public XRechnungDataRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// The seller always gets a callback returning true. The buyer's choice is left to the
        /// caller's tryUsePostfach.
        /// </summary>
        public void LoadFor(int sellerAdressId, int buyerAdressId, int auftragId, Func<bool> tryUsePostfach)
        {
            var sellerAdress = GetXRechnungAdresse(sellerAdressId, () => true );
            var buyerAdress = GetXRechnungAdresse(buyerAdressId, tryUsePostfach);
            var auftrag = GetXRechnungAuftrag(auftragId);
            this.XRechnungData = new XRechnungData(sellerAdress, buyerAdress, auftrag);
        }

        private XRechnungAuftrag GetXRechnungAuftrag(int auftragId)
        {
            var query = new XRechnungAuftragQuery(auftragId);
            var table = new DataTable();
            using (var adapter = this.connector.CreateDataAdapter(query.Select))
                adapter.Fill(table);
            return new XRechnungAuftrag(GetRow(table));
        }

        public XRechnungAdresse GetXRechnungAdresse(int adressId, Func<bool> tryUsePostfach)
        {
            var query = new XRechnungAdresseQuery(adressId);
            var table = new DataTable();
            using (var adapter = this.connector.CreateDataAdapter(query.Select))
                adapter.Fill(table);

            return new XRechnungAdresse(GetRow(table), tryUsePostfach);
        }


        private DataRow GetRow(DataTable table)
        {
            // When no record is found, a new empty row with the table's columns is returned
            // instead of null, so XRechnungAuftrag and XRechnungAdresse always receive a row.
            return table.Select().FirstOrDefault() ?? table.NewRow();
        }

        public int? GetERechnungDokumentFor(int rechnungsId, Vorgangsart vorgangsart)
        {
            // The e-invoice Vorgang is the child whose #Vorgang#Übergeordnet points at the
            // invoice's Vorgang and whose Vorgangsart matches.
            const string sql = @"
select GBVorgang.#Dokument
from GBVorgang
inner join GBRechnung on GBRechnung.#Vorgang = GBVorgang.#Vorgang#Übergeordnet
where GBVorgang.#Vorgangsart={0} AND GBRechnung.ID={1}
";
            var cmd = string.Format(sql, (int)vorgangsart, rechnungsId);
            return this.connector.ExecuteScalar<int?>(cmd);
        }


        public DateTime? GetRechnungsFristFor(int rechnungsId)
        {
            const string sql = @"
select GBVorgang.Frist
from GBVorgang
inner join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID
where GBRechnung.ID={0}
";
            var cmd = string.Format(sql, rechnungsId);
            return this.connector.ExecuteScalar<DateTime?>(cmd);
        }


        public bool ExistsRechnungsfrist()
        {
            // This returns true only when the Frist column of the GBVorgangsart row for
            // Vorgangsart.Frist holds a value.
            const string sql = @"
select Frist
from GBVorgangsart
where ID = {0}
";
            var cmd = string.Format(sql, (int)Vorgangsart.Frist);
            return this.connector.ExecuteScalar<int?>(cmd).HasValue;
        }

        public void AddERechnungVorgang(int rechnungsId, int dokumentId, string bemerkung, Vorgangsart vorgangsart)
        {
            using (var dbContext = new GEObueroModel())
            {
                // The new row copies order, address, date and processor from the invoice's
                // Vorgang, and takes the invoice number as its correspondence number. The remark
                // is the parent remark, then " / ", then bemerkung. For example, "Rechnung" and
                // "XRechnung" give "Rechnung / XRechnung".
                const string statement = @"
/* AddERechnungVorgang */
INSERT INTO GBVorgang (#Vorgangsart, #Vorgang#übergeordnet, #Auftrag, #Adresse, Datum, #Benutzer#Bearbeiter, #Dokument,KORRESPONDENZNR, Bemerkung)
Select
	{0},
	GBVorgang.ID,
	GBVorgang.#Auftrag,
	GBVorgang.#Adresse,
	GBVorgang.Datum,
	GBVorgang.#Benutzer#Bearbeiter,
	{1} #Dokument,
	GBRechnung.Nummer KORRESPONDENZNR,
	{2} + '{3}' Bemerkung
from GBVorgang
join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID
where GBRechnung.ID = {4}
";
                // Single quotes in bemerkung are doubled because the text is placed inside a SQL
                // string literal.
                var command = string.Format(statement, (int)vorgangsart, dokumentId, VorgangBemerkungStatement, bemerkung?.Replace("'", "''"), rechnungsId);
                dbContext.Database.ExecuteNonQuery(command);
            }
        }

        public void UpdateXRechnungVorgang(int vorgangDokumentId, string bemerkung)
        {
            using (var dbContext = new GEObueroModel())
            {
                // The query starts at the document's own Vorgang and reaches the parent invoice
                // through #Vorgang#übergeordnet; the date comes from the invoice's Vorgang. Here
                // GBVorgang.Bemerkung is the updated row's current remark, so each call appends
                // another " / " part.
                const string statementFormat = @"
/* UpdateXRechnungVorgang */
UPDATE GBVorgang
SET
	Datum=rechnungsVorgang.Datum ,
	KORRESPONDENZNR=GBRechnung.Nummer,
	Bemerkung={0} + '{1}'
from GBVorgang
join GBRechnung on GBRechnung.#Vorgang = GBVorgang.#Vorgang#übergeordnet
join GBVorgang rechnungsVorgang ON rechnungsVorgang.ID=GBRechnung.#Vorgang
where GBVorgang.#Dokument={2}";

                var command = string.Format(statementFormat, VorgangBemerkungStatement, bemerkung?.Replace("'", "''"), vorgangDokumentId);
                dbContext.Database.ExecuteNonQuery(command);
            }
        }

        public bool HasAdresseXRechnungAusgabe(int adressId)
        {
            const string sql = @"
select XRechnungAusgabeFormat
from GBAdresse
where ID = {0}
";
            var result = this.connector.ExecuteScalar<string>(string.Format(sql, adressId));
            // An empty or NULL XRechnungAusgabeFormat counts as no XRechnung output.
            return !string.IsNullOrEmpty(result);

        }
        
        /// <summary>
        /// A NULL remark gives an empty prefix because, in SQL Server, NULL plus text yields NULL,
        /// which ISNULL turns into "".
        /// </summary>
        private const string VorgangBemerkungStatement = "ISNULL(GBVorgang.Bemerkung + ' / ','')";

        public int GetVorgangFor(int rechnungsId)
        {
            const string sql = @"
select #Vorgang
from GBRechnung
where ID={0}
";
            var result = this.connector.ExecuteScalar<int>(string.Format(sql, rechnungsId));
            return result;
        }

        public string GetKennungVerkäufer(IXRechnungAdresse buyerInfo, int firmenAdresse)
        {
            // The buyer's own identifier takes precedence. When it is empty, or buyerInfo is null,
            // the identifier of the company address is used instead, and an empty string if that
            // one is missing as well.
            if (string.IsNullOrEmpty(buyerInfo?.KennungVerkäufer))
                return GetKennungVerkäuferFromFirma(firmenAdresse);
            return buyerInfo.KennungVerkäufer;
        }

        private string GetKennungVerkäuferFromFirma(int firmenAdresse)
        {
            return GetXRechnungAdresse(firmenAdresse, () => true)?.KennungVerkäufer ?? string.Empty;
        }

        private readonly IDbConnector connector;
    }
}
