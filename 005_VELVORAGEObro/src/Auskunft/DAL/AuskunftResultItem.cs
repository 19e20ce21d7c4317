/*
 * Exposes one search result row as typed properties. These are the context name and nullable IDs
 * read from the bracketed # columns, which are null when the row's context carries no such link.
 */
using System.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class AuskunftResultItem : DataRowItem, IAuskunftResultItem
    {
        public System.DateTime Datum => GetValue<System.DateTime>();
        public string Kontext => GetValue<string>("Kontext");
        public int? DokumentId => GetValue<int?>("#Dokument");
        public int? AuftragId => GetValue<int?>("#Auftrag");
        public int? AdresseId => GetValue<int?>("#Adresse");
        public int? VorgangId => GetValue<int?>("#Vorgang");
        public int? RechnungId => GetValue<int?>("#Rechnung");

        public AuskunftResultItem(DataRow row) : base(row)
        {
        }
    }
}
