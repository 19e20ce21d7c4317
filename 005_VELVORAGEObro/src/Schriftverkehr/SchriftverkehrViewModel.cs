/*
 * View model for the correspondence list, which is read-only: HasChanges is always false and
 * Save/Delete are disabled. Preview acts on the single SelectedRow, while creating documents acts
 * on all SelectedRows, together with Datum and the Adresstyp column visibility. ButtonsEnabled is
 * switched off while printing runs. Through the OnPropertyChanged override, each change of it
 * refreshes the three print-related commands, so they stay disabled until printing ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.AttributeFilters;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Schriftverkehr
{
    public class SchriftverkehrViewModel : GBObjektViewModel
    {
        /// <summary>
        /// Checked for its Aufrufen right before a template may be edited; the Schriftverkehr
        /// rights gate preview and printing.
        /// </summary>
        private readonly IGBZugriffsrecht vorlagenRechte;
        private readonly IGBZugriffsrecht schriftverkehrRechte;
        private ISchriftverkehrsItem selectedRow;
        private IEnumerable<ISchriftverkehrsItem> selectedRows;
        private bool buttonsEnabled = true;
        private DateTime datum;
        private bool adressTypColumnIsVisible;
        private DefaultCommand editTemplateCommand;

        /// <summary>
        /// Changing the selection raises PropertyChanged only; unlike ButtonsEnabled, it does not
        /// refresh command states in this class.
        /// </summary>
        public ISchriftverkehrsItem SelectedRow
        {
            get
            {
                return selectedRow;
            }
            set
            {
                if (Equals(selectedRow, value))
                {
                    return;
                }
                object before = SelectedRow;
                selectedRow = value;
                object after = SelectedRow;
                OnPropertyChanged(nameof(SelectedRow), before, after);
            }
        }

        public IEnumerable<ISchriftverkehrsItem> SelectedRows
        {
            get
            {
                return selectedRows;
            }
            set
            {
                if (Equals(selectedRows, value))
                {
                    return;
                }
                object before = SelectedRows;
                selectedRows = value;
                object after = SelectedRows;
                OnPropertyChanged(nameof(SelectedRows), before, after);
            }
        }

        public DateTime Datum
        {
            get
            {
                return datum;
            }
            set
            {
                if (DateTime.Equals(datum, value))
                {
                    return;
                }
                object before = Datum;
                datum = value;
                object after = Datum;
                OnPropertyChanged(nameof(Datum), before, after);
            }
        }

        /// <summary>
        /// The cast holds because the constructor hands a SchriftverkehrController to the base as
        /// its controller.
        /// </summary>
        private SchriftverkehrController SchriftverkehrsController
        { 
            get { return (SchriftverkehrController) Controller; }
        }

        public SchriftverkehrViewModel(SchriftverkehrController schriftverkehrsController, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.Vorlagen)] IGBZugriffsrecht vorlagenRechte, [KeyFilter(Zugriffsrechte.Schriftverkehr)] IGBZugriffsrecht schriftverkehrRechte) 
            : base(schriftverkehrsController, userCommunicator, schriftverkehrRechte)
        {
            this.vorlagenRechte = vorlagenRechte;
            this.schriftverkehrRechte = schriftverkehrRechte;
            EditTemplateCommand = new DefaultCommand(EditTemplate, CanEditTemplate);
            // After each load the multi-selection is cleared and then the command states are
            // refreshed, so printing cannot act on rows from the previous load.
            LoadCommand.Executed += (_, __) => SelectedRows = null;
            LoadCommand.Executed += (_, __) => NotifyExecuteChanged();
        }

        public bool ButtonsEnabled
        {
            get
            {
                return buttonsEnabled;
            }
            private set
            {
                if (buttonsEnabled == value)
                {
                    return;
                }
                object before = ButtonsEnabled;
                buttonsEnabled = value;
                object after = ButtonsEnabled;
                OnPropertyChanged(nameof(ButtonsEnabled), before, after);
            }
        }

        public bool AdressTypColumnIsVisible
        {
            get
            {
                return adressTypColumnIsVisible;
            }
            set
            {
                if (adressTypColumnIsVisible == value)
                {
                    return;
                }
                object before = AdressTypColumnIsVisible;
                adressTypColumnIsVisible = value;
                object after = AdressTypColumnIsVisible;
                OnPropertyChanged(nameof(AdressTypColumnIsVisible), before, after);
            }
        }

        public DefaultCommand EditTemplateCommand
        {
            get
            {
                return editTemplateCommand;
            }
            private set
            {
                if (Equals(editTemplateCommand, value))
                {
                    return;
                }
                object before = EditTemplateCommand;
                editTemplateCommand = value;
                object after = EditTemplateCommand;
                OnPropertyChanged(nameof(EditTemplateCommand), before, after);
            }
        }

        protected virtual void EditTemplate(object o)
        {
            SchriftverkehrsController.EditTemplate(SelectedRow);
        }

        /// <summary>
        /// Needs buttons enabled, the controller's approval for the current row, and the Vorlagen
        /// call right.
        /// </summary>
        protected virtual bool CanEditTemplate(object o)
        {
            return ButtonsEnabled && SchriftverkehrsController.CanEditTemplate(SelectedRow) && vorlagenRechte.Aufrufen.Erlaubt;
        }

        /// <summary>
        /// Only the current row is previewed, even when several rows are selected.
        /// </summary>
        protected override void PreviewDocument(object o)
        {
            PrintOrPreview(true, new[] { SelectedRow });
        }

        protected override bool CanPreviewDocument(object o)
        {
            // Also false when SelectedRow is null or its Vorlage is null or empty.
            return ButtonsEnabled && schriftverkehrRechte.Ansicht.Erlaubt && SelectedRow != null && IsTemplateAssigned(SelectedRow);
        }

        protected override void CreateDocument(object o)
        {
            PrintOrPreview(false, SelectedRows);
        }

        /// <summary>
        /// The finally block re-enables the buttons even if DoPrint throws. Each change of
        /// ButtonsEnabled triggers NotifyExecuteChanged, so the commands are disabled for the
        /// duration. The second DoPrint argument is true when the Adresstyp column is hidden.
        /// </summary>
        private void PrintOrPreview(bool preview, IEnumerable<ISchriftverkehrsItem> items)
        {
            try
            {
                ButtonsEnabled = false;
                SchriftverkehrsController.DoPrint(preview, !AdressTypColumnIsVisible, Datum, items);
            }
            finally
            {
                ButtonsEnabled = true;
            }
        }

        protected override bool CanCreateDocument(object o)
        {
            // Needs the print right and at least one selected row with a template. With
            // SelectedRows null, ExistsVorlageIn yields null and the check is false.
            return ButtonsEnabled && schriftverkehrRechte.Drucken.Erlaubt && IsTemplateAssigedToAdresse();
        }

        private bool IsTemplateAssigedToAdresse()
        {
            return ExistsVorlageIn(SelectedRows) == true;
        }

        private bool? ExistsVorlageIn(IEnumerable<ISchriftverkehrsItem> items)
        {
            // Returns null rather than false when items is null, which is why callers compare with
            // true.
            return items?.Any(i => IsTemplateAssigned(i));
        }

        private bool IsTemplateAssigned(ISchriftverkehrsItem item)
        {
            // A null item counts as having no template.
            return !string.IsNullOrEmpty(item?.Vorlage);
        }

        private IEnumerable<ISchriftverkehrsItem> GetItems(object o)
        {
            return (IEnumerable<ISchriftverkehrsItem>)o;
        }

        public override void InitAfterBinding()
        {
            base.InitAfterBinding();
            // The date passed to printing starts as today each time the view is bound.
            Datum = DateTime.Today;
        }

        public override bool HasChanges { get => false; }

        protected override bool CanDelete(object o)
        {
            return false;
        }

        protected override bool CanSave(object o)
        {
            return false;
        }

        /// <summary>
        /// Only ButtonsEnabled triggers a command refresh here; every other property change goes
        /// straight to the base.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            base.OnPropertyChanged(propertyName, before, after);
            if (propertyName == nameof(ButtonsEnabled))
            {
                NotifyExecuteChanged();
            }
        }

        private void NotifyExecuteChanged()
        {
            EditTemplateCommand.RaiseCanExecuteChanged();
            DocumentPreviewCommand.RaiseCanExecuteChanged();
            DocumentCreateCommand.RaiseCanExecuteChanged();
        }
    }
}
