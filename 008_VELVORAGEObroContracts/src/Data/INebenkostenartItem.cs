/*
 * Defines a Nebenkostenart row with names, an invoice position number, a decimal price and
 * references. It also holds a colour and a Gesperrt flag.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface INebenkostenartItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        [StringLength(12)]
        string PositionsnrRechnung { get; set; }

        /// <summary>
        /// Decimal, which keeps money values free of binary floating-point rounding.
        /// </summary>
        decimal Preis { get; set; }

        int AbrechnungsartId { get; set; }

        /// <summary>
        /// Links each Nebenkostenart to a Nebenkostengruppe through a non-nullable id.
        /// </summary>
        int NebenkostengruppeId { get; set; }

        int Farbe { get; set; }

        bool Gesperrt { get; set; }
    }
}
