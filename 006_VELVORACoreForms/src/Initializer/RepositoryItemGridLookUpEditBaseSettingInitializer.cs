/*
 * Saves and restores the popup view settings of a grid lookup under the table name, through
 * ISettingsController. Each instance holds one settings item and registers it with the
 * controller's provider on every Popup and CloseUp. If the event comes from a different repository
 * item, the old registration under the table name is removed and a new item is built. CloseUp
 * saves and writes only when AutoSave is on; Popup reads and restores the stored settings.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using System.Linq;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemGridLookUpEditBaseSettingInitializer
    {
        RepositoryItemGridLookUpEditBaseSettingItem settings;
        private readonly string tabellenName;

        public RepositoryItemGridLookUpEditBaseSettingInitializer(RepositoryItemGridLookUpEditBase item, ISettingsController controller, string tabellenName)
        {
            this.tabellenName = tabellenName;
            item.CloseUp += (sender, e) =>
            {
                var lookUpEdit = GetLookUpEdit(sender);
                PresetGenerator(controller, lookUpEdit);

                if (controller.AutoSave)
                {
                    controller.Save(this.tabellenName, settings);
                    controller.Write();
                }
            };

            // Column visibility is recorded by FieldName before Restore and written back
            // afterwards. Restore therefore applies the other settings, while visibility stays as
            // it was when the popup opened. Duplicate FieldNames would make ToDictionary throw.
            item.Popup += (sender, e) =>
            {
                var lookUpEdit = GetLookUpEdit(sender);
                var columnsState = lookUpEdit.View.Columns.ToDictionary(o => o.FieldName, o => o.Visible);

                PresetGenerator(controller, lookUpEdit);
                controller.Read();

                // Have to restore state manuell bcs of the button visible state that we have changed
                controller.Restore(null, true);

                foreach (var columnState in columnsState)
                {
                    lookUpEdit.View.Columns[columnState.Key].Visible = columnState.Value;
                }
            };
        }

        /// <summary>
        /// The sender is either the editor, whose Properties is used, or the repository item
        /// itself; any other type throws at the cast.
        /// </summary>
        RepositoryItemGridLookUpEditBase GetLookUpEdit(object sender)
        {
            return sender is DevExpress.XtraEditors.GridLookUpEditBase baseEdit ? baseEdit.Properties : (RepositoryItemGridLookUpEditBase)sender;
        }

        void PresetGenerator(ISettingsController controller, RepositoryItemGridLookUpEditBase lookUpEdit)
        {
            // A cached item tied to another repository item is discarded first, so that the item
            // registered under this table name belongs to the edit that raised the event.
            if (settings != null && settings.Edit != lookUpEdit)
            {
                ResetSettingsItem(controller);
            }

            if (settings == null)
            {
                settings = new RepositoryItemGridLookUpEditBaseSettingItem(lookUpEdit);
            }

            // Hinzufügen
            controller.SettingItemProvider.AddSettingItem(tabellenName, settings);

            // Remove Event Controls
            lookUpEdit.Disposed -= (o, e) => ResetSettingsItem(controller);

            // Clean Up
            lookUpEdit.Disposed += (o, e) => ResetSettingsItem(controller);
        }

        void ResetSettingsItem(ISettingsController controller)
        {
            // Remove
            controller.SettingItemProvider.Remove(tabellenName);
            settings = null;
        }
    }
}
