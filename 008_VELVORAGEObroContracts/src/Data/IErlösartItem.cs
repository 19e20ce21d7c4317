/*
 * Defines the editable fields of an Erlösart row, with StringLength caps on its text fields.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IErlösartItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(6)]
        string Kapitel { get; set; }

        /// <summary>
        /// A plain int, so it always holds a number; KontoId below may be null.
        /// </summary>
        int GeoKonto { get; set; }

        int? KontoId { get; set; }

        [StringLength(4)]
        string Buchungstyp { get; set; }

        [StringLength(50)]
        string Text { get; set; }

        int? Farbe { get; set; }
    }
}
