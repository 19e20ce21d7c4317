/*
 * Supplies the table, columns, order and optional join for loading company rows from GBFirma, with
 * GBFirma.ID as the id column and no extra filter.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Firmen.Data
{
    public class FirmaLoaderQuery : ILoaderQuery
    {
        private ILizenzManager lizenzManager;

        public bool WithKurznamen { get; set; }
        public bool TopFilterAktiv { get; set; }

        public string IDName
        {
            get { return "GBFirma.ID"; }
        }

        public string Joins
        {
            get
            {
                // When TopFilterAktiv is set, the join limits the rows to the first active ids in
                // ascending order. Example with CountBsMulti 3: "inner join (select TOP 3 ID from
                // GBFirma WHERE Aktiv=1 ORDER BY ID) topSchranke on topSchranke.ID = GBFirma.ID".
                if (!TopFilterAktiv)
                    return string.Empty;
                else
                {
                    var select = string.Format("select TOP {0} ID", lizenzManager.ModulInfo.CountBsMulti);
                    var from = " from GBFirma";
                    var where = " WHERE Aktiv=1";
                    var order = " ORDER BY ID";

                    return $"inner join ({select}{from}{where}{order}) topSchranke on topSchranke.ID = GBFirma.ID";
                }
            }
        }

        public string SpaltenOhneID
        {
            get
            {
                // With WithKurznamen, the Name column becomes Kurzname, a tab and Name, for
                // example "K1\tNord". A null Kurzname yields a leading tab.
                var namePart = WithKurznamen ? "ISNULL(Kurzname,'') + CHAR(9) + Name as Name" : "Name";
                return $"Kurzname, {namePart}, #Adresse, Lizenzname, Rechnungsnr, Stammnummer, Angebotsnr, _datevXML, Aktiv";
            }
        }

        public string TabellenName
        {
            get { return "GBFirma"; }
        }
        public string Where
        {
            get { return string.Empty; }
        }
        public string Order
        {
            get { return "GBFirma.ID"; }
        }

        public FirmaLoaderQuery(ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
        }
    }
}
