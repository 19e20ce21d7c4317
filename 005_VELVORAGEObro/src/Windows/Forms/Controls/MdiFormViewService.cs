/*
 * Closes views by name inside the main MDI form. Matching child forms are closed at once, but the
 * search stops at the form hosting this service. A request for the main form itself is deferred
 * until the view form closes; then the main form is closed and ViewClosed is raised.
 */
using VELVORA.Core.Contracts.Views;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class MdiFormViewService : IViewService
    {
        readonly Lazy<Form> viewForm;
        private readonly Lazy<GEObüroMain> mainForm;

        public MdiFormViewService(Lazy<Form> viewForm,
            Lazy<GEObüroMain> mainForm)
        {
            this.mainForm = mainForm;
            this.viewForm = viewForm;
        }

        public event Action<string> ViewClosed;

        private void MainForm_Closed(object sender, EventArgs e)
        {
            viewForm.Value.Closed -= MainForm_Closed;
            // BeginInvoke queues the close on the main form's message loop instead of closing it
            // inside the view form's Closed handler. SaveSettingsWhileClosingActive is cleared
            // first.
            mainForm.Value.BeginInvoke(() =>
            {
                mainForm.Value.SaveSettingsWhileClosingActive = false;
                mainForm.Value.DialogResult = DialogResult.None;
                mainForm.Value.Close();
            });
            ViewClosed?.Invoke(null);
        }
        private bool IsMainView(string name)
        {
            return mainForm.Value.Name == name;
        }

        public bool? CloseView(string name)
        {
            if (IsMainView(name))
            {
                SubScribeToMainFormClosed();
                return null;
            }
            return CloseAllMdiFormsByName(name);
        }

        private void SubScribeToMainFormClosed()
        {
            // Removing before adding keeps a single subscription when the main view is requested
            // more than once.
            viewForm.Value.Closed -= MainForm_Closed;
            viewForm.Value.Closed += MainForm_Closed;
        }

        private bool? CloseAllMdiFormsByName(string name)
        {
            if (mainForm.Value == null)
                return null;
            FormDetail form = null;
            var result = false;
            // Repeats FindFormDetail until it finds nothing. Two matching forms give two closes
            // and true, while meeting the view form ends the loop with false.
            do
            {
                form = mainForm.Value.FindFormDetail(name, true);
                if (IsViewForm(form))
                {
                    form = null;
                    result = false;
                }
                else if (form != null)
                {
                    form.Close();
                    result = true;
                }
            }
            while (form != null);
            return result;
        }
        private bool IsViewForm(FormDetail form)
        {
            return viewForm.Value == form;
        }
    }
}
