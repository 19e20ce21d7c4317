/*
 * Stops a form from closing with DialogResult.OK while the given validation delegate returns
 * false. Closes with any other result are not validated.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class FormValidationInitializer
    {
        private readonly Func<bool> IsValid;
        private readonly Form form;

        public FormValidationInitializer(Form form, Func<bool> validate)
        {
            IsValid = validate;
            this.form = form;
            form.FormClosing += form_FormClosing;
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // && binds tighter than ||, so an earlier cancel is kept, and validate runs only for
            // an OK close.
            e.Cancel = e.Cancel || form.DialogResult == DialogResult.OK && !IsValid();
        }
    }
}
