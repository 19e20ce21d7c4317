/*
 * Shows and activates a form's first owned form when the form gains focus, and hides it when the
 * form loses focus. Only OwnedForms[0] is handled, and a form without owned forms is left alone.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class BringSubFormToFrontOnFocus
    {
        /// <summary>
        /// The Enter and Leave subscriptions keep this instance alive for as long as the form
        /// exists.
        /// </summary>
        public BringSubFormToFrontOnFocus(Form form)
        {
            form.Enter += OnFocused;
            form.Leave += OnLeave;
        }

        private void OnFocused(object sender, EventArgs e)
        {
            var form = sender as Form;
            if (form != null && form.OwnedForms.Length > 0)
            {
                var secondForm = form.OwnedForms[0];
                secondForm.Show();
                secondForm.Activate();
            }
        }

        private void OnLeave(object sender, EventArgs e)
        {
            var form = sender as Form;
            if (form != null && form.OwnedForms.Length > 0)
            {
                var secondForm = form.OwnedForms[0];
                secondForm.Hide();
            }
        }
    }
}
