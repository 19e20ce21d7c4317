/*
 * Defines a Reiseart row with names, a factor, and Haushaltsstelle, Kostenstelle and Sachkonto
 * texts of at most 20 characters each.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IReiseartItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// A float, so the factor carries binary floating-point precision, not exact decimals.
        /// </summary>
        float Faktor { get; set; }

        [StringLength(20)]
        string Haushaltsstelle { get; set; }

        bool Gesperrt { get; set; }

        [StringLength(20)]
        string Kostenstelle { get; set; }

        [StringLength(20)]
        string Sachkonto { get; set; }
    }
}
