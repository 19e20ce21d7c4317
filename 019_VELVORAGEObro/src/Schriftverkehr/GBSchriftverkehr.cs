using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Behaviors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Collections;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.Schriftverkehr
{
    /// <summary>
    /// Manages the document buttons of the form that opens the letter wizard while the wizard
    /// runs: on load it locks preview, creating and printing, on closing it restores them.
    /// </summary>
    public class SchriftverkehrsManager
    {
        /// <summary>
        /// Индикатор, указывающий, была ли включена кнопка создания документов до открытия мастера.
        /// </summary>
        private bool erzeugenEnabledBeforeNewSchriftverkehr;

        /// <summary>
        /// Создает новый мастер писем.
        /// Блокирует кнопки документов при загрузке мастера и разблокирует их при закрытии.
        /// </summary>
        /// <param name="nurAdressen">Флаг, указывающий, нужно ли использовать только адреса.</param>
        /// <returns>Новый мастер писем.</returns>
        public GBSchriftverkehrAssistent GetNewSchriftverkehrsAssistent(bool nurAdressen)
        {
            return LockDocumentButtonsWhileLoaded(new GBSchriftverkehrAssistent(nurAdressen), null);
        }

        /// <summary>
        /// Creates a new letter wizard for the screen that holds the owner: the owner's form owns
        /// the wizard, and the document buttons of that form are locked while it runs. The wizard
        /// puts its documents on the print list and shows no print dialog of its own, so
        /// showPrintDialog changes nothing.
        /// </summary>
        public GBSchriftverkehrAssistent GetNewSchriftverkehrsAssistent(bool showPrintDialog, System.Windows.Forms.Control owner)
        {
            return LockDocumentButtonsWhileLoaded(new GBSchriftverkehrAssistent(owner), owner);
        }

        /// <summary>
        /// The document buttons locked are those of the owner's form (of the active form when no
        /// owner is given).
        /// </summary>
        private GBSchriftverkehrAssistent LockDocumentButtonsWhileLoaded(GBSchriftverkehrAssistent gbSchriftverkehrAssistent, System.Windows.Forms.Control owner)
        {
            var menuManager = ((owner?.FindForm() ?? System.Windows.Forms.Form.ActiveForm) as FormDetail)?.MenuManager;
            // The handlers are attached before the wizard is returned, so the buttons are locked
            // on every Load and restored on every Closing of this instance.
            gbSchriftverkehrAssistent.Load += (sender, e) => DenyNewSchriftverkehr(menuManager);
            gbSchriftverkehrAssistent.Closing += (sender, e) => AllowNewSchriftverkehr(menuManager);
            return gbSchriftverkehrAssistent;
        }

        /// <summary>
        /// Запрещает предпросмотр, создание и печать документов.
        /// </summary>
        /// <param name="menuManager">Меню формы, кнопки которой блокируются.</param>
        private void DenyNewSchriftverkehr(MenuManager menuManager)
        {
            if (menuManager == null) return;
            menuManager.barButtonItemDokumentvorschau.Enabled = false;
            // The creating state is saved before it is overwritten, so closing can restore it; the
            // flag is a single field, so a second wizard loading before the first closes
            // overwrites the saved state.
            erzeugenEnabledBeforeNewSchriftverkehr = menuManager.barButtonItemDokumentErzeugen.Enabled;
            menuManager.barButtonItemDokumentErzeugen.Enabled = false;
            menuManager.barButtonItemDokumentDrucken.Enabled = false;
        }

        /// <summary>
        /// Разрешает предпросмотр документов и восстанавливает прежнее состояние создания и печати.
        /// </summary>
        /// <param name="menuManager">Меню формы, кнопки которой были заблокированы.</param>
        private void AllowNewSchriftverkehr(MenuManager menuManager)
        {
            if (menuManager == null) return;
            menuManager.barButtonItemDokumentvorschau.Enabled = true;
            // Creating and printing share the one flag saved on load, so printing comes back
            // enabled only if creating was enabled before the wizard opened; previewing always
            // comes back enabled.
            menuManager.barButtonItemDokumentErzeugen.Enabled = erzeugenEnabledBeforeNewSchriftverkehr;
            menuManager.barButtonItemDokumentDrucken.Enabled = erzeugenEnabledBeforeNewSchriftverkehr;
        }
    }

    /// <summary>
    /// Fills in the template and editor columns of new grid cells; an editor is set only once a row
    /// has a template, and clearing the template clears the editor again.
    /// </summary>
    public class VorlagenAutoFillGridDefaultValuesBehavior : AutoFillGridDefaultValuesBehavior
    {
        private readonly IGEObüroParameter parameter;

        public VorlagenAutoFillGridDefaultValuesBehavior(GridView gridView, IGEObüroParameter parameter)
            : base(gridView, new[] { "Vorlage", "BenutzerBearbeiterId" })
        {
            this.parameter = parameter;

            InitCellValue += OnInitCell_ToSetDefaultValuesToVorlageOrBenutzerColumn;
            // Cells of the editor column default to the current user.
            defaultValuesOfColumns["BenutzerBearbeiterId"] = parameter.UserID;
            this.gridView.CellValueChanged += GridView_CellValueChanged;
        }

        private void GridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName != "Vorlage")
            {
                return;
            }

            // Only clearing the template to null resets the editor; any other value leaves it
            // alone.
            if (e.Value != null)
            {
                return;
            }


            // The cast yields null for rows that are not ISchriftverkehrsItem, and the next line
            // would then throw.
            var item = (gridView.GetRow(e.RowHandle) as ISchriftverkehrsItem);
            item.BenutzerBearbeiterId = null;
        }

        private void OnInitCell_ToSetDefaultValuesToVorlageOrBenutzerColumn(GridColumn column, object value, object row)
        {
            var item = (row as ISchriftverkehrsItem);
            if (item == null)
            {
                return;
            }

            var name = column.FieldName;
            if (name == "Vorlage")
            {
                SetVorlage(item, value as string);
            }
            else if (name == "BenutzerBearbeiterId")
            {
                SetUserId(item);
            }
        }

        private void SetVorlage(ISchriftverkehrsItem item, string value)
        {
            if (!IsValueValid(value))
            {
                return;
            }

            // A template already on the row is never overwritten by a default.
            if (!IsVorlageEmpty(item))
            {
                return;
            }

            item.Vorlage = value;
            // The editor is filled straight after the template, since SetUserId does nothing while
            // the template is empty.
            SetUserId(item);
        }

        private void SetUserId(ISchriftverkehrsItem item)
        {
            // An editor is only assigned to rows that have a template; an editor already set is
            // kept.
            if (IsVorlageEmpty(item))
            {
                return;
            }

            if (!IsUserEmpty(item))
            {
                return;
            }

            item.BenutzerBearbeiterId = parameter.UserID;
        }

        private bool IsValueValid(object value)
        {
            var stringValue = (value as string);

            // The null check repeats what IsNullOrEmpty already covers; null and empty strings are
            // both invalid.
            return (stringValue != null) && !string.IsNullOrEmpty(stringValue);
        }

        private bool IsUserEmpty(ISchriftverkehrsItem item)
        {
            return !item.BenutzerBearbeiterId.HasValue;
        }

        private bool IsVorlageEmpty(ISchriftverkehrsItem item)
        {
            return string.IsNullOrEmpty(item.Vorlage);
        }
    }

    public class SchriftverkehrController : ItemController<SchriftverkehrsItem, ISchriftverkehrsItem, int>
    {
        private readonly ISchriftverkehrWriter schriftverkehrExecutor;
        private readonly VELVORA.GEObüro.IO.EditRtfTemplate editRtfTemplate;

        public SchriftverkehrController(ItemRepository<ISchriftverkehrsItem> repository, ISchriftverkehrWriter schriftverkehrExecutor, EditRtfTemplate editRtfTemplate) : base(repository)
        {
            this.editRtfTemplate = editRtfTemplate;
            this.schriftverkehrExecutor = schriftverkehrExecutor;
            // The letter grid only shows loaded rows, so no blank row for new entries is offered
            // after loading.
            AllowCreatingNewRowAfterLoad = false;
        }

        /// <summary>
        /// Collects and return only items with templates
        /// </summary>
        private List<ISchriftverkehrsItem> GetPrintableItems(bool voransicht, IEnumerable<ISchriftverkehrsItem> items)
        {
            var printableItems = new List<ISchriftverkehrsItem>();
            foreach (var row in items)
            {
                if (!string.IsNullOrEmpty(row.Vorlage))
                {
                    printableItems.Add(row);
                    if (voransicht)
                    {
                        break;
                    }
                }
            }

            return printableItems;
        }

        public void DoPrint(bool voransicht, bool useAdressTypen, DateTime datum, IEnumerable<ISchriftverkehrsItem> items)
        {
            var printableItems = GetPrintableItems(voransicht, items);
            schriftverkehrExecutor.PrintItems(printableItems, Id, voransicht, useAdressTypen, datum);
        }

        public void EditTemplate(ISchriftverkehrsItem row, IEnumerable<ISchriftverkehrsItem> items)
        {
            // If the selected row is null or has no template, the first row of the list that has
            // one is used instead.
            if (!CanEditTemplate(row))
            {
                row = GetFirstTemplateRow(row, items);
            }

            // If no row at all has a template, nothing is opened.
            if (CanEditTemplate(row))
            {
                EditVorlage(row);
            }
        }

        /// <summary>
        /// Opens the template of the given row; a row without one opens nothing.
        /// </summary>
        public void EditTemplate(ISchriftverkehrsItem row)
        {
            if (CanEditTemplate(row))
            {
                EditVorlage(row);
            }
        }

        private void EditVorlage(ISchriftverkehrsItem row)
        {
            editRtfTemplate.Edit(row.Vorlage);
        }

        private ISchriftverkehrsItem GetFirstTemplateRow(ISchriftverkehrsItem row, IEnumerable<ISchriftverkehrsItem> items)
        {
            var rows = GetPrintableItems(true, items);
            if (!rows.Any())
            {
                return null;
            }

            return rows.First();
        }

        public bool CanEditTemplate(ISchriftverkehrsItem row)
        {
            return (row != null) && !string.IsNullOrEmpty(row.Vorlage);
        }
    }

    /// <summary>
    /// representiert die Bearbeitungsregeln für die Daten der Documenterstellung
    /// </summary>
    public class SchriftverkehrPolicy : IPolicy
    {
        /// <summary>
        /// Only the template and editor columns can be edited, whatever the row or whether it is
        /// new; rows can never be added or deleted.
        /// </summary>
        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return editierbareSpaltenNamen.Contains(name);
        }

        public bool IsDeletable(object value)
        {
            return false;
        }

        public bool AllowAdd()
        {
            return false;
        }

        private string[] editierbareSpaltenNamen = { "Vorlage", "BenutzerBearbeiterId" };
    }

    public class SchriftverkehrQuery : ISelectQuery, IIdSupporting
    {
        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                var where = CreateWhere();
                // The three parts are joined with union, which drops duplicate rows, and sorted by
                // address and then by address-type order; the info rows carry -1 so they sort
                // before the typed rows of the same address.
                return
                @"
Select
	#Adresse,
	'' as Adresstyp,
	Bemerkung AS Info,
	-1 _sortierung
from GBAuftragAdresseInfo
join GBAuftrag a on #Auftrag=a.id or (#Auftrag = #Auftrag#Hauptauftrag AND Abschnitt is not null)
" + where +
@"
union
Select
	#Adresse,
	Convert (varchar(1024), GBAdresstyp.Kurzname) as Adresstyp,
	Bemerkung AS Info,
	GBAdresstyp.Sortierung _sortierung
from GBAuftragAdresse
join GBAdresstyp on #Adresstyp=GBAdresstyp.ID
join GBAuftrag a on #Auftrag=a.id or (#Auftrag = #Auftrag#Hauptauftrag AND Abschnitt is not null)
" + where +
@"
union
select distinct
	ga.#Adresse,
	GBAdresstyp.Kurzname,
	'',
	GBAdresstyp.Sortierung _sortierung
from GBAuftrag a
join GBAuftragGemarkung ag on ag.#Auftrag = a.ID
join GBLinkGemarkungAdresse ga on ga.#Gemarkung = ag.#Gemarkung
join GBAdresstyp on GBAdresstyp.ID = ga.#Adresstyp
" + where +
@"
order by #Adresse, _sortierung
";
            }
        }

        private string CreateWhere()
        {
            // With no Id the WHERE clause is left out and rows for every job are selected.
            if (Id == null)
            {
                return string.Empty;
            }

            var conditionBuilder = new ConditionBuilder();
            // The Id is converted to a 64-bit number with the invariant culture, so only a number
            // is put into the SQL text and a non-numeric Id throws.
            conditionBuilder.AddBedingung($"a.id = {Convert.ToInt64(Id, CultureInfo.InvariantCulture)}");
            var condition = conditionBuilder.ToConditionWithAND();
            return " WHERE " + condition;
        }

        public string TableSelect { get; }

        public object Id { get; set; }
    }

#if SCHRIFTVERKEHR_COPY // the copies in 005's Schriftverkehr/SchriftverkehrsVorlage.cs, SchriftverkehrViewModel.cs and SchriftverkehrWriter.cs are built
    public class SchriftverkehrsVorlage
    {
        private string name;

        public string Name
        {
            get
            {
                // With no name set, the file name of the path without its extension is used, e.g.
                // a path ending in Brief.rtf gives Brief.
                if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(DateiPfad))
                {
                    return System.IO.Path.GetFileNameWithoutExtension(DateiPfad);
                }

                return name;
            }
            set => name = value;
        }

        [DisplayName("Dateipfad")]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DateiPfad { get; set; }

        public override string ToString()
        {
            return $"{Name}: {DateiPfad}";
        }
    }

    [TypeConverter(typeof(TypeConverter))]
    public class SchriftverkehrsVorlageCollection : ExtendedPropertyCollection
    {
        public SchriftverkehrsVorlageCollection() : base("Vorlagen")
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SchriftverkehrsVorlage this[int index] => (SchriftverkehrsVorlage)List[index];

        public override string ToString()
        {
            return $"{List.Count} Element(e)";
        }
    }

    public class SchriftverkehrViewModel : GBObjektViewModel
    {
        private readonly IGBZugriffsrecht vorlagenRechte;
        private readonly IGBZugriffsrecht schriftverkehrRechte;

        private ISchriftverkehrsItem selectedRow;
        private Action closeForm;
        private DateTime datum;
        private bool adressTypColumnIsVisible;
        private DefaultCommand editTemplateCommand;
        private DefaultCommand closeCommand;

        public ISchriftverkehrsItem SelectedRow
        {
            get => selectedRow;
            set
            {
                if (Equals(selectedRow, value))
                {
                    return;
                }

                // Before and after are read through the getter so the change notice carries the
                // old and new values; the same pattern is used by the setters below.
                var before = SelectedRow;
                selectedRow = value;
                var after = SelectedRow;

                OnPropertyChanged(nameof(SelectedRow), before, after);
            }
        }

        public Action CloseForm
        {
            get => closeForm;
            set
            {
                if (Equals(closeForm, value))
                {
                    return;
                }

                var before = CloseForm;
                closeForm = value;
                var after = CloseForm;

                OnPropertyChanged(nameof(CloseForm), before, after);
            }
        }

        public DateTime Datum
        {
            get => datum;
            set
            {
                if (DateTime.Equals(datum, value))
                {
                    return;
                }

                var before = Datum;
                datum = value;
                var after = Datum;

                OnPropertyChanged(nameof(Datum), before, after);
            }
        }

        private SchriftverkehrController SchriftverkehrsController => (SchriftverkehrController)Controller;

        public SchriftverkehrViewModel(SchriftverkehrController schriftverkehrsController, Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.GBSchriftverkehrVorlagen)] IGBZugriffsrecht vorlagenRechte,
            [KeyFilter(Zugriffsrechte.GBSchriftverkehrDokumentersteller)] IGBZugriffsrecht schriftverkehrRechte) : base(schriftverkehrsController, userCommunicator, schriftverkehrRechte)
        {
            this.vorlagenRechte = vorlagenRechte;
            this.schriftverkehrRechte = schriftverkehrRechte;

            EditTemplateCommand = new DefaultCommand(EditTemplate, CanEditTemplate);
            CloseCommand = new DefaultCommand(Close, CanClose);
        }

        private bool buttonsEnabled = true;

        private bool ButtonsEnabled
        {
            get => buttonsEnabled;
            set
            {
                if (buttonsEnabled == value)
                {
                    return;
                }

                var before = ButtonsEnabled;
                buttonsEnabled = value;
                var after = ButtonsEnabled;

                OnPropertyChanged(nameof(ButtonsEnabled), before, after);
            }
        }

        public bool AdressTypColumnIsVisible
        {
            get => adressTypColumnIsVisible;
            set
            {
                if (adressTypColumnIsVisible == value)
                {
                    return;
                }

                var before = AdressTypColumnIsVisible;
                adressTypColumnIsVisible = value;
                var after = AdressTypColumnIsVisible;
                OnPropertyChanged(nameof(AdressTypColumnIsVisible), before, after);
            }
        }

        public DefaultCommand EditTemplateCommand
        {
            get => editTemplateCommand;
            private set
            {
                if (Equals(editTemplateCommand, value))
                {
                    return;
                }

                var before = EditTemplateCommand;
                editTemplateCommand = value;
                var after = EditTemplateCommand;

                OnPropertyChanged(nameof(EditTemplateCommand), before, after);
            }
        }

        public DefaultCommand CloseCommand
        {
            get => closeCommand;
            private set
            {
                if (Equals(closeCommand, value))
                {
                    return;
                }

                var before = CloseCommand;
                closeCommand = value;
                var after = CloseCommand;

                OnPropertyChanged(nameof(CloseCommand), before, after);
            }
        }

        protected virtual void EditTemplate(object o)
        {
            var items = (IEnumerable<ISchriftverkehrsItem>)o;
            SchriftverkehrsController.EditTemplate(SelectedRow, items);

        }

        protected virtual bool CanEditTemplate(object o)
        {
            // Editing a template needs the template access right, while preview and print check
            // the letter-writing rights.
            return ButtonsEnabled && vorlagenRechte.Aufrufen.Erlaubt;
        }

        protected override void Preview(object o)
        {
            // The buttons are disabled for the whole run so no second preview, print, edit or
            // close can start while the wizard is working; they are enabled again even if DoPrint
            // throws.
            ButtonsEnabled = false;
            try
            {
                var items = GetItems(o);

                // When the address-type column is hidden, the combined address types of an item are
                // used instead of its single type.
                SchriftverkehrsController.DoPrint(true, !AdressTypColumnIsVisible, Datum, items);
            }
            finally
            {
                ButtonsEnabled = true;
            }
        }

        private IEnumerable<ISchriftverkehrsItem> GetItems(object o)
        {
            return (IEnumerable<ISchriftverkehrsItem>)o;
        }

        protected override bool CanPreview(object o)
        {
            return ButtonsEnabled && schriftverkehrRechte.Ansicht.Erlaubt;
        }

        protected override void Print(object o)
        {
            ButtonsEnabled = false;
            try
            {
                var items = GetItems(o);
                SchriftverkehrsController.DoPrint(false, !AdressTypColumnIsVisible, Datum, items);
            }
            finally
            {
                ButtonsEnabled = true;
            }
        }

        protected override bool CanPrint(object o)
        {
            return ButtonsEnabled && schriftverkehrRechte.Drucken.Erlaubt;
        }

        protected virtual void Close(object o)
        {
            CloseForm?.Invoke();
        }

        protected virtual bool CanClose(object o)
        {
            return ButtonsEnabled;
        }

        public override void InitAfterBinding()
        {
            base.InitAfterBinding();
            // The letter date starts as today's date each time the view is bound.
            Datum = DateTime.Today;
        }

        /// <summary>
        /// Nothing on this view is ever saved, so it never reports changes and saving and deleting
        /// are never allowed.
        /// </summary>
        public override bool HasChanges => false;

        protected override bool CanDelete(object o)
        {
            return false;
        }

        protected override bool CanSave(object o)
        {
            return false;
        }

        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            base.OnPropertyChanged(propertyName, before, after);

            if (propertyName == nameof(ButtonsEnabled))
            {
                // Every command's CanExecute depends on ButtonsEnabled, so all of them are
                // re-queried when it changes.
                NotifyButtonsExecuteChanged();
            }
        }

        private void NotifyButtonsExecuteChanged()
        {
            EditTemplateCommand.RaiseCanExecuteChanged();
            PreviewCommand.RaiseCanExecuteChanged();
            PrintCommand.RaiseCanExecuteChanged();
            CloseCommand.RaiseCanExecuteChanged();
        }
    }

    public class SchriftverkehrWriter : ISchriftverkehrWriter
    {
        private readonly SchriftverkehrsManager schriftverkehrsManager;

        public SchriftverkehrWriter(SchriftverkehrsManager schriftverkehrsManager)
        {
            this.schriftverkehrsManager = schriftverkehrsManager;
        }

        public void PrintItems(List<ISchriftverkehrsItem> printableItems, int auftragsId, bool voransicht, bool useAdressTypen, DateTime datum)
        {
            // An empty list returns before any wizard is created, so the main window's buttons
            // stay untouched.
            if (!printableItems.Any())
            {
                return;
            }

            using (var schriftverkehrsAssistent = schriftverkehrsManager.GetNewSchriftverkehrsAssistent(false))
            {
                InitSchriftverkehrAssistent(schriftverkehrsAssistent, datum);

                foreach (var item in printableItems)
                {
                    // Preview stops after the first item; when printing, the loop stops as soon as
                    // DoRtfFile returns false, and an item is reset only after its letter was
                    // written.
                    var terminateWriting = DoFormular(item, auftragsId, voransicht, useAdressTypen, schriftverkehrsAssistent);
                    if (voransicht)
                    {
                        break;
                    }
                    if (!terminateWriting)
                    {
                        break;
                    }

                    item.Reset();
                }

                // Closing explicitly raises Closing, which re-enables the main window's buttons,
                // before the wizard is disposed.
                schriftverkehrsAssistent.Close();
            }
        }

        private void InitSchriftverkehrAssistent(GBSchriftverkehrAssistent schriftverkehrsAssistent, DateTime datum)
        {
            schriftverkehrsAssistent.Datum = datum;
            schriftverkehrsAssistent.Show();
        }

        private void SetItemToSchriftverkehrAssistent(ISchriftverkehrsItem item, int auftragsId, GBSchriftverkehrAssistent schriftverkehrsAssistent, bool useAdressTypen)
        {
            schriftverkehrsAssistent.Auftrag.ID = auftragsId;
            schriftverkehrsAssistent.Adresse.ID = item.AdresseId;
            schriftverkehrsAssistent.Adresstyp = useAdressTypen ? item.Adresstypen : item.Adresstyp;

            // Without an editor on the item the wizard keeps whatever user it already had.
            if (item.BenutzerBearbeiterId.HasValue)
            {
                schriftverkehrsAssistent.Benutzer.ID = item.BenutzerBearbeiterId.Value;
            }
        }

        private bool DoFormular(ISchriftverkehrsItem item, int auftragsId, bool voransicht, bool useAdressTypen, GBSchriftverkehrAssistent schriftverkehrsAssistent)
        {
            SetItemToSchriftverkehrAssistent(item, auftragsId, schriftverkehrsAssistent, useAdressTypen);
            return schriftverkehrsAssistent.DoRtfFile(item.Vorlage, voransicht);
        }
    }
#endif
}
