/*
 * Defines an employee-group row with a short name of at most 4 characters, a name and a colour.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IMitarbeitergruppeItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// A non-nullable int, so every group holds a colour value.
        /// </summary>
        int Farbe { get; set; }
    }
}
