/*
 * Defines a project row with a name of at most 128 characters and an Ausblenden flag.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IProjektItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(128)]
        string Name { get; set; }

        bool Ausblenden { get; set; }
    }
}
