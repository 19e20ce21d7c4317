/*
 * Binds a CheckEdit to a data source property. For radio-style edits it pushes changes to the
 * source as soon as the check state changes. BindCheckedPoco binds EditValue with immediate
 * updates. An instance binds Checked through AddBinding and, when the edit is drawn as a radio
 * button, attaches a handler that writes every binding of the edit back on a later message-loop
 * turn.
 */
using System;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Initializer
{
    public class CheckEditBinder
    {
        private readonly CheckEdit edit;
        private readonly bool onlyIfCheckedAndFocused;

        public static void BindCheckedPoco(CheckEdit edit, object bindTo, string propertyName)
        {
            edit.DataBindings.Add("EditValue", bindTo, propertyName, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        public CheckEditBinder(CheckEdit edit, bool onlyIfCheckedAndFocused = false)
        {
            this.onlyIfCheckedAndFocused = onlyIfCheckedAndFocused;
            this.edit = edit;
        }

        public System.Windows.Forms.Binding AddBinding(object bindTo, string propertyName)
        {
            var binding = edit.DataBindings.Add("Checked", bindTo, propertyName);

            if (edit.Properties.CheckBoxOptions.Style == DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio || edit.Properties.CheckStyle == DevExpress.XtraEditors.Controls.CheckStyles.Radio)
            {
                edit.CheckedChanged -= RadioButton_CheckedChanged;
                // Removing the handler before adding it keeps a single subscription when
                // AddBinding is called more than once on the same edit.
                edit.CheckedChanged += RadioButton_CheckedChanged;
            }
            return binding;
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            var editSender = (CheckEdit)sender;
            // The handler is detached while it runs, so a CheckedChanged raised during it does not
            // re-enter it.
            editSender.CheckedChanged -= RadioButton_CheckedChanged;

            // With onlyIfCheckedAndFocused set, only an edit that is now checked and focused
            // writes back; an edit losing its check, or one changed while unfocused, is skipped.
            if (!onlyIfCheckedAndFocused || (editSender.Checked && editSender.Focused))
                editSender.FindForm().BeginInvoke(new Action(() =>
                {
                    // Every binding on the control is written, not only the Checked one.
                    foreach (System.Windows.Forms.Binding b in ((System.Windows.Forms.Control)sender).DataBindings)
                    {
                        b.WriteValue();
                    }
                }));

            editSender.CheckedChanged += RadioButton_CheckedChanged;
        }
    }
}
