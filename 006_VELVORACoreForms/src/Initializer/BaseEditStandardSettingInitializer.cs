/*
 * Gives an editor a context menu with two items. One passes the editor's current value, converted
 * to T, to a caller-supplied action; the other passes default(T). Both items are hidden while the
 * editor is disabled, and this is checked again each time the menu opens.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Initializer
{
    public static class BaseEditStandardSettingInitializerExtensions
    {
        public static void SetSettingsTo<T>(this BaseEdit edit, Action<T> clickAction)
        {
            new BaseEditStandardSettingInitializer<T>(edit, clickAction);
        }
        public static void SetSettingsTo(this CheckEdit edit, Action<bool?> clickAction)
        {
            new BaseEditStandardSettingInitializer<bool?>(edit, clickAction);
        }
    }

    public class BaseEditStandardSettingInitializer<T>
    {
        public BaseEditStandardSettingInitializer(BaseEdit edit, Action<T> clickAction)
        {
            {
                ContextMenu cm = new ContextMenu();
                MenuItem setStandardItem = cm.MenuItems.Add("Als Standardwert", (_, _) => clickAction(GetValue(edit.EditValue)));
                MenuItem removeStandardItem = cm.MenuItems.Add("Standardwert löschen", (_, _) => clickAction(default));
                edit.ContextMenu = cm;
                cm.Popup += (_, _) =>
                {
                    setStandardItem.Visible = edit.Enabled;
                    removeStandardItem.Visible = edit.Enabled;
                };
            }
        }

        private T GetValue(object o)
        {
            try
            {
                // A nullable target converts to its underlying type. With T as int?, "42" becomes
                // 42, while null or "abc" throws inside ChangeType and yields default, which is
                // null.
                var defaultNullableType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)Convert.ChangeType(o, defaultNullableType);
            }
            catch
            {
                return default;
            }
        }
    }
}
