/*
 * A change-notifying data row that pairs a nullable AuftragsartId with a TätigkeitsartId and a
 * bool Auswahl flag.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    public interface IAuftragsartTätigkeitsart : IDataRow, INotifyPropertyChanged
    {
        int? AuftragsartId { get; set; }

        bool Auswahl { get; set; }

        int TätigkeitsartId { get; set; }
    }
}
