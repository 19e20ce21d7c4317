/*
 * Opens the Auftragsübersicht wizard as a modal dialog, creating a new form from the injected
 * factory on every call.
 */
using System;

namespace VELVORA.GEObüro.WizardAuftragsübersicht.Services
{
    public class WizardFormService : IWizardFormService
    {
        private readonly Func<Forms.AuftragsübersichtWizardForm> wizardFormControl;

        public WizardFormService(Func<Forms.AuftragsübersichtWizardForm> wizardFormControl)
        {
            this.wizardFormControl = wizardFormControl;
        }

        public void Open()
        {
            // The form is disposed as soon as ShowDialog returns, so each Open works with a fresh
            // instance.
            using (var form = wizardFormControl())
            {
                form.ShowDialog();
            }
        }
    }
}
