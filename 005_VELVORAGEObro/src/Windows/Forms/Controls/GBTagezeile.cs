/*
 * Grid view of the Tagezeile entries, built on MultiObjektView with a TagezeileViewModel, a keyed
 * grid control with bar and a TagezeilePolicy. The constructor registers a TagezeileExecutor and
 * hooks the grid events that keep ViewModel.FocusedItem on the focused or newly created row. It
 * also restricts the Auftrag, Tätigkeitsart and Mitarbeitergruppe lookups and sets the time and
 * date columns. Drag support, a print column and a context menu for moving rows are added, pasting
 * is switched off, and the außerorts column follows the Tagegeld automatic.
 */
using Autofac;
using Autofac.Features.AttributeFilters;
using DevExpress.Data.Filtering;
using DevExpress.Export;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEOgraf;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Artikelstamm;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftrag.LagerortHistorie;
using VELVORA.GEObüro.Auftrag.Nebenkosten;
using VELVORA.GEObüro.Auftrag.Tagezeile;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Tagebuch;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Terminkalender;
using Microsoft.Win32;
using s2industries.ZUGFeRD;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBTagezeile : MultiObjektView<TagezeileViewModel>
{
    private readonly ITagebuchParameter tagebuchParameter;
    private readonly IExecutor defaultExecutor;
    private GridControlBarSettingsInitializer barSettingsInitializer;

    private DefaultGridControlWithBar DefaultGridControlWithBar
    {
        get { return (DefaultGridControlWithBar)MainControl; }
    }

    public GBTagezeile(
        TagezeileViewModel viewModel,
        [KeyFilter(ViewTypes.Tagebuch)]
        DefaultGridControlWithBar control,
        TagezeilePolicy policy,
        ITagebuchParameter tagebuchParameter,
        IExecutor defaultExecutor)
        : base(viewModel, 
            control, 
            "2C3086A5-41EB-4157-BD6B-4265A7CE1AAE",
            policy)
    {
        this.tagebuchParameter = tagebuchParameter;
        this.defaultExecutor = defaultExecutor;
        
        gridControlViewManager.ShowDefaultValuesInNewRows = true;
        // InitColumns runs whenever the columns are built and again after saved bar settings are
        // restored, so the außerorts visibility follows the Tagebuch parameter rather than a
        // stored layout.
        gridControlViewManager.InitColumns += InitColumns;
        SettingsControlManager.QueryItems += provider => AddSettingsItems(provider);
        RegisterExecutor();
        
        InitEvents();
        InitRepositoryFilter();
        InitDateTimeColumns();
        InitBehaviors();

        new AddDruckenColumnToGridView(this, DefaultGridControlWithBar.GridView, SettingsControlManager);
        DeactivatePaste(control);
        new AddTagezeileVerschiebenContextMenu(DefaultGridControlWithBar, ViewModel);
    }

    private void DeactivatePaste(DefaultGridControlWithBar control)
    {
        // PasteMode.None turns off pasting from the clipboard into the grid.
        control.GridView.OptionsClipboard.PasteMode = PasteMode.None;
    }

    protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
    {
        barSettingsInitializer = settingItemProvider.Add(DefaultGridControlWithBar.Bar, gridControlViewManager.GridControl, "CAEB04A1-3BED-4F20-97E1-83C610E56332");
        barSettingsInitializer.Controller.RestoredSettings += (s) => InitColumns();

        new PredefinedBarsettingsInitializer(barSettingsInitializer,"Tagezeile.xml");
    }

    private void InitEvents()
    {
        DefaultGridControlWithBar.GridView.FocusedRowObjectChanged += GridView_FocusedRowObjectChanged;
        DefaultGridControlWithBar.GridView.InitNewRow += GridView_InitNewRow;
    }

    private void GridView_InitNewRow(object? sender, InitNewRowEventArgs e)
    {
        // A new grid row becomes the focused item as soon as it is created, the same way a focus
        // change does below.
        if (((GridView?)sender)?.GetRow(e.RowHandle) is DataRowView rowView)
        {
            ViewModel.FocusedItem = new TagezeileItem(rowView.Row);
        }
    }

    private void InitRepositoryFilter()
    {
        GridView gridView = DefaultGridControlWithBar.GridView;
        IRepositoryItemAdapter adapter = DefaultGridControlWithBar.AutoGridColumnManager.RepositoryItemAdapter;

        // Auftragsbearbeitung, bei Filterung der Aufträge keine Archivierten zeigen
        var auftragFilter = (AuftragFilter)adapter
            .GetConfigurator("GBAuftrag")
            .FindFilter;
        auftragFilter.IsTagebuch = true;
        auftragFilter.ShowArchivierte = false;

        // zeigt versteckte Tätigkeiten an, falls Benutzerrechte vorhanden
        var repoItemTätigkeitsart = adapter.GetConfigurator("GBTätigkeitsart");
        // Hidden activity types are filtered out, but users with the right for protected
        // activities can still see them.
        new FilterTätigkeitsartBehavior(
            gridView, 
            repoItemTätigkeitsart,
            () => ViewModel.HiddenTätigkeitsarten,
            () => GEObüroMain.meineRechte.Geschützte_Tätigkeiten);
        
        // The hidden groups are passed as a delegate, so the behaviour reads the list when it runs
        // rather than a copy taken here.
        var repoItemMitarbeitergruppe = adapter.GetConfigurator("GBMitarbeitergruppe");
        new FilterAbrechnenAlsBehavior(
            gridView,
            repoItemMitarbeitergruppe,
            () => ViewModel.HiddenMitarbeitergruppen);
    }

    private void InitDateTimeColumns()
    {
        DefaultGridColumnManager manager = ((DefaultGridColumnManager)DefaultGridControlWithBar.AutoGridColumnManager.Manager);
        // The view model supplies the names of the time columns; Datum is shown as date only.
        manager.TimeFields.AddRange(ViewModel.TimeColumnNames);
        manager.DateFields.Add("Datum");
    }

    private void GridView_FocusedRowObjectChanged(object? sender, FocusedRowObjectChangedEventArgs e)
    {
        if (e.Row is DataRowView rowView)
        {
            ViewModel.FocusedItem = new TagezeileItem(rowView.Row);
        }
    }

    private void RegisterExecutor()
    {
        // IExecutor is resolved from this container as a TagezeileExecutor that wraps the injected
        // default executor together with the view model and grid control.
        DefaultGridControlWithBar.AutoGridColumnManager
            .ContainerBuilder
            .Register(c => new TagezeileExecutor(ViewModel, gridControlViewManager.GridControl, defaultExecutor))
            .As<IExecutor>();
    }

    private void InitColumns()
    {
        gridControlViewManager.ShowColumn("außerorts", tagebuchParameter.IsTagegeldAutomatikAktiv());
    }


    private void InitBehaviors()
    {
        // Rows are dragged as their DataRow with a Move effect, and this control is passed along
        // under the GBControl type.
        new GridControlDragInitializer<DataRow>(DefaultGridControlWithBar.GridView,
            DragDropEffects.Move,
            rowValue => ((DataRowView)rowValue).Row,
            useDragDropInfo: false,
            dragAdditionalObjects: () => new KeyValuePair<Type, object>[]
                { new(typeof(GBControl), this) }
        );
    }

    public override void InitializeForFirstUsage()
    {
        base.InitializeForFirstUsage();
        // The colour behaviour is attached only on first use, after the base initialisation, not
        // in the constructor.
        new StundenAbzurechnenColorBehavior(DefaultGridControlWithBar.GridView, tagebuchParameter);
    }
}
