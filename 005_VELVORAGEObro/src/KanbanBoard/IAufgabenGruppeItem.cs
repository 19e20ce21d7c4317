/*
 * Describes an observable group data row with an optional colour, a sort order, a name and a
 * read-only ID.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.KanbanBoard
{
    public interface IAufgabenGruppeItem : IDataRow, INotifyPropertyChanged
    {
        int? Farbe { get; set; }

        int Sortierung { get; set; }

        string Name { get; set; }

        int ID { get; }
    }
}
