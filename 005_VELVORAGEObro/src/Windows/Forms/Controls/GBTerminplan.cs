/*
 * Grid view over TerminplanViewModel, hosted in a TerminplanControl. The constructor attaches the
 * VorgangsArt editor to the adapter and executor, marks two fields as date columns, and subscribes
 * to the settings manager's QueryItems event so that bar settings are built when items are
 * queried. Data binding links the VorgangsArt editor and both date editors to view model
 * properties and connects the search button to the search command. Each time a data source is set,
 * the "offen" column is shown or hidden. The report writes a criteria table, then the base result
 * list.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Terminplan;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using DevExpress.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBTerminplan : GridControlView<TerminplanViewModel>
{
    private readonly TerminplanControl terminplanControl;
    private readonly IRepositoryItemAdapter repositoryItemAdapter;
    private readonly IExecutor executor;

    /// <summary>
    /// Stays null until the settings manager raises QueryItems.
    /// </summary>
    private GridControlBarSettingsInitializer? barSettingsInitializer;

    public GBTerminplan(
        TerminplanViewModel viewModel,
        TerminplanControl control,
        IRepositoryItemAdapter repositoryItemAdapter,
        IExecutor executor
    ) : base(viewModel, control)
    {
        terminplanControl = control;
        this.repositoryItemAdapter = repositoryItemAdapter;
        this.executor = executor;

        AttachEditorWrapper();
        ConfigureColumns();
        // Every QueryItems raise calls AddSettingsItems, which replaces the stored initializer.
        SettingsControlManager.QueryItems += provider => AddSettingsItems(provider);
    }

    protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
    {
        // The returned initializer is stored and, together with "Terminplan.xml", passed to a
        // PredefinedBarsettingsInitializer that is not kept.
        barSettingsInitializer = settingItemProvider.Add(
            terminplanControl.Bar,
            terminplanControl.GridControl,
            "2C4C5723-511D-4CDF-AE08-0C0BAE86A10D"
        );

        new PredefinedBarsettingsInitializer(barSettingsInitializer, "Terminplan.xml");
    }

    private void AttachEditorWrapper()
    {
        terminplanControl.VorgangsArt.Attach(repositoryItemAdapter, executor);
    }

    protected override void InitDataBinding(INotifyPropertyChanged notify)
    {
        base.InitDataBinding(notify);
        // The binder binds each control's EditValue property.
        var dataBinder = new ControlDataBinder(notify, "EditValue");

        dataBinder.BindTo(terminplanControl.VorgangsArt.Edit, nameof(TerminplanViewModel.VorgangsartId));
        dataBinder.BindTo(terminplanControl.DatumVon, nameof(TerminplanViewModel.DatumVon));
        dataBinder.BindTo(terminplanControl.DatumBis, nameof(TerminplanViewModel.DatumBis));
        terminplanControl.ButtonSearch.AddCommand(ViewModel.SearchCommand);
    }

    private void ConfigureColumns()
    {
        // The cast throws InvalidCastException if the manager is not a DefaultGridColumnManager.
        var gridColumnManager = (DefaultGridColumnManager)terminplanControl.AutoGridColumnManager.Manager;

        gridColumnManager.DateFields.Add("Vorgang#Datum");
        gridColumnManager.DateFields.Add("Frist");
    }

    protected override void OnAfterDataSourceSet()
    {
        base.OnAfterDataSourceSet();

        // Visibility depends on view model state, so it is reapplied after every data source
        // change.
        InitColumns();
    }

    private void InitColumns()
    {
        ShowColumn("offen", ViewModel.IsRechnungsVorgang());
    }

    public override bool WriteReport(Reports.ReportWriter rp)
    {
        var mainForm = GEObüroMain.gbform;
        rp.WriteSubTitel("Kriterien");

        rp.OpenTag("table");

        // Each date row is written only when its editor holds a DateTime; an empty editor is left
        // out.
        if (terminplanControl.DatumVon.Value is DateTime)
            rp.WritePaar("Auswertung von: ", terminplanControl.DatumVon, true);

        if (terminplanControl.DatumBis.Value is DateTime)
            rp.WritePaar("Auswertung bis: ", terminplanControl.DatumBis, true);

        rp.WritePaar("Vorgangsart:", terminplanControl.VorgangsArt.Edit);

        var settings = (object[])mainForm.AuftragFilterCombobox.Settings;

        // Element 2 of the combobox settings is read as an int: 0 or -2 writes the Auftragsliste
        // row, 2 writes the Projekt row, and any other value writes neither.
        if ((int)settings[2] == 0 || (int)settings[2] == -2)
            rp.WritePaar("Auftragsliste: ", mainForm.AuftragFilterCombobox.Text);
        else if ((int)settings[2] == 2)
            rp.WritePaar("Projekt: ", mainForm.AuftragFilterCombobox.Text);

        rp.CloseTag();

        rp.WriteSubTitel("Ergebnisliste");

        // The base output follows the Ergebnisliste heading, and the method returns true whatever
        // the base returns.
        base.WriteReport(rp);

        return true;
    }
}
