/*
 * Defines an instrument row with a read-only Id, a name of at most 50 characters, an inventory
 * number and a Gesperrt flag.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IInstrumentItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(50)]
        string Name { get; set; }

        int Inventarnr { get; set; }

        bool Gesperrt { get; set; }
    }
}
