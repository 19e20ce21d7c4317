using System.Data;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public partial class TagebuchController
    {
        /// <summary>
        /// Announces the hour totals anew whenever the table changes; null while there is no table.
        /// </summary>
        private DataTableChangedTrigger CreateTrigger(DataTable dataTable)
        {
            if (dataTable == null)
                return null;

            var trigger = new DataTableChangedTrigger(dataTable);
            trigger.DataChanged += () =>
            {
                OnPropertyChanged(nameof(GesamtStunden));
                OnPropertyChanged(nameof(Überstunden));
                OnPropertyChanged(nameof(GesamtStundenAbzurechnen));
            };
            return trigger;
        }
    }
}
