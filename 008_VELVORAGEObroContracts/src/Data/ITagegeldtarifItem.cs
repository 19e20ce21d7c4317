/*
 * Defines a Tagegeldtarif row with a name of at most 4 characters, a formula text of at most 50
 * and a colour.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface ITagegeldtarifItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Name { get; set; }

        [StringLength(50)]
        string Formel { get; set; }

        int Farbe { get; set; }
    }
}
