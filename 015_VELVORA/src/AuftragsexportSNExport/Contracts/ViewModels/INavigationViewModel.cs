/*
 * Exposes back, next and cancel commands, the current wizard page and the flag for hiding the
 * additional-data dialog.
 */
using VELVORA.AuftragsexportSNExport.Model.Enums;
using VELVORA.Core.Commands;

namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    public interface INavigationViewModel
    {
        DefaultCommand PrevCommand { get; }
        DefaultCommand NextCommand { get; }
        DefaultCommand AbbrechenCommand { get; }
        WizardPage CurrentPage { get; set; }
        bool DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen { get; set; }
    }
}
