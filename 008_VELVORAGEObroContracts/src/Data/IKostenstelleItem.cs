/*
 * Defines a Kostenstelle row with a number, short and long names, a description and a Gesperrt
 * flag.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IKostenstelleItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        int Nummer { get; set; }

        [StringLength(5)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// At 200 characters, this is the longest text field in this row.
        /// </summary>
        [StringLength(200)]
        string Beschreibung { get; set; }

        bool Gesperrt { get; set; }
    }
}
