/*
 * Describes a vehicle row with a name, optional references for type, driver and instrument, a
 * required FirmaId, and flags.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IKraftfahrzeugItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(50)]
        string Name { get; set; }

        [DisplayName("Art")]
        int? FahrzeugartId { get; set; }

        [DisplayName("Begründung nötig")]
        bool BegründungNötig { get; set; }

        [DisplayName("Fahrer")]
        int? FahrerId { get; set; }

        [DisplayName("Instrument")]
        int? InstrumentId { get; set; }

        bool Zugelassen { get; set; }

        /// <summary>
        /// A nullable bool, so it has three states: true, false, or not set.
        /// </summary>
        bool? Privat { get; set; }

        /// <summary>
        /// Non-nullable, unlike the other reference ids here, so every vehicle holds a Firma id.
        /// </summary>
        [DisplayName("Firma")]
        int FirmaId { get; set; }

        bool Gesperrt { get; set; }

        /// <summary>
        /// Nullable, so a row may have no sort position.
        /// </summary>
        int? Sortierung { get; set; }
    }
}
