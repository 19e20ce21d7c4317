/*
 * Adds a "Dokument(e)" section of document commands (view, save as, share, print, copy to the
 * Druckliste, e-mail, history) to a context menu. The commands are created in the constructor and
 * exposed as properties, so they exist before any menu is built. All of them share the same
 * selection and canExecute delegates. The share command is created, shown and returned only when
 * canUwp is true, and otherwise its property stays null. CreateItems adds the entries in one fixed
 * order and returns the commands in another.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Dokumente.Forms.Behaviors;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddDokumentMenuItems : BaseAddMenuItems
    {
        /// <summary>
        /// Data-source delegate passed to every menu entry. The constructor parameter is named
        /// dataSourceFactory.
        /// </summary>
        private Func<object, object> dataSource;
        private bool canUwp;

        public AddDokumentMenuItems
            (Func<object, ISelectableRows> selection, Func<bool> canExecute,
            Func<object, bool> isArchiviert,
            Func<object, object> dataSourceFactory,
            IDokumentInfoController controller,
            IDokumentenManagement dokumentenManagement,
            IGEObüroParameter geobüroParameter,
            IGEObüroEinstellungen geobüroEinstellungen,
            IDruckManager druckManager,
            IDokumentenShareManager shareManager,
            IServiceCreator<IVorgang> vorgangCreator,
            AuftragKorrespondenz auftragKorrespondenz,
            Func<bool> showHistorie,
            bool canUwp)
        {
            dataSource = dataSourceFactory;
            this.canUwp = canUwp;
            DokumentSpeichernCommand                = DokumentSpeichernUnter       .CreateCommand(selection, canExecute, dokumentenManagement);
            // History is enabled only when canExecute and showHistorie both return true. Neither
            // delegate is null-checked, so both must be supplied.
            DokumentHistorieCommand                 = ShowDokumentHistorie         .CreateCommand(selection,()=>canExecute()&&showHistorie(), controller);
            DokumentAnzeigenCommand                 = DokumentAnzeigen             .CreateCommand(selection, canExecute, dokumentenManagement);
            DokumentPerEmailSendenCommand           = DokumentPerEmailSenden       .CreateCommand(selection, canExecute, dokumentenManagement, geobüroParameter, geobüroEinstellungen);
            DokumentPerMailInhaltSendenCommand      = DokumentPerMailInhaltSenden  .CreateCommand(selection, canExecute, dokumentenManagement, geobüroParameter);
            // Without UWP support this property stays null, which is why the menu entry and the
            // returned array also check canUwp.
            if (canUwp)
                DokumentTeilenCommand               = DokumentTeilen               .CreateCommand(selection, canExecute, dokumentenManagement, geobüroParameter, shareManager, canUwp);
            DokumentDruckenCommand                  = DokumentDrucken              .CreateCommand(selection, canExecute, druckManager, dokumentenManagement);
            // Only the copy-to-Druckliste command receives isArchiviert, the Vorgang creator and
            // the order correspondence.
            DokumentInDrucklisteKopierenCommand     = DokumentInDrucklisteKopieren .CreateCommand(selection, canExecute, dokumentenManagement, druckManager, vorgangCreator, auftragKorrespondenz, isArchiviert);
        }

        /// <summary>
        /// Menu order: view, save as, share (optional), print, copy to Druckliste, e-mail, e-mail
        /// content, history.
        /// </summary>
        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            _ = contextMenu.AddSeparator("Dokument(e)");

            _ = contextMenu.AddCommand(
                DokumentAnzeigen.Text,
                DokumentAnzeigen.Icon,
                DokumentAnzeigenCommand,
                dataSource);

            _ = contextMenu.AddCommand(
                DokumentSpeichernUnter.Text,
                DokumentSpeichernUnter.Icon,
                DokumentSpeichernCommand,
                dataSource);

            // Skipped without UWP, because DokumentTeilenCommand is null in that case.
            if (canUwp)
                _ = contextMenu.AddCommand(
                    DokumentTeilen.Text,
                    DokumentTeilen.Icon,
                    DokumentTeilenCommand,
                    dataSource);

            _ = contextMenu.AddCommand(
                DokumentDrucken.Text,
                DokumentDrucken.Icon,
                DokumentDruckenCommand,
                dataSource);

            _ = contextMenu.AddCommand(
                DokumentInDrucklisteKopieren.Text,
                DokumentInDrucklisteKopieren.Icon,
                DokumentInDrucklisteKopierenCommand,
                dataSource);

            _ = contextMenu.AddCommand(
                DokumentPerEmailSenden.Text,
                DokumentPerEmailSenden.Icon,
                DokumentPerEmailSendenCommand,
                dataSource);

            _ = contextMenu.AddCommand(
                DokumentPerMailInhaltSenden.Text,
                DokumentPerMailInhaltSenden.Icon,
                DokumentPerMailInhaltSendenCommand,
                dataSource);

            _ = contextMenu.AddCommand(
                ShowDokumentHistorie.Text,
                ShowDokumentHistorie.Icon,
                DokumentHistorieCommand,
                dataSource);
            // Both arrays list the same seven commands in the same order, and the share command is
            // appended only when it exists, so the returned array never contains null.
            if (canUwp)
                return [DokumentSpeichernCommand, DokumentHistorieCommand, DokumentAnzeigenCommand, DokumentPerEmailSendenCommand, DokumentPerMailInhaltSendenCommand, DokumentDruckenCommand, DokumentInDrucklisteKopierenCommand, DokumentTeilenCommand];
            else
                return [DokumentSpeichernCommand, DokumentHistorieCommand, DokumentAnzeigenCommand, DokumentPerEmailSendenCommand, DokumentPerMailInhaltSendenCommand, DokumentDruckenCommand, DokumentInDrucklisteKopierenCommand];
        }

        public ICommand DokumentPerMailInhaltSendenCommand { get; }
        public ICommand DokumentPerEmailSendenCommand { get; }
        public ICommand DokumentTeilenCommand { get; }
        public ICommand DokumentSpeichernCommand { get; }
        public ICommand DokumentHistorieCommand { get; }
        public ICommand DokumentAnzeigenCommand { get; }
        public ICommand DokumentDruckenCommand { get; }
        public ICommand DokumentInDrucklisteKopierenCommand { get; }
    }
}
