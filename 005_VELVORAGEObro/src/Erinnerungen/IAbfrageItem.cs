/*
 * A stored query entry as a notifying data row, with a name and three start-up flags. The
 * DisplayName texts give the German captions that grids and property editors can show.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Erinnerungen
{
    public interface IAbfrageItem : IDataRow, INotifyPropertyChanged
    {
        [DisplayName("Abfrage")]
        string Name { get; set; }

        [DisplayName("Öffnen beim Start")]
        bool OpenDuringApplicationStart { get; set; }

        [DisplayName("Öffnen, wenn Daten vorhanden")]
        bool OpenIfDataExist { get; set; }

        [DisplayName("Benachrichtigen, wenn Daten vorhanden")]
        bool NotifyIfDataExist { get; set; }
    }
}
