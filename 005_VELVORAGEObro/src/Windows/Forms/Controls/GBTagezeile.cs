using Autofac;
using Autofac.Features.AttributeFilters;
using DevExpress.Dashboard.Model;
using DevExpress.Dashboard.Printing;
using DevExpress.Data.Filtering;
using DevExpress.Export;
using DevExpress.Utils;
using DevExpress.Utils.Diagram.Internal;
using DevExpress.Utils.Menu;
using DevExpress.Utils.OAuth.Provider;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraWizard;
using ExtensionMethods;
using ExtensionMethods.Linq;
using GEObüro;
using GEObüro.Contracts.BL.Collections;
using GEObüro.Dokumente;
using GEObüro.IO.Outlook;
using VELVORA.Backup.ViewModels;
using VELVORA.Biometrics.Models;
using VELVORA.Biometrics.Views.XtraForms;
using VELVORA.Collections;
using VELVORA.Collections.Linq;
using VELVORA.Core;
using VELVORA.Core.BL.Reporting.BaseDal;
using VELVORA.Core.BL.Reporting.BaseDal.Extensions;
using VELVORA.Core.BL.Reporting.Dal;
using VELVORA.Core.BL.Reporting.Dal.Builder;
using VELVORA.Core.BL.Reporting.Dal.Settings;
using VELVORA.Core.BL.Reporting.Models;
using VELVORA.Core.CommandLine;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Crypting;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Settings;
using VELVORA.Core.Forms.Editors.Time;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.DevExpress.Controls;
using VELVORA.GEOgraf;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Abbuchung;
using VELVORA.GEObüro.Archivierung;
using VELVORA.GEObüro.Artikelstamm;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftrag.API;
using VELVORA.GEObüro.Auftrag.DependencyInjection;
using VELVORA.GEObüro.Auftrag.Denkzettel;
using VELVORA.GEObüro.Auftrag.Dialogs;
using VELVORA.GEObüro.Auftrag.LagerortHistorie;
using VELVORA.GEObüro.Auftrag.Nebenkosten;
using VELVORA.GEObüro.Auftrag.NewObjektView;
using VELVORA.GEObüro.Auftrag.Tagezeile;
using VELVORA.GEObüro.Auftrag.Tagezeile.BL.Backend;
using VELVORA.GEObüro.Auftrag.Tagezeile.BL.Frontend;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.AuftragQuickStandardisieren.BL;
using VELVORA.GEObüro.AuftragQuickStandardisieren.Dal;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Command;
using VELVORA.GEObüro.BL.Communication;
using VELVORA.GEObüro.BL.Data.Model;
using VELVORA.GEObüro.BL.Excel;
using VELVORA.GEObüro.BL.Tools;
using VELVORA.GEObüro.BL.Validator;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.BL.Workflow;
using VELVORA.GEObüro.Bankkonto;
using VELVORA.GEObüro.Command.Windows;
using VELVORA.GEObüro.Command.Windows.Outlook;
using VELVORA.GEObüro.Commands;
using VELVORA.GEObüro.Commands.Dialogs;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Old;
using VELVORA.GEObüro.Datenexport;
using VELVORA.GEObüro.Dialoge;
using VELVORA.GEObüro.Direktwerbung;
using VELVORA.GEObüro.Dokumenteneigenschaften;
using VELVORA.GEObüro.DurchController;
using VELVORA.GEObüro.Externe_Klassen;
using VELVORA.GEObüro.Forms.Displays.Displays;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Forms.Editors.Time;
using VELVORA.GEObüro.Forms.Initializing;
using VELVORA.GEObüro.Gemarkungsgrenze;
using VELVORA.GEObüro.Gemarkungsgrenze.Report;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Dal;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Dal.SettingsControl.Options;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Dal.Settings;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Dal.Settings.Custom.Cadenza;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Dal.Settings.Custom.CadenzaNextGen;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Dal.Settings.Custom.Finanzamt;
using VELVORA.GEObüro.Gemarkungsgrenze.Report.Models;
using VELVORA.GEObüro.Grafik;
using VELVORA.GEObüro.Grafik.Layers;
using VELVORA.GEObüro.Grafik.Layers.Einmessungen;
using VELVORA.GEObüro.Grafik.Layers.Extensions;
using VELVORA.GEObüro.Grafik.Shapes;
using VELVORA.GEObüro.Grid.Behaviors;
using VELVORA.GEObüro.Grundstueck;
using VELVORA.GEObüro.Gvb;
using VELVORA.GEObüro.Help;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Imports;
using VELVORA.GEObüro.Inkasso;
using VELVORA.GEObüro.Licensing;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Menu;
using VELVORA.GEObüro.MonteurLiteDotNet;
using VELVORA.GEObüro.Moving;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Repositories;
using VELVORA.GEObüro.Rest.Serialization;
using VELVORA.GEObüro.Rest.Serialization.Serializer;
using VELVORA.GEObüro.Rest.TOTP;
using VELVORA.GEObüro.Schematron;
using VELVORA.GEObüro.Service.Client.Communicator;
using VELVORA.GEObüro.Service.Client.Contracts;
using VELVORA.GEObüro.Service.Client.Service;
using VELVORA.GEObüro.Service.Client.Service.Helper;
using VELVORA.GEObüro.Service.Messages;
using VELVORA.GEObüro.Service.Model;
using VELVORA.GEObüro.Service.Uploader;
using VELVORA.GEObüro.Services.FluentValidation;
using VELVORA.GEObüro.Services.FluentValidation.FluentRules;
using VELVORA.GEObüro.Services.Tagebuchausgabe;
using VELVORA.GEObüro.Tagebuch;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using VELVORA.GEObüro.Tagebuch.QuickMenus;
using VELVORA.GEObüro.Urlaub;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.CustomElements;
using VELVORA.GEObüro.Windows.Forms.ExportImport;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.QuickMenu;
using VELVORA.GEObüro.Windows.XtraAddIn;
using VELVORA.GEObüro.ZUGFeRD;
using VELVORA.IO;
using VELVORA.Terminkalender;
using VELVORA.Trafo;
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

/// <summary>
/// Grid view for daily time-sheet lines. It tracks the focused line in the view model, filters
/// lookup lists and runs commands through its own executor.
/// </summary>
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
        
        // The subscriptions and the executor registration must be in place before the grid builds
        // its columns, so they are set up first.
        gridControlViewManager.ShowDefaultValuesInNewRows = true;
        gridControlViewManager.InitColumns += InitColumns;
        SettingsControlManager.QueryItems += provider => AddSettingsItems(provider);
        RegisterExecutor();
        
        InitEvents();
        InitRepositoryFilter();
        InitDateTimeColumns();
        InitBehaviors();

        new AddDruckenColumnToGridView(this, DefaultGridControlWithBar.GridView, SettingsControlManager);
        // Pasting into this grid is switched off completely.
        DeactivatePaste(control);
        new AddTagezeileVerschiebenContextMenu(DefaultGridControlWithBar, ViewModel);
    }

    private void DeactivatePaste(DefaultGridControlWithBar control)
    {
        control.GridView.OptionsClipboard.PasteMode = PasteMode.None;
    }

    protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
    {
        barSettingsInitializer = settingItemProvider.Add(DefaultGridControlWithBar.Bar, gridControlViewManager.GridControl, "CAEB04A1-3BED-4F20-97E1-83C610E56332");
        // Restoring saved settings can show the außerorts column again, so InitColumns applies the
        // rule once more.
        barSettingsInitializer.Controller.RestoredSettings += (s) => InitColumns();

        new PredefinedBarsettingsInitializer(barSettingsInitializer,"Tagezeile.xml");
    }

    private void InitEvents()
    {
        DefaultGridControlWithBar.GridView.FocusedRowObjectChanged += GridView_FocusedRowObjectChanged;
        DefaultGridControlWithBar.GridView.InitNewRow += GridView_InitNewRow;
    }

    /// <summary>
    /// A new row becomes the focused item right away, so commands apply to it before the focus
    /// event fires.
    /// </summary>
    private void GridView_InitNewRow(object? sender, InitNewRowEventArgs e)
    {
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
        // When picking orders here, the time-sheet mode is used and archived orders are hidden.
        auftragFilter.IsTagebuch = true;
        auftragFilter.ShowArchivierte = false;

        // zeigt versteckte Tätigkeiten an, falls Benutzerrechte vorhanden
        var repoItemTätigkeitsart = adapter.GetConfigurator("GBTätigkeitsart");
        // Hidden activity types are filtered out, but users with the right for protected
        // activities can still see them; the order cannot be changed through this behavior.
        new FilterTätigkeitsartBehavior(
            gridView, 
            repoItemTätigkeitsart,
            () => ViewModel.HiddenTätigkeitsarten,
            () => GEObüroMain.meineRechte.Geschützte_Tätigkeiten,
            allowAuftragModify: false);
        
        var repoItemMitarbeitergruppe = adapter.GetConfigurator("GBMitarbeitergruppe");
        // Hidden employee groups are removed from the billing group list.
        new FilterAbrechnenAlsBehavior(
            gridView,
            repoItemMitarbeitergruppe,
            () => ViewModel.HiddenMitarbeitergruppen);
    }

    private void InitDateTimeColumns()
    {
        DefaultGridColumnManager manager = ((DefaultGridColumnManager)DefaultGridControlWithBar.AutoGridColumnManager.Manager);
        // The time columns named by the view model use time editors, and Datum uses a date-only
        // editor.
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
        // Replaces the default executor in the column container, so commands run through
        // TagezeileExecutor with this view model and grid.
        DefaultGridControlWithBar.AutoGridColumnManager
            .ContainerBuilder
            .Register(c => new TagezeileExecutor(ViewModel, gridControlViewManager.GridControl, defaultExecutor))
            .As<IExecutor>();
    }

    private void InitColumns()
    {
        // The außerorts column is shown only when the daily allowance automation is active.
        gridControlViewManager.ShowColumn("außerorts", tagebuchParameter.IsTagegeldAutomatikAktiv());
    }


    private void InitBehaviors()
    {
        new GridControlDragInitializer<DataRow>(DefaultGridControlWithBar.GridView,
            DragDropEffects.Move,
            rowValue => ((DataRowView)rowValue).Row,
            containCopy: false,
            additionalqueryDataContainer: () => new KeyValuePair<Type, object>[]
                { new(typeof(GBControl), this) }
        );
    }

    /// <summary>
    /// Row colouring for hours still to be billed is added only on first use, not in the
    /// constructor.
    /// </summary>
    public override void InitializeForFirstUsage()
    {
        base.InitializeForFirstUsage();
        new StundenAbzurechnenColorBehavior(DefaultGridControlWithBar.GridView, tagebuchParameter);
    }
}
