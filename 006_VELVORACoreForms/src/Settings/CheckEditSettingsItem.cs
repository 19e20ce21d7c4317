using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Stores whether a check box is checked; stored data that is no bool leaves it unchanged.
    /// </summary>
    public class CheckEditSettingsItem : BaseEditSettingsItem
    {
        public CheckEditSettingsItem(CheckEdit edit) : base(edit)
        {
        }

        public override void RestoreSettings(object data)
        {
            if (data is bool isChecked)
            {
                ((CheckEdit)edit).Checked = isChecked;
            }
        }

        public override object SaveSettings() => ((CheckEdit)edit).Checked;
    }
}
