/*
 * Wraps a settings DataRow and exposes the user id, the name and the AutoSave flag by column name.
 */
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class BenutzereinstellungNodeItem : DataRowItem, IBenutzereinstellungNodeItem
    {
        #region Constructors

        public BenutzereinstellungNodeItem(System.Data.DataRow row) : base(row)
        {
        }

        #endregion // Constructors

        #region Properties

        public int BenutzerId => GetValue<int>("#Benutzer");

        public string Name => GetValue<string>("Name");

        public bool AutomatischSpeichern
        {
            get => GetValue<bool>("AutoSave");
            set
            {
                // Writing the same value returns early, so no row write happens and no change
                // notification is raised.
                if (AutomatischSpeichern == value)
                    return;

                SetValue("AutoSave", value);
                OnPropertyChanged(nameof(AutomatischSpeichern));
            }
        }

        #endregion // Properties
    }
}
