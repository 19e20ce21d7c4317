/*
 * Editable user row. DisplayName sets the captions, StringLength limits the text fields, and
 * Column maps the Rechtegruppe and both Dokumentbemerkung ids. ResetPassword is its only method.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IBenutzerItem : IDataRow
    {
        [DisplayName("ID")]
        int Id { get; }

        [DisplayName("Kurzname")]
        [StringLength(4)]
        string Kurzname { get; set; }

        [DisplayName("Benutzername")]
        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// Nullable here, unlike the plain bool Gesperrt on IBenutzer, so callers must handle an
        /// unset value.
        /// </summary>
        [DisplayName("Benutzerstatus")]
        bool? Gesperrt { get; set; }

        [DisplayName("Rechtegruppe")]
        [Column("#Rechtegruppe")]
        int? RechtegruppeId { get; set; }

        [DisplayName("Diktatzeichen")]
        [StringLength(8)]
        string Diktatzeichen { get; set; }

        [DisplayName("Unterschrift")]
        [StringLength(50)]
        string Unterschrift { get; set; }

        [DisplayName("Farbe")]
        int? Farbe { get; set; }

        [DisplayName("Tapi Adresse")]
        [StringLength(50)]
        string TapiAdress { get; set; }

        [DisplayName("GEObüro Mobile")]
        bool WepApp { get; set; }

        /// <summary>
        /// Both Dokumentbemerkung ids use Column strings that share the #DokumentBemerkung part and
        /// differ only in their last segment.
        /// </summary>
        [DisplayName("Dokumentbemerkungen lesen")]
        [Column("#DokumentBemerkung#Dokumentbemerkung_lesen")]
        int? DokumentbermerkungenLesenId { get; set; }

        [DisplayName("Dokumentbemerkungen schreiben")]
        [Column("#DokumentBemerkung#Dokumentbemerkung_schreiben")]
        int? DokumentbermerkungenSchreibenId { get; set; }
        void ResetPassword();
    }
}
