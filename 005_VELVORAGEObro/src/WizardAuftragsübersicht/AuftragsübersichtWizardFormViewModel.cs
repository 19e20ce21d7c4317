/*
 * Exposes the controller's tables as grid data sources and wraps the save in a command for the
 * wizard form.
 */
using System.Data;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.WizardAuftragsübersicht
{
    public class AuftragsübersichtWizardFormViewModel
    {
        private readonly AuftragsübersichtWizardFormController controller;

        public DataTable VorgangsartenDataSource
        {
            get { return controller.GetVorgangsartenDataTable(); }
        }

        public DataTable VorgangsartenNichtAnzeigenDataSource
        {
            // Returns the same cached table as VorgangsartenDataSource, so both bindings show and
            // edit the same rows.
            get { return controller.GetVorgangsartenDataTable(); }
        }

        public DataTable RechtegruppeDataSource
        {
            // Each read calls GetRechtegruppe, which loads the repository again and refills the
            // flag columns.
            get { return controller.GetRechtegruppe(); }
        }

        public DefaultCommand ProcessCommand { get; }

        public AuftragsübersichtWizardFormViewModel(AuftragsübersichtWizardFormController controller)
        {
            // The lambda reads this.controller only when the command executes, so assigning the
            // field after creating the command still works.
            ProcessCommand = new DefaultCommand(o => this.controller.SaveAuftragsübersicht());
            this.controller = controller;
        }
    }
}
