/*
 * Presents one row of a receivables list as read-only typed values. Every property has only a
 * getter, so this wrapper never writes back to the row or raises change notifications. Ids come
 * from columns prefixed with "#", while several properties call GetValue without naming a column
 * at all.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class ForderungslisteItem : DataRowItem, IForderungslisteItem
    {
        public int VorgangId
        {
            get { return GetValue<int>("ID"); }
        }
        public int VorgangsartId
        {
            get { return GetValue<int>("#Vorgangsart"); }
        }
        public int DokumentId
        {
            get { return GetValue<int>("#Dokument"); }
        }
        public string Art
        {
            // Unlike the id getters, no column name is passed here. The same form is used for
            // Datum, Frist, Mahnstufe, Überschritten, the amounts, Zahlstatus, Bemerkung and both
            // age fields.
            get { return GetValue<string>(); }
        }
        public int RechnungId
        {
            get { return GetValue<int>("#Rechnung"); }
        }
        public DateTime Datum
        {
            get { return GetValue<DateTime>(); }
        }
        public DateTime Frist
        {
            get { return GetValue<DateTime>(); }
        }
        public int AdresseId
        {
            get { return GetValue<int>("#Adresse"); }
        }
        public int AuftragId
        {
            get { return GetValue<int>("#Auftrag"); }
        }
        public int? MitarbeiterVerantwortlichId
        {
            // This is the only nullable value in the class: it is requested as int?, so a missing
            // responsible employee can be represented as null rather than a number.
            get { return GetValue<int?>("#Mitarbeiter#Verantwortlich"); }
        }
        public string Mahnstufe
        {
            get { return GetValue<string>(); }
        }
        public bool Überschritten
        {
            get { return GetValue<bool>(); }
        }
        public decimal Rechnungsbetrag
        {
            get { return GetValue<decimal>(); }
        }
        public decimal Betrag
        {
            get { return GetValue<decimal>(); }
        }
        public decimal Offen
        {
            get { return GetValue<decimal>(); }
        }
        public int Prozent
        {
            // Prozent reads the column named "% offen", so the property name and column name
            // differ entirely.
            get { return GetValue<int>("% offen"); }
        }
        public string Zahlstatus
        {
            get { return GetValue<string>(); }
        }
        public string Bemerkung
        {
            get { return GetValue<string>(); }
        }
        public int FirmaId
        {
            get { return GetValue<int>("#Firma"); }
        }
        public string Forderungsalter
        {
            get { return GetValue<string>(); }
        }
        public int ForderungsalterTage
        {
            get { return GetValue<int>(); }
        }

        public ForderungslisteItem(DataRow row)
            : base(row)
        {
        }
    }
}
