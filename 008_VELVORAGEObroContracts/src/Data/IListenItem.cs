    /*
     * Defines a list row with a name of at most 64 characters, a remark and an optional colour.
     */
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IListenItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Settable, unlike the read-only Id of the other rows in this namespace.
        /// </summary>
        int Id { get; set; }

        [StringLength(64)]
        string Name { get; set; }

        string Bemerkung { get; set; }

        int? Farbe { get; set; }
    }
}
