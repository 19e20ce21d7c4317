/*
 * Shows one employee's monthly hours record in a read-only summary grid and a pivot grid, with
 * fields for the month's totals and report buttons. The constructor attaches behaviour helpers to
 * the controls and registers three controls for stored settings. InitDataBinding binds the monthly
 * figures and refills the pivot grid or the summary grid when DataSource or DataSourceÜbersicht
 * changes. It also turns the form's preview and create-document buttons into drop-downs that offer
 * the selected employee or all employees. BeginUpdate and EndUpdate suspend both grids together
 * with the base view.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Behaviors;
using VELVORA.GEObüro.Stundennachweis.Forms;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBStundennachweis : GBObjektView<StundennachweisViewModel, int>
    {
        private readonly StundennachweisControl stundennachweisControl;
        private readonly IExecutor executor;

        public GBStundennachweis(
            StundennachweisControl stundennachweisControl,
            StundennachweisViewModel stundennachweisViewModel,
            IExecutor executor,
            IReport report) : base(stundennachweisViewModel, stundennachweisControl)
        {
            this.executor = executor;
            Report = report;
            this.stundennachweisControl = stundennachweisControl;

            InitReadOnlyPolicy();
            AllowColumnsWithoutFields();
            // These helpers are created only for their effect on the passed control and view
            // model; no reference to them is kept here.
            new ResetColumnVisibilityInitializer(ViewModel, this.stundennachweisControl);

            new ShowDetailsByCellDoubleClick(this.stundennachweisControl);
            new OpenTagebuchByDoubleClickInDataCell(this.stundennachweisControl.SummeGridView, ViewModel);
            new CellEinheitenAnzeigen(stundennachweisControl.SummeGridView, (DefaultGridColumnManager)stundennachweisControl.AutoGridColumnManager.Manager);
            new SetColumnWidth(stundennachweisControl, g => g.FieldName == "Beschreibung");
            // SofortLaden is taken from MitarbeiterReadOnly, so it is true exactly when the
            // employee cannot be changed.
            SofortLaden = ViewModel.MitarbeiterReadOnly;

            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            // Each fixed string is the storage key for one control's settings; changing it leaves
            // earlier stored settings unmatched.
            settingItemProvider.Add(stundennachweisControl.SummeGridControl, "5D80A058-97FF-4CA9-8814-E6C7E505F5C8");
            settingItemProvider.Add(stundennachweisControl.PivotGridControl, "EFBFEB6D-F62C-49A1-AB98-47590923CCC0");
            settingItemProvider.Add(stundennachweisControl.LayoutControl, "C117A4C4-3C5B-44F3-98F5-056C43F3A7D6");
        }

        private void InitReadOnlyPolicy ()
        {
            stundennachweisControl.AutoGridColumnManager.SetPolicy(stundennachweisControl.SummeGridView, new ReadOnlyPolicy());
        }

        private void AllowColumnsWithoutFields()
        {
            //Ja, da sind viele Spalten 'frei erfunden':
            stundennachweisControl.AutoGridColumnManager.AllowColumsWithoutCorrespondingDataTableFields = true;
        }

        protected override void InitDataBinding (INotifyPropertyChanged notify)
        {
            void BindToGridControls (INotifyPropertyChanged d)
            {
                // The handler distinguishes the two sources, so each change refills only the grid
                // it belongs to.
                d.PropertyChanged += (_, e) =>
                {
                    switch (e.PropertyName)
                    {
                        case nameof(ViewModel.DataSource):
                            UpdatePivotGridWithDataSource();
                            break;
                        case nameof(ViewModel.DataSourceÜbersicht):
                            UpdatePivotSummaryGridWithDataSource();
                            break;
                    }
                };
            }

            // The base binding runs before the local bindings and the menu changes below.
            base.InitDataBinding(notify);

            var binder = new Core.Forms.ControlDataBinder(notify, "EditValue");
            binder.BindTo(stundennachweisControl.TextEditStunden, "StundenOfMonth", "EditValue");
            binder.BindTo(stundennachweisControl.TextEditSollStunden, "SollStundenOfMonth", "EditValue");
            binder.BindTo(stundennachweisControl.TextEditMehrMinderStunden, "MehrMinderStundenOfMonth", "EditValue");
            binder.BindTo(stundennachweisControl.textEditMehrMinderBisHeute, nameof(ViewModel.MehrMinderStundenBisHeute), "EditValue");
            binder.BindTo(stundennachweisControl.TextEditÜberstundensaldo, "Überstundensaldo", "EditValue");
            binder.BindTo(stundennachweisControl.DateEditMonat, "Monat", "EditValue");

            // Both drop-downs' "all employees" entries run PrintAllCommand, so the form is kept
            // from closing while it executes.
            FormDetail.PreventFormClosingWhileCommandExecuting(ViewModel.PrintAllCommand);

            var menuManager = FormDetail.MenuManager;
            // The preview flag becomes the CommandParameter of the "all employees" entry. With
            // true it is passed from the preview button and with false from the create-document
            // button, so one command serves both.
            AddPopUpMenu(menuManager.barButtonItemDokumentvorschau, true, ViewModel.PrintAllCommand);
            AddPopUpMenu(menuManager.barButtonItemDokumentErzeugen, false, ViewModel.PrintAllCommand);

            BindToGridControls(notify);
        }

        private void AddPopUpMenu (BarButtonItem item, bool preview, System.Windows.Input.ICommand allCommand)
        {
            var barManager = item.Manager;

            // The single-employee entry must be built first because it takes over item.Command and
            // clears it on the button. The all-employees entry uses the passed command instead.
            var itemSingle = CreateMenuItemForSelectedMitarbeiter(item, barManager);
            var itemAll = CreateMenuItemForAllMitarbeiter(item, preview, allCommand, barManager);

            var dropDownControl = CreatePopupMenu(barManager , itemSingle, itemAll);

            MakeItemToDropDown(item, dropDownControl);
        }

        private void MakeItemToDropDown (BarButtonItem item, PopupMenu dropDownControl)
        {
            item.ButtonStyle = BarButtonStyle.DropDown;
            item.ActAsDropDown = true;
            item.DropDownControl = dropDownControl;
            // Die beiden Teile des Dropdown Buttons verhalten sich unterschiedlich:
            // Doppelklick auf Button       -> kein ItemClick
            // Ctrl + Klick auf Button      -> ItemClick
            // Klick auf Dropdown Control   -> ItemClick Event (wie von Dropdown gemeldet)
            item.ItemClick += Item_ItemClick_RaisedByShortcutForOpenPopupMenu;
        }

        private PopupMenu CreatePopupMenu(BarManager barManager, BarButtonItem itemSingle, BarButtonItem itemAll)
        {
            var dropDownControl = new PopupMenu
            {
                Manager = barManager
            };
            dropDownControl.AddItems(itemSingle, itemAll);

            return dropDownControl;
        }

        private BarButtonItem CreateMenuItemForAllMitarbeiter(BarButtonItem item, bool preview, System.Windows.Input.ICommand allCommand, BarManager barManager)
        {
            var itemAll = CreatePopupMenuItem(item, barManager, "Alle Mitarbeiter");
            itemAll.Command = allCommand;
            itemAll.CommandParameter = preview;
            return itemAll;
        }

        private BarButtonItem CreateMenuItemForSelectedMitarbeiter(BarButtonItem item, BarManager barManager)
        {
            var itemSingle = CreatePopupMenuItem(item, barManager, "Ausgewählter Mitarbeiter");
            // The button's own command moves to the "selected employee" entry. After it is
            // cleared, a click on the button part no longer runs it directly, and the button is
            // explicitly enabled.
            itemSingle.Command = item.Command;
            item.Command = null;
            item.Enabled = true;

            return itemSingle;
        }

        private void Item_ItemClick_RaisedByShortcutForOpenPopupMenu(object sender, ItemClickEventArgs e)
        {
            if (e.Link != null)
            {
                // Event wird vom Dropdown Control ausgelöst und muss nicht behandelt werden
                return;
            }

            // A missing link means the click came from the button part, for example Ctrl+click.
            // The popup is then opened at the button's first visible link, so at least one link
            // must be visible.
            var link = e.Item.GetVisibleLinks()[0] as BarButtonItemLink;
            link.ShowPopup();
        }

        private BarButtonItem CreatePopupMenuItem (BarButtonItem itemTemplate, BarManager barManager, string caption)
        {
            // Both index and image-option values are copied from the template, so each menu entry
            // shows the same icon as the button it drops down from.
            var menuItem = new BarButtonItem(barManager, caption)
            {
                ImageIndex = itemTemplate.ImageIndex,
                LargeImageIndex = itemTemplate.LargeImageIndex
            };

            menuItem.ImageOptions.Image = itemTemplate.ImageOptions.Image;
            menuItem.ImageOptions.ImageIndex = itemTemplate.ImageOptions.ImageIndex;
            menuItem.ImageOptions.LargeImageIndex = itemTemplate.ImageOptions.LargeImageIndex;
            menuItem.ImageOptions.ImageKey = itemTemplate.ImageOptions.ImageKey;

            return menuItem;
        }

        protected override void BeginUpdate()
        {
            base.BeginUpdate();
            // The base view is suspended first, then both grids; EndUpdate releases them in the
            // same order, keeping each BeginUpdate paired.
            stundennachweisControl.PivotGridControl.BeginUpdate();
            stundennachweisControl.SummeGridControl.BeginUpdate();
        }

        protected override void EndUpdate()
        {
            base.EndUpdate();
            stundennachweisControl.PivotGridControl.EndUpdate();
            stundennachweisControl.SummeGridControl.EndUpdate();
        }

        public override string getTitel ()
        {
            // The month is formatted as an abbreviated month name and a four-digit year in the
            // current culture.
            return string.Format("Stundennachweis für {0} (Pers.-Nr. {1}), Monat {2}",
                ViewModel.MitarbeiterName, ViewModel.MitarbeiterPersonalNr, ViewModel.Monat.ToString("MMM yyyy"));
        }

        private void UpdatePivotGridWithDataSource ()
        {
            try
            {
                // The try/finally ensures EndUpdate runs even if assigning the data source throws,
                // so the pivot grid is not left suspended.
                stundennachweisControl.PivotGridControl.BeginUpdate();
                stundennachweisControl.PivotGridControl.DataSource = ViewModel.DataSource;
            }
            finally
            {
                stundennachweisControl.PivotGridControl.EndUpdate();
            }
        }

        private void UpdatePivotSummaryGridWithDataSource()
        {
            try
            {
                stundennachweisControl.SummeGridControl.BeginUpdate();

                // Columns are cleared before rebinding so that columns from a previous overview
                // source, which may have a different shape, are not kept.
                stundennachweisControl.SummeGridView.Columns.Clear();
                stundennachweisControl.SummeGridControl.DataSource = ViewModel.DataSourceÜbersicht;
            }
            finally
            {
                stundennachweisControl.SummeGridControl.EndUpdate();
            }
        }
    }
}
