/*
 * Declares a change-notifying data row that links an optional AuftragsartId to a VorgangsartId,
 * with an Auswahl flag.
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
