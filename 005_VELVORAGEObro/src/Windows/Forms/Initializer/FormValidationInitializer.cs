/*
 * Blocks closing a form with DialogResult OK while the supplied validation delegate returns false.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	public class FormValidationInitializer
	{
		private readonly Func<bool> IsValid;
		private readonly Form form;

		public FormValidationInitializer(Form form, Func<bool> validate)
		{
			this.IsValid = validate;
			this.form = form;

			form.FormClosing += form_FormClosing;
		}

		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			// && binds before ||, so an earlier cancel is kept and validate runs only for OK
			// closes; e.g. OK with validate false cancels, and a Cancel close never calls
			// validate.
			e.Cancel = e.Cancel || this.form.DialogResult == DialogResult.OK && this.IsValid.Invoke() == false;
		}
	}
}
