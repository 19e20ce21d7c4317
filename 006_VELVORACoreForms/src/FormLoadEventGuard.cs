/*
 * Turns a user control's Load into a notification tied to its hosting form. When the control
 * loads, its form is registered. The guard raises Load at once if the form is already open;
 * otherwise it waits for the form's own Load and then raises Load followed by Loaded.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// When any control on a form trigger the Load event. 
    /// The guard is triggered first.
    /// </summary>
    public class FormLoadEventGuard
    {
        private Form form;
        public event EventHandler Load;
        public event Action<Form> Loaded;

        public FormLoadEventGuard(XtraUserControl control)
        {
            control.Load += OnControlLoad;
        }

        private void OnControlLoad(object sender, EventArgs e)
        {
            Form form = (sender as XtraUserControl)?.FindForm();
            if (form != null)
                RegisterForm(form);
        }

        public void RegisterForm(Form form)
        {
            if (this.form != null) 
                form.Load -= form_Load;

            this.form = form;
            // A form counts as loaded once it appears in Application.OpenForms; in that branch
            // only Load is raised, never Loaded.
            if (IsFormLoaded(form))
                OnLoad();
            else
            {
                form.Load += form_Load;
            }
            form.Disposed += Form_Disposed;
        }

        /// <summary>
        /// Disposal detaches both handlers so the guard stops reacting to the disposed form.
        /// </summary>
        private void Form_Disposed(object sender, EventArgs e)
        {
            Form form = (Form)sender;
            form.Disposed -= Form_Disposed;
            form.Load -= form_Load;
        }

        private void form_Load(object sender, EventArgs e)
        {
            // Unsubscribing first makes each registration raise the pair of events at most once.
            form.Load -= form_Load;
            OnLoad();
            OnLoaded();
        }

        protected void OnLoad()
        {
            Load?.Invoke(form, EventArgs.Empty);
        }

        private void OnLoaded()
        {
            Loaded?.Invoke(form);
        }
        private bool IsFormLoaded(Form form)
        {
            bool loaded = false;

            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm == form)
                {
                    loaded = true;
                    break;
                }
            }

            return loaded;
        }
    }
}
