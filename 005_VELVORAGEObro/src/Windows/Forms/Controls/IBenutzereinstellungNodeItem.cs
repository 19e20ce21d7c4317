/*
 * Describes an observable user-settings node row with a writable auto-save flag, a read-only user
 * id and a read-only name.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public interface IBenutzereinstellungNodeItem : IDataRow, INotifyPropertyChanged
    {
        bool AutomatischSpeichern { get; set; }

        int BenutzerId { get; }

        string Name { get; }
    }
}
