/*
 * Defines a Tätigkeitsart row with names, a colour, several boolean switches and a required
 * Vorgangsart reference.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ITätigkeitsartItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        bool Auftragsbezogen { get; set; }

        bool Aussen { get; set; }

        bool SperreIgnorieren { get; set; }

        bool Besonders { get; set; }

        /// <summary>
        /// A non-nullable int, so every Tätigkeitsart holds a Vorgangsart id.
        /// </summary>
        int VorgangsartId { get; set; }

        int Farbe { get; set; }

        bool Gesperrt { get; set; }

        /// <summary>
        /// Geschützt and Trupp are further independent switches next to Gesperrt.
        /// </summary>
        bool Geschützt { get; set; }

        bool Trupp { get; set; }
    }
}
