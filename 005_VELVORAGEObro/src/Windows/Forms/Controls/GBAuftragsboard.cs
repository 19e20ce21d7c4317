/*
 * Runs a DevExpress tile-view Kanban board of orders. It hooks tile events for colouring,
 * clicking, row filtering and context-button visibility, and maps context buttons to view-model
 * commands. A radio group picks the grouping by switching the tile view's group column, and the
 * Kanban groups are rebuilt from the view model only in Vorgangsart mode. The sort state lives in
 * one sorter object that the sort popup, the settings items and the settings-restore handler all
 * read and write, and ExecuteSorting applies it. The constructor wires events,
 * InitializeForFirstUsage fills the sort and grouping controls, and InitDataBinding binds the
 * search query and view selection and creates the Kanban group binder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auftragsboard;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.Auftragsboard.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.Suche;
using VELVORA.GEObüro.Suche.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBAuftragsboard : GridControlView<AuftragsboardViewModel>
{
    /// <summary>
    /// Same instance the base receives as its control; it is kept typed so its grids, popups and
    /// button checks can be reached.
    /// </summary>
    private readonly AuftragsboardControl                    aufgabenboardControl;
    private readonly IAuftragFilter                          auftragsfilter;
    /// <summary>
    /// Created in InitDataBinding; RebuildGruppen uses it with a null-forgiving access, so
    /// rebuilding must not happen before binding.
    /// </summary>
    private          BindAufgabeGruppenToKanbanBoard?        kanbanGruppen;
    /// <summary>
    /// Holds the current sort type and direction that the sort popup, the settings items and
    /// ExecuteSorting share; it is assigned in the constructor.
    /// </summary>
    private          AuftragsboardVorgangSortingInitializer? sorter;

    public GBAuftragsboard(AuftragsboardViewModel viewModel, AuftragsboardControl auftragsboardControl, IAuftragFilter auftragsfilter) : base(viewModel,
        auftragsboardControl, auftragsboardControl.gridControl1)
    {
        this.auftragsfilter = auftragsfilter;
        aufgabenboardControl = auftragsboardControl;
        InitTileView(aufgabenboardControl.tileView1);

        auftragsfilter.AuftragFilterChanged += Auftragsfilter_AuftragFilterChanged;

        // Lets the control ask which command a context button stands for; see GetCommand.
        aufgabenboardControl.GetCommand = GetCommand;
        // Refreshing after start or close makes the tile view evaluate TileView1_CustomRowFilter
        // again, so every row is re-checked for an Ende value.
        ViewModel.CloseVorgangCommand.Executed += (_, __) => { ProcessFilter(); };
        ViewModel.StartVorgangCommand.Executed += (_, __) => { ProcessFilter(); };

        aufgabenboardControl.radioButtonGroup1.SelectedItemChanged += RadioButtonGroup1_SelectedItemChanged;
        sorter = new AuftragsboardVorgangSortingInitializer(aufgabenboardControl.tileView1, aufgabenboardControl.tileViewColumnSortierung,
            aufgabenboardControl.tileViewColumnTage);

        SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;

        InitSuchabfrageFilter();
    }

    private void InitTileView(TileView tileView)
    {
        new Aufgaben.Initializer.TileViewContextButtonSetBackColor(tileView);
        tileView.ItemCustomize += TileView1_ItemCustomize;
        tileView.ItemClick     += TileView1_ItemClick_OpenAuftrag;
        tileView.CustomRowFilter += TileView1_CustomRowFilter;
        tileView.ContextButtonCustomize += TileView1_CustomizeContextButtonVisibiliyByCommand;
    }

    private void InitSuchabfrageFilter()
    {
        aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Properties.AllowNullInput = DefaultBoolean.True;
        aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Properties.NullText = "<Keine Suchabfrage gewählt>";
        aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Properties.DisplayMember = nameof(SuchAbfrage.AbfrageName);
        aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.QueryPopUp += SearchLookUpEditAuftragssuchabfrage_QueryPopUp_ColumnNameAnzeigen;

        // Search queries are loaded whenever the view model's LoadCommand runs, and the saved
        // SuchAbfrage setting can only be matched once this data source is filled.
        ViewModel.LoadCommand.Executed += LoadCommand_Executed_LoadAuftragsSuchabfragen;
    }

    private void LoadCommand_Executed_LoadAuftragsSuchabfragen(object? sender, EventArgs e)
    {
        aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Properties.DataSource = SuchabfragenRepository.GetSuchAbfragen(SuchabfragenRepository.AbfrageTyp.Auftrag);
    }

    private void SearchLookUpEditAuftragssuchabfrage_QueryPopUp_ColumnNameAnzeigen(object? sender, CancelEventArgs e)
    {
        string valueColumnName = nameof(SuchAbfrage.AbfrageName);
        foreach (GridColumn col in aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Properties.PopupView.Columns)
        {
            // Every column except AbfrageName is hidden, and that column is set visible each time
            // the popup opens.
            col.Visible = col.FieldName == valueColumnName;
        }
    }

    private void SettingsControlManager_QueryItems(ISettingItemProvider provider)
    {
        // The setter casts the stored value back to the sort-type enum and the getter reads the
        // sorter; the setter does not call ExecuteSorting, which is left to the Restored handler
        // in InitializeForFirstUsage.
        RelaySettingsItem sortTyp =
            new("SortTyp", aufgabenboardControl.popupContainerControl1.Name,
                o => { sorter.SortTyp = (AuftragsboardVorgangSortingInitializer.SORTTYP)o; }, () => sorter.SortTyp, () => Visible);

        provider.AddSettingItem("4F6FBE90-6573-41E4-AF87-330E4459F9ED", sortTyp);

        RelaySettingsItem sortOrder = new("SortOrder",
            aufgabenboardControl.popupContainerControl1.Name, o => { sorter.SortierRichtung = (AuftragsboardVorgangSortingInitializer.SORTRICHTUNG)o; },
            () => sorter.SortierRichtung, () => Visible);

        provider.AddSettingItem("B0E0D4D2-0EC7-4CE3-AB9C-86DCD36F5E80", sortOrder);

        // Stored as the filter's ToString result. On restore, an empty value leaves the current
        // selection, and any other value is looked up by AbfrageName in the loaded queries.
        RelaySettingsItem suchabfrageSetting = new("SuchAbfrage", aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Name, name =>
            {
                if (string.IsNullOrEmpty(name as string))
                {
                    return;
                }

                // SingleOrDefault gives null when no query has that name or the data source is not
                // a SuchAbfrage sequence, which clears the selection; two queries with the same
                // name make it throw.
                var suchabfrage = (aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.Properties.DataSource as IEnumerable<SuchAbfrage>)
                    ?.Where(a => a.AbfrageName == (string)name).SingleOrDefault();

                aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.EditValue = suchabfrage;
            }, () => ViewModel.SuchAbfrageFilter?.ToString(),
            () => Visible
        );
        provider.AddSettingItem("A8DD3E20-E965-44B7-BAA5-CFBA988DE5C1", suchabfrageSetting);

        // Saves the filter popup under its own key.
        provider.Add(aufgabenboardControl.popupContainerControlFilter,
            "2A366884-7030-467F-A850-73E4A49BC65B", "Filtercontrol");
    }

    public override void InitializeForFirstUsage()
    {
        // Subscribed before the base initialization; after each restore of saved settings the
        // sorter is applied again, so the restored sort type and direction reach the tiles.
        SettingsControlManager.SettingsController.Restored += (_, __) => { ExecuteSorting(); };
        base.InitializeForFirstUsage();
        InitSortierungsSpalten();
        InitGruppierung();
    }

    private void InitGruppierung()
    {
        // Value 0 is handled as the Vorgangsart case in RadioButtonGroup1_SelectedItemChanged.
        aufgabenboardControl.radioButtonGroup1.SelectedValue = 0;
    }

    private void InitSortierungsSpalten()
    {
        // The radio items must exist before the popup can select them by index.
        AddRadioItems();
        SortByActivateButtonClick();
        InitRadioButtonSelectionWhenPopupIsShown();
        // Applies the sorter's starting state once; later changes take effect only on button click
        // or settings restore.
        ExecuteSorting();
    }

    private void ExecuteSorting()
    {
        sorter.Activate();
    }

    private void InitRadioButtonSelectionWhenPopupIsShown()
    {
        // Each time the popup opens it shows the sorter's current state, which a restored setting
        // may have changed since the popup was last shown.
        aufgabenboardControl.popupContainerControl1.VisibleChanged += (_, __) =>
        {
            if (!aufgabenboardControl.popupContainerControl1.Visible)
            {
                return;
            }

            // Index and enum are cast into each other, which relies on the enum values matching
            // the item order from AddRadioItems, e.g. index 0 for Vorgangsart and 1 for Alter.
            aufgabenboardControl.radioGroupSortiertyp.SelectedIndex = (int)sorter.SortTyp;
            aufgabenboardControl.radioGroupSortierRichtung.SelectedIndex = (int)sorter.SortierRichtung;
        };
    }

    private void SortByActivateButtonClick()
    {
        aufgabenboardControl.simpleButtonSortierung.Click += (_, __) =>
        {
            // Radio choices take effect only here, on the button click; changing a radio selection
            // alone does not re-sort.
            sorter.SortTyp = (AuftragsboardVorgangSortingInitializer.SORTTYP)aufgabenboardControl.radioGroupSortiertyp.SelectedIndex;
            sorter.SortierRichtung = (AuftragsboardVorgangSortingInitializer.SORTRICHTUNG)aufgabenboardControl.radioGroupSortierRichtung.SelectedIndex;
            ExecuteSorting();
        };
    }

    private void AddRadioItems()
    {
        aufgabenboardControl.radioGroupSortiertyp.Properties.Items.Add(CreateRadioGroup(AuftragsboardVorgangSortingInitializer.SORTTYP.Vorgangsart));
        aufgabenboardControl.radioGroupSortiertyp.Properties.Items.Add(CreateRadioGroup(AuftragsboardVorgangSortingInitializer.SORTTYP.Alter));
        aufgabenboardControl.radioGroupSortierRichtung.Properties.Items.Add(CreateRadioGroup(AuftragsboardVorgangSortingInitializer.SORTRICHTUNG.Absteigend));
        aufgabenboardControl.radioGroupSortierRichtung.Properties.Items.Add(CreateRadioGroup(AuftragsboardVorgangSortingInitializer.SORTRICHTUNG.Aufsteigend));
    }

    private RadioGroupItem CreateRadioGroup(object sorttyp)
    {
        // Description is the enum name and Value is the enum value itself.
        return new RadioGroupItem
        {
            Description = sorttyp.ToString(),
            Value = sorttyp
        };
    }

    private void RadioButtonGroup1_SelectedItemChanged(object? sender, EventArgs e)
    {
        // No selection means no grouping change, and the Kanban groups are left as they are.
        if (aufgabenboardControl.radioButtonGroup1.SelectedValue == null)
        {
            return;
        }

        var index = (int)aufgabenboardControl.radioButtonGroup1.SelectedValue;

        // Groups from the previous mode are removed before the group column changes.
        ClearGruppen();

        // For example, picking index 2 groups by Auftragsart and sets this flag to false, so
        // RebuildGruppen returns without rebuilding; only index 0 lets it rebuild.
        ViewModel.IsVorgangsartenAktiv = index == 0;

        // Values other than 0, 1 and 2 leave the group column unchanged, although the groups were
        // already cleared.
        switch (index)
        {
            case 1:
                aufgabenboardControl.tileView1.ColumnSet.GroupColumn = aufgabenboardControl.tileViewColumnProjekt;
                break;
            case 0: // VO
                aufgabenboardControl.tileView1.ColumnSet.GroupColumn = GetVorgangsColumn();
                break;
            case 2:
                aufgabenboardControl.tileView1.ColumnSet.GroupColumn = aufgabenboardControl.tileViewColumnAuftragsart;
                break;
        }
    }

    private TileViewColumn GetVorgangsColumn()
    {
        // With empty columns shown the board groups by the Vorgangsart id column; otherwise it
        // groups by the Vorgangsart column.
        if (!ViewModel.ShowEmptyColumns)
        {
            return aufgabenboardControl.tileViewColumnVorgangsart;
        }

        return aufgabenboardControl.tileViewColumnVorgangsartId;
    }

    private void ClearGruppen()
    {
        aufgabenboardControl.tileView1.OptionsKanban.Groups.Clear();
    }

    private void TileView1_CustomizeContextButtonVisibiliyByCommand(object? sender, TileViewContextButtonCustomizeEventArgs e)
    {
        TileView      tileView1   = (TileView)sender!;
        // The item may be null, and then the button's visibility is not touched.
        IAuftragsboardItem? aufgabeItem = TileViewItems.GetAufgabeItem<IAuftragsboardItem>(tileView1, e.RowHandle);

        Action<ICommand> setButton = command =>
        {
            SetCommandButtonVisible(command, e, aufgabeItem);
        };

        // Only the Geplant and close buttons are adjusted here; the open button keeps its
        // visibility.
        ErkenneButton(e.Item, () => { setButton(ViewModel.StartVorgangCommand); }, () => { setButton(ViewModel.CloseVorgangCommand); });
    }

    private void ErkenneButton(ContextItem item, Action onStartVorgangButtonErkannt, Action onCloseVorgangButtonErkannt)
    {
        // Geplant is checked first, so a button that matches both checks is treated as the start
        // button.
        if (aufgabenboardControl!.IsGeplantButton(item))
        {
            onStartVorgangButtonErkannt();
            return;
        }

        if (aufgabenboardControl.IsCloseVorgangButton(item))
        {
            onCloseVorgangButtonErkannt();
        }
    }

    private static void SetCommandButtonVisible(ICommand command, TileViewContextButtonCustomizeEventArgs e,
        IAuftragsboardItem? aufgabeItem)
    {
        if (aufgabeItem == null)
        {
            return;
        }

        // The button is hidden whenever the command refuses this item, e.g. a close command whose
        // CanExecute returns false for it.
        e.Item.Visibility = command.CanExecute(aufgabeItem) ?
            ContextItemVisibility.Visible :
            ContextItemVisibility.Hidden;
    }


    private void ProcessFilter()
    {
        // Makes the tile view apply its row filter to all rows again.
        aufgabenboardControl.tileView1.RefreshData();
    }

    private void TileView1_CustomRowFilter(object sender, RowFilterEventArgs e)
    {
        TileView          view      = (TileView)sender;
        // The row is cast directly, so every list source row must implement IAuftragsboardItem.
        IAuftragsboardItem item      = (IAuftragsboardItem)view.DataController.GetListSourceRow(e.ListSourceRow)!;

        // Rows without an Ende value leave Handled unset and keep the view's normal filtering.
        if (item.Ende.HasValue) // ausgeblendeten Datensätze dürfen nicht angezeigt werden
        {
            e.Handled = true;
            e.Visible = false;
        }
    }

    /// <summary>
    /// Returns null for buttons that are none of the three, so the control gets no command for
    /// them.
    /// </summary>
    private ICommand? GetCommand(ContextButton contextButton)
    {
        if (aufgabenboardControl.IsOpenVorgangButton(contextButton))
        {
            return ViewModel.OpenVorgangCommand;
        }

        if (aufgabenboardControl.IsCloseVorgangButton(contextButton))
        {
            return ViewModel.CloseVorgangCommand;
        }

        if (aufgabenboardControl.IsGeplantButton(contextButton))
        {
            return ViewModel.StartVorgangCommand;
        }

        return null;
    }

    protected override void Dispose(bool disposing)
    {
        // Detaches from the injected filter, whose event would otherwise keep a reference to this
        // view.
        auftragsfilter.AuftragFilterChanged -= Auftragsfilter_AuftragFilterChanged;
        base.Dispose(disposing);
    }

    private void Auftragsfilter_AuftragFilterChanged()
    {
        // Any change of the order filter triggers a full Requery.
        Requery();
    }

    private void TileView1_ItemClick_OpenAuftrag(object sender, TileViewItemClickEventArgs e)
    {
        TileView      tileView = (TileView)sender;
        IAuftragsboardItem aufgabe   = TileViewItems.GetAufgabeItem<IAuftragsboardItem>(tileView, e.Item);
        // Clicking a tile runs OpenAuftragCommand with that tile's item.
        Command.Execute(ViewModel.OpenAuftragCommand, aufgabe);
    }

    private void TileView1_ItemCustomize(object sender, TileViewItemCustomizeEventArgs e)
    {
        TileView      tileview1 = (TileView)sender;
        // Rows that are not board items give null and are skipped by CustomizeAusgabe.
        IAuftragsboardItem? aufgabe   = tileview1.GetRow(e.RowHandle) as IAuftragsboardItem;
        CustomizeAusgabe(e, tileview1, aufgabe);
    }

    private void CustomizeAusgabe(TileViewItemCustomizeEventArgs e, TileView tileView, IAuftragsboardItem? aufgabe)
    {
        if (aufgabe == null)
        {
            return;
        }

        // Colours come from the item: the Tage element first, the user element only when a user
        // colour exists, then the order-type and process-type elements, whose colours may be null.
        SetItemTageColor(e, aufgabe);
        CustomizeBenutzer(e, aufgabe);

        SetItemColor(e, aufgabe, nameof(IAuftragsboardItem.Auftragsart), aufgabe.AuftragsartFarbe);
        SetItemColor(e, aufgabe, nameof(IAuftragsboardItem.Vorgangsart), aufgabe.VorgangsartFarbe);
    }

    private void SetItemColor(TileViewItemCustomizeEventArgs e,
        IAuftragsboardItem aufgabe, string name, int? farbe)
    {
        TileViewColor.SetBackColor(GetAppearanceObject(e, name), farbe);
    }

    private void CustomizeBenutzer(TileViewItemCustomizeEventArgs e,
        IAuftragsboardItem aufgabe)
    {
        if (!aufgabe.BenutzerFarbe.HasValue)
        {
            return;
        }

        TileViewColor.SetBackColor(GetAppearanceObject(e, nameof(IAuftragsboardItem.BearbeiterId)), aufgabe.BenutzerFarbe);
    }

    private void SetItemTageColor(TileViewItemCustomizeEventArgs e,
        IAuftragsboardItem aufgabe)
    {
        TileViewColor.SetBackColor(GetAppearanceObject(e, nameof(IAuftragsboardItem.TageText)), aufgabe.TageColor);
    }

    private AppearanceObject? GetAppearanceObject(TileViewItemCustomizeEventArgs e, string name)
    {
        // Returns null when the tile template has no element with that field name, and that null
        // is passed on to TileViewColor.
        TileViewItemElement? item = e.Item[name];
        if (item == null)
        {
            return null;
        }

        return item.Appearance.Normal;
    }

    protected override void InitDataBinding(INotifyPropertyChanged notify)
    {
        // Both bindings write back on every property change rather than on validation.
        aufgabenboardControl.searchLookUpEditAuftragssuchabfrage.DataBindings.Add("EditValue", ViewModel, nameof(ViewModel.SuchAbfrageFilter), false,
            DataSourceUpdateMode.OnPropertyChanged);
        aufgabenboardControl.editorWrapperControlAnsicht.DataBindings.Add("EditValue", ViewModel, nameof(ViewModel.SelectedVorgangsartAnsichtId), false,
            DataSourceUpdateMode.OnPropertyChanged);
        // Created before the base binding and before the PropertyChanged handler below, because
        // that handler reaches RebuildGruppen, which needs it.
        kanbanGruppen = new BindAufgabeGruppenToKanbanBoard(notify, aufgabenboardControl.tileView1, () => ViewModel.Gruppen,
            nameof(ViewModel.Gruppen));
        base.InitDataBinding(notify);

        notify.PropertyChanged += (sender, e) =>
        {
            // Either switching the grouping mode or replacing the group list rebuilds the Kanban
            // groups.
            if (e.PropertyName is nameof(ViewModel.IsVorgangsartenAktiv)
                or nameof(ViewModel.Gruppen))
            {
                RebuildGruppen();
            }
        };
    }

    private void RebuildGruppen()
    {
        // Groups are rebuilt only when a list exists and the board is grouped by Vorgangsart
        // (index 0).
        if (ViewModel.Gruppen == null)
        {
            return;
        }

        if (!ViewModel.IsVorgangsartenAktiv)
        {
            return;
        }

        kanbanGruppen!.RebuildGruppen();
    }
}
