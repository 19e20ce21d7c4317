/*
 * A change-notifying data row that pairs a nullable AuftragsartId with a VorgangsartId and a bool
 * Auswahl flag.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    public interface IAuftragsartVorgangsart : IDataRow, INotifyPropertyChanged
    {
        int? AuftragsartId { get; set; }

        bool Auswahl { get; set; }

        int VorgangsartId { get; set; }
    }
}
