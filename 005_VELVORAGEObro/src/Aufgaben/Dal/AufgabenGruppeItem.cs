/*
 * Wraps one task-group row, exposing a read-only ID and editable Name, Sortierung and Farbe
 * through the DataRowItem accessors. Each setter skips unchanged values and then raises
 * PropertyChanged with the property's name.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.KanbanBoard;
using System;
using System.Data;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
    public class AufgabenGruppeItem : DataRowItem, IAufgabenGruppeItem
    {
        public AufgabenGruppeItem(DataRow row) : base(row) { }

        /// <summary>
        /// No setter: the ID is only ever read from the row.
        /// </summary>
        public int ID => GetValue<int>(null, null, "ID");

        public string Name
        {
            get { return GetValue<string>(null, null, "Name"); }
            set
            {
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;

                SetValue(value, null, "Name");
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Non-nullable here, while a task's own Sortierung is int?.
        /// </summary>
        public int Sortierung
        {
            get { return GetValue<int>(null, null, "Sortierung"); }
            set
            {
                if (Sortierung == value)
                    return;

                SetValue(value, null, "Sortierung");
                OnPropertyChanged("Sortierung");
            }
        }

        public int? Farbe
        {
            get { return GetValue<int?>(null, null, "Farbe"); }
            set
            {
                if (Farbe == value)
                    return;

                SetValue(value, null, "Farbe");
                OnPropertyChanged("Farbe");
            }
        }
    }
}
