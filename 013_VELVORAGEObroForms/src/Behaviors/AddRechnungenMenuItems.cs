/*
 * Adds a "Rechnung" section with four commands. Entering bank statements, cancelling an invoice
 * and showing an invoice are all fed the selection's "#Rechnung" value, while showing the Ansatz
 * is fed "#Rechnungsdaten". The commands are created once in the constructor, and the same
 * instances are added every time CreateItems runs. Besides the shared canExecute gate, the invoice
 * commands carry extra predicates over the selection's "IsFibuVorgang" and "IsRechnungsVorgang"
 * flags.
 */
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using System.Windows.Forms;
using System;
using System.Windows.Input;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.Forms.Behaviors
{ 
    public class AddRechnungenMenuItems : BaseAddMenuItems
    {
        private readonly ICommand rechnungAnzeigenCommand;
        private readonly ICommand rechnungStornierenCommand;
        private readonly ICommand kontoauszügeCommand;
        private DefaultCommand ansatzAnzeigenCommand;
        private readonly INameValue nameValue;

        public AddRechnungenMenuItems(IExecutor executor, Func<object, bool> canExecute, INameValue nameValue)
        {
            this.nameValue = nameValue;
            // Showing an invoice needs only the Fibu flag. The bank-statement and cancel commands
            // below also need the Rechnungsvorgang flag, and the Ansatz command gets no extra
            // predicate.
            this.rechnungAnzeigenCommand = new DefaultCommand(RechnungAnzeigen.CreateCommand(executor), canExecute, IsFibuVorgangAusgewählt);
            this.kontoauszügeCommand = new DefaultCommand(KontoauszügeErfassen.CreateCommand(executor, ExistEnde), canExecute, IsFibuVorgangAusgewählt, IsRechnungsVorgangAusgewählt);
            this.rechnungStornierenCommand = new DefaultCommand(RechnungStornieren.CreateCommand(executor), canExecute, IsFibuVorgangAusgewählt, IsRechnungsVorgangAusgewählt);
            this.ansatzAnzeigenCommand = new DefaultCommand(AnsatzAnzeigen.CreateCommand(executor), canExecute);
        }

        /// <summary>
        /// Returns only true or false, never null, even though the return type is nullable.
        /// </summary>
        private bool? ExistEnde()
        {
            return nameValue.GetValue("Ende") is DateTime;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            ContextMenuExtention.AddSeparator(contextMenu, "Rechnung");

            // Both getters ignore their argument and read nameValue when invoked, not when the
            // menu is built.
            Func<object, object> getRechnungId = o => nameValue.GetValue("#Rechnung");
            Func<object, object> getRechnungsdatenId = o => nameValue.GetValue("#Rechnungsdaten");

            // Three of the four entries share getRechnungId, so they all act on the same
            // "#Rechnung" value.
            ContextMenuExtention.AddCommand(contextMenu, KontoauszügeErfassen.Text, KontoauszügeErfassen.Icon, kontoauszügeCommand, getRechnungId);
            ContextMenuExtention.AddCommand(contextMenu, RechnungStornieren.Text, RechnungStornieren.Icon, rechnungStornierenCommand, getRechnungId);
            ContextMenuExtention.AddCommand(contextMenu, RechnungAnzeigen.Text, RechnungAnzeigen.Icon, rechnungAnzeigenCommand, getRechnungId);
            ContextMenuExtention.AddCommand(contextMenu, AnsatzAnzeigen.Text, AnsatzAnzeigen.Icon, ansatzAnzeigenCommand, getRechnungsdatenId);

            return new ICommand[]{ kontoauszügeCommand, rechnungStornierenCommand, rechnungAnzeigenCommand, ansatzAnzeigenCommand };
        }

        private bool IsFibuVorgangAusgewählt(object o)
        {
            // A null, missing or multi-row "IsFibuVorgang" counts as not selected; only exactly
            // one true boolean enables the item.
            return nameValue.GetValue("IsFibuVorgang") as bool? == true;
        }

        private bool IsRechnungsVorgangAusgewählt(object o)
        {
            // Same rule as the Fibu check: only a boolean true passes.
            return nameValue.GetValue("IsRechnungsVorgang") as bool? == true;
        }

    }
}
