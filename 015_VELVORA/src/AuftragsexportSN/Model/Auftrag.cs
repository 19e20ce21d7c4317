/*
 * Holds the fields of one order as plain properties. A reader can fill them column by column
 * through Set, which finds the matching property by reflection. The attribute from the
 * PropertyChanged namespace supplies change notification.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PropertyChanged;
using System;

namespace VELVORA.AuftragsexportSN.Model
{
    [AddINotifyPropertyChangedInterface]
    internal class Auftrag : IAuftrag
    {
        /// <summary>
        /// Cached once in the constructor so that every Set call reuses it; GetType gives the
        /// runtime type, so a subclass's properties are found too.
        /// </summary>
        private readonly Type type;
        private string name;

        public Auftrag()
        {
            type = GetType();
        }

        public int Id { get; set; }
        public string Nummer { get; set; }
        public string Name
        {
            get => name;
            // Hyphens become underscores, e.g. "A-12-b" is stored as "A_12_b"; null stays null.
            set => name = value?.Replace('-', '_');
        }
        public string Auftragsart { get; set; }
        public string AuftragsartKurzname { get; set; }
        public string Firma { get; set; }
        public int FirmaAdresseId { get; set; }
        public string Zulassungsnummer { get; set; }
        public string Lage { get; set; }
        public DateTime AuftragsErstellungsDatum { get; set; }
        public DateTime AuftragsAenderungsDatum { get; set; }
        public string Anlass { get; set; }
        public string Hinweis { get; set; }
        public int? Abschnitt { get; set; }

        internal void Set(string spaltenName, object spaltenWert)
        {
            // The column name must match a property name exactly, or GetProperty returns null and
            // the call throws; DBNull is turned into null, and any other value must fit the
            // property's type.
            type.GetProperty(spaltenName).SetValue(this, spaltenWert == DBNull.Value ? null : spaltenWert);
        }
    }
}
