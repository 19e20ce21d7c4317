/*
 * View model for Tagezeilen that exposes the focused row, two commands, and lists of
 * Tätigkeitsarten and Mitarbeitergruppen to hide. When FocusedItem changes, both hidden lists are
 * replaced by fresh lazy lookups that ask the controller about the focused row's Auftrag.
 * MoveToAuftragCommand hands the selected rows to the controller's MoveTagezeilenToAuftrag and
 * saves right after. ExecuteTagebuchCommand passes its parameter to the controller's
 * ExecuteTagebuch.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
    public class TagezeileViewModel : MultiObjektViewModel
    {
        /// <summary>
        /// Null until an item has first been focused, and also null when the focused row has no
        /// Auftrag.
        /// </summary>
        public List<int> HiddenTätigkeitsarten => hiddenTätigkeitsarten?.Value;
        public List<int> HiddenMitarbeitergruppen => hiddenMitarbeitergruppen?.Value;

        private Lazy<List<int>> hiddenTätigkeitsarten;
        private Lazy<List<int>> hiddenMitarbeitergruppen;

        public TagezeileController TagezeileController => (TagezeileController)Controller;

        public TagezeileItem FocusedItem
        {
            get => focusedItem;
            set
            {
                if (Equals(focusedItem, value)) return;
                var previousValue = FocusedItem;
                focusedItem = value;
                // The lists are refreshed before PropertyChanged is raised, so listeners that read
                // the hidden lists already see the new item's values.
                OnFocusedItemChanged();
                var newValue = FocusedItem;

                OnPropertyChanged(nameof(FocusedItem), previousValue, newValue);
            }
        }
        private TagezeileItem focusedItem;

        public DefaultCommand<DataRow[]> MoveToAuftragCommand
        {
            get => moveToAuftragCommand; private set
            {
                if (Equals(moveToAuftragCommand, value)) return;
                var previousValue = MoveToAuftragCommand;
                moveToAuftragCommand = value;
                var newValue = MoveToAuftragCommand;

                OnPropertyChanged(nameof(MoveToAuftragCommand), previousValue, newValue);
            }
        }
        private DefaultCommand<DataRow[]> moveToAuftragCommand;

        public DefaultCommand ExecuteTagebuchCommand
        {
            get => executeTagebuchCommand; private set
            {
                if (Equals(executeTagebuchCommand, value)) return;
                var previousValue = ExecuteTagebuchCommand;
                executeTagebuchCommand = value;
                var newValue = ExecuteTagebuchCommand;

                OnPropertyChanged(nameof(ExecuteTagebuchCommand), previousValue, newValue);
            }
        }
        private DefaultCommand executeTagebuchCommand;



        /// <summary>
        /// Columns that hold times of day. Bis is computed by the query from Start_Uhrzeit,
        /// duration and break.
        /// </summary>
        public readonly string[] TimeColumnNames = new[]
        {
            "Start_Uhrzeit",
            "Bis"
        };

        public TagezeileViewModel(TagezeileController controller,
                                  Lazy<IUserCommunicator> userCommunicator,
                                  [KeyFilter(Zugriffsrechte.Auftrag_Tagezeile)]IGBZugriffsrecht zugriffsrecht) : base(controller, userCommunicator, zugriffsrecht, "#Auftrag")
        {
            // The Tagebuch command is enabled for any non-null parameter.
            ExecuteTagebuchCommand = new DefaultCommand(controller.ExecuteTagebuch, o => o != null);
            MoveToAuftragCommand = new DefaultCommand<DataRow[]>(MoveTagezeilenToAuftrag, CanMoveToAuftrag);


        }


        private bool CanMoveToAuftrag(DataRow[] o)
        {
            // Enabled only for a non-empty selection, and only when saving is possible and the
            // controller allows the move.
            return o != null && o.Length != 0 && SaveCommand.CanExecute(o) &&
                   TagezeileController.CanMoveToAuftrag(o);
        }

        private void MoveTagezeilenToAuftrag(DataRow[] rows)
        {
            // Moving with unsaved edits is refused with an error message. Otherwise the move is
            // saved right after it runs.
            if (HasChanges)
            {
                userCommunicator.Value.Error("Tagezeilen verschieben", "Bitte speichern Sie die Änderungen, bevor Sie die Zeilen verschieben.");
                return;
            }

            TagezeileController.MoveTagezeilenToAuftrag(rows);
            Command.Execute(SaveCommand, null);
        }

        private void OnFocusedItemChanged()
        {
            RefreshHiddenTätigkeitsarten();
            RefreshHiddenMitarbeitergruppen();
        }

        private void RefreshHiddenTätigkeitsarten()
        {
            // The lookup runs on the first read of HiddenTätigkeitsarten and reads FocusedItem at
            // that moment, not at refresh time. Later reads reuse the result until the next focus
            // change.
            hiddenTätigkeitsarten = new(() =>
            {
                var auftragId = FocusedItem?.AuftragId;

                if (!auftragId.HasValue) return default;

                return TagezeileController.GetHiddenTätigkeitsartenFor(auftragId.Value);
            });
        }

        private void RefreshHiddenMitarbeitergruppen()
        {
            // Works like the Tätigkeitsarten lookup, but asks the controller for the
            // Mitarbeitergruppen to hide.
            hiddenMitarbeitergruppen = new(() =>
            {
                var auftragId = FocusedItem?.AuftragId;

                if (!auftragId.HasValue) return default;

                return TagezeileController.GetHiddenMitarbeitergruppenFor(auftragId.Value);
            });
        }
    }
}
