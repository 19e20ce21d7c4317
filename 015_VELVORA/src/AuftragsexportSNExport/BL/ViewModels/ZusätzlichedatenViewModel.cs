/*
 * Offers a command that creates the additional data through a lazily created controller. The
 * command is enabled only while that controller reports creation as required.
 */
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.Core.Commands;
using System;

namespace VELVORA.AuftragsexportSNExport.BL.ViewModels
{
    internal class ZusätzlichedatenViewModel : IZusätzlichedatenViewModel
    {
        private Lazy<IZusätzlichedatenController> ZusätzlichedatenController;

        public DefaultCommand CreateZusätzlichedatenCommand { get; }

        public ZusätzlichedatenViewModel(Lazy<IZusätzlichedatenController> zusätzlichedatenController)
        {
            ZusätzlichedatenController = zusätzlichedatenController;

            CreateZusätzlichedatenCommand = new DefaultCommand(
                _ => ZusätzlichedatenController.Value.CreateZusätzlicheDaten(),
                _ => CanCreateZusätzlicheDaten());
        }

        private bool CanCreateZusätzlicheDaten()
        {
            // Passes false where NavigationViewModel passes the don't-show-again dialog flag, so
            // this check is made as if that flag were off.
            return ZusätzlichedatenController.Value.IsZusätzlicheDatenCreationRequired(false);
        }
    }
}
