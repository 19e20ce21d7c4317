/*
 * Defines a Namenszusatz row as a read-only Id and a name of at most 50 characters.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface INamenszusatzItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(50)]
        string Name { get; set; }
    }
}
