/*
 * Exposes one data row's XRechnung order fields as typed properties; only Projektnummer and
 * Projektname are writable. Each getter reads a named column through GetValue, and the two setters
 * write back through SetValue and then raise a change notification. Integer columns for the
 * location scheme and the country are turned into ZUGFeRD library enums. DisplayName attributes
 * and GetFieldText supply labels that include BT numbers.
 */
using System;
using System.ComponentModel;
using System.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.Core.Data;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;

namespace VELVORA.GEObüro.Data.ERechnung
{
    public class XRechnungAuftrag : DataRowItem, IXRechnungAuftrag
    {
        public string Vergabenummer => GetValue<string>("XRechnungVergabenummer");
        public string Bestellnummer => GetValue<string>("XRechnungBestellnummer");

        public int? Bemerkungsart => GetValue<int?>("XRechnungBemerkungsart");
        public string Bemerkung => GetValue<string>("XRechnungBemerkung");
        /// <summary>
        /// A null remark kind falls back to Unbekannt, so callers always get a defined enum value.
        /// </summary>
        public XRechnungBemerkungsart BemerkungsartEnum => Bemerkungsart != null ? (XRechnungBemerkungsart) Bemerkungsart : XRechnungBemerkungsart.Unbekannt;

        public string Vertragsnummer => GetValue<string>("XRechnungVertragsnummer");
        public string Auftragsnummer => GetValue<string>("XRechnungAuftragsnummer");

        /// <summary>
        /// The setter compares the new value ordinally with the current column value and returns
        /// early on equality, so assigning the same text neither writes the row nor raises
        /// PropertyChanged.
        /// </summary>
        public string Projektnummer
        {
            get => GetValue<string>("XRechnungProjektnummer");
            set
            {
                if (string.Equals(Projektnummer, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(value, "XRechnungProjektnummer");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Follows the same compare, write, notify order as Projektnummer.
        /// </summary>
        public string Projektname
        {
            get => GetValue<string>("XRechnungProjektname");
            set
            {
                if (string.Equals(Projektname, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(value, "XRechnungProjektname");
                OnPropertyChanged();
            }
        }

        public string Geschäftsnummer => GetValue<string>("XRechnungGeschäftsnummer");

        [DisplayName("Lieferinformation Name (BT-70)")]
        public string LieferinfoName => GetValue<string>("XRechnungLieferName");
        [DisplayName("Lieferinformation Ortskennung ID (BT-71)")]
        public string LieferinfoKennungOrtID => GetValue<string>("XRechnungLieferKennungID");
        [DisplayName("Lieferinformation Ortskennung (BT-71)")]
        public GlobalIDSchemeIdentifiers? LieferinfoKennungOrt
        {
            // A null column gives null; any stored integer is cast to GlobalIDSchemeIdentifiers
            // without checking that it names a defined member.
            get
            {
                var id = GetValue<int?>("XRechnungLieferKennung");
                return id != null ? (GlobalIDSchemeIdentifiers?)id.Value : null;
            }
        }

        [DisplayName("Lieferinformation Straße + Hausnummer (BT-75)")]
        public string LieferinfoStraßeHausnummer => GetValue<string>("XRechnungLieferStraßeHausnummer");
        [DisplayName("Lieferinformation Adresszusatz1 (BT-76)")]
        public string LieferinfoAdressZusatz1 => GetValue<string>("XRechnungLieferinfoAdressZusatz1");
        [DisplayName("Lieferinformation Adresszusatz2 (BT-165)")]
        public string LieferinfoAdressZusatz2 => GetValue<string>("XRechnungLieferinfoAdressZusatz2");
        [DisplayName("Lieferinformation Plz (BT-78)")]
        public string LieferinfoPlz => GetValue<string>("XRechnungLieferinfoPlz");
        [DisplayName("Lieferinformation Ort (BT-77)")]
        public string LieferinfoOrt => GetValue<string>("XRechnungLieferinfoOrt");
        [DisplayName("Lieferinformation Land (BT-80)")]
        public CountryCodes? LieferinfoLand
        {
            // Uses the same null-or-cast pattern as LieferinfoKennungOrt, with CountryCodes as the
            // target enum.
            get
            {
                var id = GetValue<int?>("XRechnungLieferinfoLand");
                return id != null ? (CountryCodes?)id.Value : null;
            }
        }

        public XRechnungAuftrag(DataRow row) : base(row) {}
        
        /// <summary>
        /// Returns a display label for a property name. Only Projektnummer has its own label, so
        /// "Projektnummer" gives "Projektnummer (BT-11)", while any other name is returned as
        /// passed in.
        /// </summary>
        public string GetFieldText(string fieldName)
        {
            return fieldName switch
            {
                nameof(Projektnummer) => "Projektnummer (BT-11)",
                _ => fieldName
            };
        }
    }
}
