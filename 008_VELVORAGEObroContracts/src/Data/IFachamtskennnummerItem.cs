/*
 * Defines a Fachamtskennnummer row holding only a read-only Id and a name of at most 200
 * characters.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IFachamtskennnummerItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(200)]
        string Name { get; set; }
    }
}
