/*
 * Grid view model for employee groups that, after each save, offers to open hourly-rate editing
 * when new rate rows exist.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.BL.ViewModel;

public class MitarbeitergruppeViewModel : GridViewModel
{
    public MitarbeitergruppeViewModel(
        MitarbeitergruppeController controller,
        Lazy<IUserCommunicator> userCommunicator,
        IMergeService mergeService,
        [KeyFilter(Zugriffsrechte.Mitarbeitergruppe)] IGBZugriffsrecht zugriffsrecht,
        IWaitController waitController) :
        base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
    {
        // The subscription lasts for the lifetime of the view model, so the handler runs after
        // every save.
        Controller.Saved += Controller_Saved;
    }

    private void Controller_Saved(object sender, EventArgs e)
    {
        // Relies on the controller passed to the constructor being this concrete type.
        var controller = (MitarbeitergruppeController)Controller;
        // Because && stops early, the question is asked only when new rows exist.
        if (controller.HasNewMitarbeitergruppeStundensatzRows() && AskForNewMitarbeitergruppen())
        {
            controller.ShowStundensatz();
        }
    }

    private bool AskForNewMitarbeitergruppen()
    {
        return userCommunicator.Value.Question("Mitarbeitergruppen",
            "Sie haben neue Mitarbeitergruppen erfasst.\nMöchten Sie jetzt die Stundensätze bearbeiten?", true);
    }
}
