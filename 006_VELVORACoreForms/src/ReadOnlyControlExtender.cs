/*
 * An extender provider that adds a designer ReadOnly property to text boxes, DevExpress editors
 * and checked list boxes. The set of marked controls answers GetReadOnly. Text boxes and editors
 * pass the flag to their own ReadOnly. Checked list boxes instead get an ItemCheck handler that
 * cancels every check change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Makes controls read-only in the designer: text boxes and editors through their ReadOnly,
    /// check lists by keeping every check as it is; the content stays readable and scrollable.
    /// </summary>
    [ProvideProperty("ReadOnly", typeof(Control))]
    public class ReadOnlyControlExtender : Component, IExtenderProvider
    {
        private readonly HashSet<Control> readOnlyControls = new HashSet<Control>();

        public bool CanExtend(object extendee) => extendee is TextBoxBase || extendee is BaseEdit || extendee is CheckedListBox;

        [DefaultValue(false)]
        public bool GetReadOnly(Control control) => readOnlyControls.Contains(control);

        public void SetReadOnly(Control control, bool readOnly)
        {
            switch (control)
            {
                case TextBoxBase textBox:
                    textBox.ReadOnly = readOnly;
                    break;
                case BaseEdit edit:
                    edit.ReadOnly = readOnly;
                    break;
                // The Contains guard stops a second true from subscribing KeepCheck twice;
                // unsubscribing a handler that was never added does nothing.
                case CheckedListBox checkedList when readOnly && !readOnlyControls.Contains(control):
                    checkedList.ItemCheck += KeepCheck;
                    break;
                case CheckedListBox checkedList when !readOnly:
                    checkedList.ItemCheck -= KeepCheck;
                    break;
            }
            if (readOnly)
            {
                readOnlyControls.Add(control);
            }
            else
            {
                readOnlyControls.Remove(control);
            }
        }

        private static void KeepCheck(object sender, ItemCheckEventArgs e)
        {
            // Setting the new value back to the current one undoes the user's click.
            e.NewValue = e.CurrentValue;
        }
    }
}
