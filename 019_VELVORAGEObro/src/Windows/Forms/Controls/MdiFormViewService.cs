/*
 * Closes named views inside an MDI window, where the view form and its siblings are children of
 * one MDI parent. A request for "GEObüroMain" only subscribes to the view form's Closed event.
 * When that form closes, the handler closes the MDI parent too and raises ViewClosed with null.
 * Any other name closes every MDI sibling with that Name, except the view form itself.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Views;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class MdiFormViewService : IViewService
    {
        private readonly Lazy<Form> viewForm;


        public MdiFormViewService(Lazy<Form> viewForm)
        {
            this.viewForm = viewForm;
        }


        private bool IsMainView(string name) => name == "GEObüroMain";
        private void MainForm_Closed(object sender, EventArgs e)
        {
            // The handler removes itself so that it runs only once for each subscription.
            viewForm.Value.Closed -= MainForm_Closed;
            var mainForm = GetMainForm();
            mainForm.DialogResult = DialogResult.None;
            mainForm.Close();
            ViewClosed?.Invoke(null);
        }


        public event Action<string> ViewClosed;
        public void CloseView(string name)
        {
            if (IsMainView(name))
            {
                SubScribeToMainFormClosed();
                return;
            }
            var mainForm = GetMainForm();
            CloseAllMdiFormsByName(name, mainForm);
        }

        private void SubScribeToMainFormClosed()
        {
            // Removing before adding keeps repeated CloseView("GEObüroMain") calls from attaching
            // the handler more than once.
            viewForm.Value.Closed -= MainForm_Closed;
            viewForm.Value.Closed += MainForm_Closed;
        }

        private void CloseAllMdiFormsByName(string name, Form mainForm)
        {
            // A view form without an MDI parent has no siblings to close.
            if (mainForm is null)
                return;

            foreach (Form child in mainForm.MdiChildren)
            {
                if (child != viewForm.Value && child.Name == name)
                    child.Close();
            }
        }

        private Form GetMainForm() => viewForm.Value.MdiParent;
    }
}
