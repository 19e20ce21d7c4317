/*
 * Defines a Titel row with a name, an Adelstitel and an AkademischerTitel, each at most 50
 * characters.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ITitelItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(50)]
        string Name { get; set; }

        [StringLength(50)]
        string Adelstitel { get; set; }

        [StringLength(50)]
        string AkademischerTitel { get; set; }
    }
}
