/*
 * Grid view of the Nebenkosten of an Auftrag, built on MultiObjektView. It takes the view model
 * and grid control registered under ViewTypes.AuftragNebenkosten and an AuftragNebenkostenPolicy.
 * Outside the designer, the constructor adds behaviours, foreign-key column names and number and
 * date formats, then the print column. The bar settings are created later, when the settings
 * manager queries for items.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auftrag.Nebenkosten;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;


namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBAuftragNebenkosten : MultiObjektView<MultiObjektViewModel>
{
    private GridControlBarSettingsInitializer barSettingsInitializer;

    private DefaultGridControlWithBar DefaultGridControlWithBar
    {
        get { return (DefaultGridControlWithBar)MainControl; }
    }

    public GBAuftragNebenkosten(
        [KeyFilter(ViewTypes.AuftragNebenkosten)] MultiObjektViewModel viewModel,
        [KeyFilter(ViewTypes.AuftragNebenkosten)] DefaultGridControlWithBar control,
        AuftragNebenkostenPolicy policy
        )
        : base(
            viewModel, 
            control, 
            "89CFCBD9-5523-49A7-B30B-4D4F0D882527",
            policy)
    {
        // In design mode the constructor stops after the base call and leaves the grid
        // unconfigured.
        if (Designer.DesignMode)
        {
            return;
        }
        gridControlViewManager.ShowDefaultValuesInNewRows = true;
        SettingsControlManager.QueryItems += AddSettingsItems;
        InitBehaviors();
        InitForeignKeyColumnNames();
        SetAnzahlNachkommastellen();
        SetDatumOhneZeit();
        new AddDruckenColumnToGridView(this, DefaultGridControlWithBar.GridView, SettingsControlManager);
    }



    protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
    {
        barSettingsInitializer = settingItemProvider.Add(DefaultGridControlWithBar.Bar, gridControlViewManager.GridControl, "0B2573EB-E87B-43E1-BC45-EF49C90F9B06");
        // Restoring saved settings forces the columns to be built again.
        barSettingsInitializer.Controller.RestoredSettings += (s) => gridControlViewManager.ForceInitColumns();

        new PredefinedBarsettingsInitializer(barSettingsInitializer,"AuftragNebenkosten.xml");
    }

    private void InitBehaviors()
    {
        new GridViewDisableNewRowWhileGroupingBehavior(DefaultGridControlWithBar.GridView);
        new AuftragNebenkostenClipboardBehavior(DefaultGridControlWithBar.GridView, DefaultGridControlWithBar.AutoGridColumnInitializer);
        // Rows are dragged as their DataRow with a Move effect, and this control is passed along
        // as an additional object under the GBControl type.
        new GridControlDragInitializer<DataRow>(
            DefaultGridControlWithBar.GridView,
            DragDropEffects.Move,
            rowValue => ((DataRowView)rowValue).Row,
            false,
            () => new KeyValuePair<Type, object>[] {new KeyValuePair<Type, object>(typeof(GBControl),this) }
        );
    }

    /// <summary>
    /// Maps each column name to the column holding its key, for example Nebenkostenart to
    /// #Nebenkostenart.
    /// </summary>
    private void InitForeignKeyColumnNames()
    {
        var foreignKeyColumnNames = DefaultGridControlWithBar.AutoGridColumnManager.ForeignKeyColumnNames;
        foreignKeyColumnNames.Add("Nebenkostenart", "#Nebenkostenart");
        foreignKeyColumnNames.Add("Abrechnungsart", "#Abrechnungsart");
        foreignKeyColumnNames.Add("Auftrag", "#Auftrag");
        foreignKeyColumnNames.Add("Vorgang", "#Vorgang");
        foreignKeyColumnNames.Add("RechnungsdatenArtikelstamm", "_RechnungsdatenArtikelstamm");
        foreignKeyColumnNames.Add("Rechnungsdaten", "#Rechnungsdaten");
        foreignKeyColumnNames.Add("Artikelstamm", "#Artikelstamm");
    }

    /// <summary>
    /// Anzahl gets two decimal places and Datum below is shown without time; both names are added
    /// in upper case.
    /// </summary>
    private void SetAnzahlNachkommastellen()
    {
        ((DefaultGridColumnManager)DefaultGridControlWithBar.AutoGridColumnManager.Manager).PrecisionFields.Add("Anzahl".ToUpper(), 2);
    }
    private void SetDatumOhneZeit()
    {
        ((DefaultGridColumnManager)DefaultGridControlWithBar.AutoGridColumnManager.Manager).DateFields.Add("Datum".ToUpper());
    }
}
