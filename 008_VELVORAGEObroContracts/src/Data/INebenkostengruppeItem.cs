/*
 * Defines a Nebenkostengruppe row. It shares names, position number, Abrechnungsart and colour
 * with Nebenkostenart, but has no price, group id or Gesperrt flag.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface INebenkostengruppeItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        [StringLength(12)]
        string PositionsnrRechnung { get; set; }

        int AbrechnungsartId { get; set; }

        int Farbe { get; set; }
    }
}
