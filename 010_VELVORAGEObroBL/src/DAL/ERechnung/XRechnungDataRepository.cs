/*
 * Loads the seller, buyer and order data an XRechnung needs, and reads or writes the GBVorgang
 * rows that link an e-invoice document to its invoice. LoadFor must run before XRechnungData is
 * read: it fetches both addresses and the order through query objects, fills each into a DataTable
 * and hands the first row, or a blank row, to the data classes. The other methods each run one SQL
 * statement through the shared connector. The add and update statements pass the remark as a
 * parameter and put an existing process remark in front of it.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.IO.XRechnungen.Data;
using System;
using System.Data;
using System.Linq;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL.ERechnung
{
    public class XRechnungDataRepository : IXRechnungDataRepository
    {
        private readonly IDbConnector connector;
        /// <summary>
        /// SQL fragment that yields the process's remark followed by " / ", or '' when the remark
        /// is NULL, because NULL plus a string is NULL in SQL Server; for example "Mahnung" plus
        /// the new remark "XRechnung" gives "Mahnung / XRechnung".
        /// </summary>
        private const string VorgangBemerkungStatement = "ISNULL(GBVorgang.Bemerkung + ' / ','')";

        /// <summary>
        /// Null until LoadFor runs; each call replaces it with a newly built object.
        /// </summary>
        public XRechnungData XRechnungData { get; private set; }

        public XRechnungDataRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public void LoadFor(int sellerAdressId, int buyerAdressId, int auftragId, Func<bool> tryUsePostfach)
        {
            // The seller address always gets a callback that returns true, while the buyer's
            // choice comes from the caller's tryUsePostfach.
            var sellerInfo = GetXRechnungAdresse(sellerAdressId, () => true);
            var buyerInfo = GetXRechnungAdresse(buyerAdressId, tryUsePostfach);
            var auftragInfo = GetXRechnungAuftrag(auftragId);
            XRechnungData = new XRechnungData(sellerInfo, buyerInfo, auftragInfo);
        }

        private XRechnungAuftrag GetXRechnungAuftrag(int auftragId)
        {
            var query = new XRechnungAuftragQuery(auftragId);
            var table = new DataTable();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(query.Select))
            {
                adapter.Fill(table);
            }

            return new XRechnungAuftrag(GetRow(table));
        }

        public XRechnungAdresse GetXRechnungAdresse(int adressId, Func<bool> tryUsePostfach)
        {
            var query = new XRechnungAdresseQuery(adressId);
            var table = new DataTable();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(query.Select))
            {
                adapter.Fill(table);
            }

            return new XRechnungAdresse(GetRow(table), tryUsePostfach);
        }

        private DataRow GetRow(DataTable table)
        {
            // Only the first row counts; with no match a new empty row of the same table is
            // returned, so the data classes receive a row with the table's columns and no values
            // instead of null.
            return table.Select().FirstOrDefault() ?? table.NewRow();
        }

        public int? GetERechnungDokumentFor(int rechnungsId, Vorgangsart vorgangsart)
        {
            // Finds the document of the process of the given kind whose parent is the invoice's
            // own process.
            var query = $@"
select GBVorgang.#Dokument
from GBVorgang
inner join GBRechnung on GBRechnung.#Vorgang = GBVorgang.#Vorgang#Übergeordnet
where GBVorgang.#Vorgangsart={(int) vorgangsart} AND GBRechnung.ID={rechnungsId}
";
            return connector.ExecuteScalar<int?>(query);
        }

        public DateTime? GetRechnungsFristFor(int rechnungsId)
        {
            var query = $@"
select GBVorgang.Frist
from GBVorgang
inner join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID
where GBRechnung.ID={rechnungsId}
";
            return connector.ExecuteScalar<DateTime?>(query);
        }

        public bool ExistsRechnungsfrist()
        {
            var query = $@"
select Frist
from GBVorgangsart
where ID = {(int) Vorgangsart.Rechnung}
";
            // True when the Rechnung process kind has a value in its Frist column.
            return connector.ExecuteScalar<int?>(query).HasValue;
        }

        public void AddERechnungVorgang(int rechnungsId, int dokumentId, string bemerkung, Vorgangsart vorgangsart)
        {
            // Creates a child of the invoice's process, copying order, address, date and editor
            // from that process and using the invoice number as correspondence number; the single
            // ? receives the remark.
            var query = $@"
/* AddERechnungVorgang */
INSERT INTO GBVorgang (#Vorgangsart, #Vorgang#übergeordnet, #Auftrag, #Adresse, Datum, #Benutzer#Bearbeiter, #Dokument,KORRESPONDENZNR, Bemerkung)
Select
	{(int)vorgangsart},
	GBVorgang.ID,
	GBVorgang.#Auftrag,
	GBVorgang.#Adresse,
	GBVorgang.Datum,
	GBVorgang.#Benutzer#Bearbeiter,
	{dokumentId} #Dokument,
	GBRechnung.Nummer KORRESPONDENZNR,
	{VorgangBemerkungStatement} + ? Bemerkung
from GBVorgang
join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID
where GBRechnung.ID = {rechnungsId}
";
            // A null remark is sent as an empty string, so the parameter is never null.
            connector.ExecuteNonQuery(query, bemerkung ?? string.Empty);
        }

        public void UpdateXRechnungVorgang(int vorgangDokumentId, string bemerkung)
        {
            // Starts from the process that holds the document, reaches the invoice through its
            // parent, then reaches the invoice's own process, and copies that process's date and
            // the invoice number onto it.
            var query = $@"
/* UpdateXRechnungVorgang */
UPDATE GBVorgang
SET
	Datum=rechnungsVorgang.Datum ,
	KORRESPONDENZNR=GBRechnung.Nummer,
	Bemerkung={VorgangBemerkungStatement} + ?
from GBVorgang
join GBRechnung on GBRechnung.#Vorgang = GBVorgang.#Vorgang#übergeordnet
join GBVorgang rechnungsVorgang ON rechnungsVorgang.ID=GBRechnung.#Vorgang
where GBVorgang.#Dokument={vorgangDokumentId}";
            connector.ExecuteNonQuery(query, bemerkung ?? string.Empty);
        }

        public bool HasAdresseXRechnungAusgabe(int adressId)
        {
            var query = $@"
select XRechnungAusgabeFormat
from GBAdresse
where ID = {adressId}
";
            // True only when the address's output format is neither null nor empty.
            return !string.IsNullOrEmpty(connector.ExecuteScalar<string>(query));
        }


        public int GetVorgangFor(int rechnungsId)
        {
            var query = $@"
select #Vorgang
from GBRechnung
where ID={rechnungsId}
";
            return connector.ExecuteScalar<int>(query);
        }

        public string GetKennungVerkäufer(IXRechnungAdresse buyerInfo, int firmenAdresse)
        {
            // The buyer's own seller identifier wins; when the buyer info is null or its
            // identifier is empty, the firm address is used.
            if (string.IsNullOrEmpty(buyerInfo?.KennungVerkäufer))
            {
                return GetKennungVerkäuferFromFirma(firmenAdresse);
            }

            return buyerInfo.KennungVerkäufer;
        }

        private string GetKennungVerkäuferFromFirma(int firmenAdresse)
        {
            var firmenInfo = GetXRechnungAdresse(firmenAdresse, () => true);
            // Falls back to an empty string so the caller does not get null.
            return firmenInfo?.KennungVerkäufer ?? string.Empty;
        }
    }
}
