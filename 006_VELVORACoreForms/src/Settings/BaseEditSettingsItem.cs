/*
 * Wraps a DevExpress editor as a settings item. The editor's name is the key and its type name is
 * Control. EditValue is saved and restored as is, and subclasses override both methods to store
 * other data.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Stores the value of an editor under the editor's name.
    /// </summary>
    public class BaseEditSettingsItem : ISettingsItem
    {
        protected readonly BaseEdit edit;

        public BaseEditSettingsItem(BaseEdit edit)
        {
            this.edit = edit;
        }

        public string Name => edit.Name;

        public string Control => edit.GetType().Name;

        public object Tag { get; set; }

        public virtual void RestoreSettings(object data) => edit.EditValue = data;

        public bool CanSaveSettings() => !edit.IsDisposed;

        public virtual object SaveSettings() => edit.EditValue;
    }
}
