/*
 * Persists which of a group of check edits used as radio options is selected, saving the selected
 * edit's Name as a string. Name, Control and Tag all come from a BaseEditSettingsItem built on the
 * first edit. A callback registered for each edit keeps checkedEditName current, and SaveSettings
 * returns that cached name without scanning the edits again.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Initializer;
using System.Linq;

namespace VELVORA.Core.Forms.Settings
{
    public class RadioEditsSettingsItem : ISettingsItem
    {
        private readonly CheckEdit[] checkEdits;
        private readonly BaseEditSettingsItem baseEditSettingsItem;
        private string checkedEditName;

        public RadioEditsSettingsItem(params CheckEdit[] checkEdits)
        {
            this.checkEdits = checkEdits;
            // An empty array throws IndexOutOfRangeException here, so at least one edit is
            // required.
            var firstCheckEdit = checkEdits[0];

            baseEditSettingsItem = new BaseEditSettingsItem(firstCheckEdit);

            foreach (var checkEdit in this.checkEdits)
            {
                #pragma warning disable CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
                // The initializer instance is not kept; the SetCheckEdit callback passed to it is
                // what updates checkedEditName.
                new BaseEditStandardSettingInitializer<bool?>(checkEdit, o => SetCheckEdit(o));
                #pragma warning restore CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
            }
        }

        private void SetCheckEdit(bool? o)
        {
            // A null value clears the cached name; otherwise it is looked up again, whichever edit
            // raised the callback.
            checkedEditName = !o.HasValue ? null : GetCheckedName();
        }

        private string GetCheckedName()
        {
            foreach (var checkEdit in checkEdits)
            {
                // Matches only a boxed bool true; null, false or values of other types are
                // skipped, and the first true edit in array order wins.
                if (checkEdit.EditValue is true)
                {
                    return checkEdit.Name;
                }
            }

            return null;
        }

        public string Name => baseEditSettingsItem.Name;

        public string Control => baseEditSettingsItem.Control;

        public object Tag
        {
            get => baseEditSettingsItem.Tag;
            set => baseEditSettingsItem.Tag = value;
        }

        /// <summary>
        /// Only the first edit with a matching name is set to true; the other edits are left as
        /// they are here.
        /// </summary>
        private void SetCheckedForName(string name)
        {
            foreach (var checkEdit in checkEdits)
            {
                if (checkEdit.Name == name)
                {
                    checkEdit.EditValue = true;
                    break;
                }
            }
        }

        public void RestoreSettings(object data)
        {
            // Non-string data becomes null, which changes no edit and makes SaveSettings return
            // null until the callback runs again.
            checkedEditName = data as string;
            if (checkedEditName != null)
            {
                SetCheckedForName(checkedEditName);
            }
        }

        public object SaveSettings()
        {
            return checkedEditName;
        }

        public bool CanSaveSettings()
        {
            // Saving is allowed if at least one edit in the group is visible.
            return checkEdits.Any(edit => edit.Visible);
        }
    }
}
