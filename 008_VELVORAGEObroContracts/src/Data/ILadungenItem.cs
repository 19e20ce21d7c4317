/*
 * Represents one entry of a Ladungen list as a change-notifying row. It combines address and
 * address-type text, parcel fields (Gemarkung, Flur, Flurstück) and an optional Termin. Send,
 * Adresstyp and Adresstypen can be set; the rest is read-only. A Reset method returns the
 * properties to their defaults.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ILadungenItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Read-only and without DisplayName, so callers can only observe it and its label is the
        /// property name.
        /// </summary>
        bool Geerbt { get; }

        /// <summary>
        /// The only boolean here that callers can change; its label is "Versenden an".
        /// </summary>
        [DisplayName("Versenden an")]
        bool Send { get; set; }

        [DisplayName("Adresse")]
        [Column("#Adresse")]
        int AdresseId { get; }

        /// <summary>
        /// Adresstyp and Adresstypen come as a singular and plural pair of settable texts;
        /// AdresstypInfo and AdresstypInfos mirror them read-only.
        /// </summary>
        [DisplayName("Adresstyp")]
        string Adresstyp { get; set; }

        [DisplayName("Adresstypen")]
        string Adresstypen { get; set; }

        [DisplayName("Adressinfo")]
        string AdressInfo { get; }

        [DisplayName("Adresstypinfo")]
        string AdresstypInfo { get; }

        [DisplayName("Adresstypinfos")]
        string AdresstypInfos { get; }

        /// <summary>
        /// A plain int without a Column attribute, unlike AdresseId.
        /// </summary>
        [DisplayName("Person")]
        int Person { get; }

        [DisplayName("Gemarkung")]
        [Column("#Gemarkung")]
        int? GemarkungsId { get; }

        /// <summary>
        /// Flur and Flurstück are held as strings, not numbers.
        /// </summary>
        [DisplayName("Flur")]
        string Flur { get; }

        [DisplayName("Flurstück")]
        string Flurstück { get; }

        [DisplayName("Termin")]
        DateTime? Termin { get; }

        /// <summary>
        /// Sets properties to default.
        /// </summary>
        void Reset();
    }
}
