/*
 * Exposes the wizard's state for binding: the selected order with its Gemarkungen, Ansätze and
 * addresses, a summary text, the current WizardPage and the dialog-suppression flag. It also
 * exposes one command each for integration, export, navigation, cancelling and creating
 * Zusätzliche Daten.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.AuftragsexportSN.Enums;
using VELVORA.Core.Commands;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IMainViewModel
    {
        IAuftrag SelectedAuftrag { get; }
        string Zusammenfassung { get; set; }
        IEnumerable<IAuftragGemarkung> AuftragGemarkungen { get; }
        /// <summary>
        /// WizardPageDescisions reads this list to decide whether the Ansätze page may be left.
        /// </summary>
        IEnumerable<IAnsatz> Ansätze { get; }
        IEnumerable<IAdresse> Adressen { get; }
        DefaultCommand IntegrateCommand { get; }
        DefaultCommand ExportCommand { get; }
        DefaultCommand PrevCommand { get; }
        DefaultCommand NextCommand { get; }
        DefaultCommand AbbrechenCommand { get; }
        DefaultCommand CreateZusätzlichedatenCommand { get; }
        WizardPage CurrentPage { get; set; }
        bool DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen { get; set; }
    }
}
