/*
 * Shows remarks in a grid with a toolbar as a multi-object view, with default values pre-filled in
 * new rows. Rows can be dragged out as DataRows, with a reference to this control attached. When
 * settings are queried, the toolbar settings are registered, their controller gets the Abschnitt
 * column handler, and predefined bar settings from Bemerkungen.xml are applied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid.Views.Layout;
using VELVORA.Core.Contracts.Settings;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auftrag.Bemerkung;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBBemerkung : MultiObjektView<MultiObjektViewModel>
{
    /// <summary>
    /// Null until AddSettingsItems runs on a settings query.
    /// </summary>
    private GridControlBarSettingsInitializer? barSettingsInitializer;
    /// <summary>
    /// The constructor takes a DefaultGridControlWithBar as the control, so MainControl holds that
    /// type.
    /// </summary>
    private DefaultGridControlWithBar           DefaultGridControlWithBar => (DefaultGridControlWithBar)MainControl;

    public GBBemerkung([KeyFilter(ViewTypes.Bemerkung)] MultiObjektViewModel viewModel, [KeyFilter(ViewTypes.Bemerkung)] DefaultGridControlWithBar control,
        BemerkungPolicy policy) : base(viewModel, control, "262C4342-A002-492B-8366-EA6C92805A80", policy)
    {
        gridControlViewManager.ShowDefaultValuesInNewRows = true;
        SettingsControlManager.QueryItems += provider => { AddSettingsItems(provider); };
        InitBehaviors();
    }

    private void InitBehaviors()
    {
        // Dragged values are DataRowViews unwrapped to their DataRow and moved rather than copied,
        // with a GBControl entry pointing to this view added to the drag data.
        new GridControlDragInitializer<DataRow>(DefaultGridControlWithBar.GridView, DragDropEffects.Move, rowValue => ((DataRowView)rowValue).Row, false,
            () => new[]
            {
                new KeyValuePair<Type, object>(typeof(GBControl), this)
            });
    }

    protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
    {
        // The returned initializer is kept, and its controller is used right away for the
        // Abschnitt column handler.
        barSettingsInitializer =
            settingItemProvider.Add(DefaultGridControlWithBar.Bar, gridControlViewManager.GridControl, "BF647915-4E4E-4C6B-85E3-4D49F097C63A");
        RegisterEventForShowOrHideAbschnittColumn(barSettingsInitializer.Controller);
        new PredefinedBarsettingsInitializer(barSettingsInitializer, "Bemerkungen.xml");
    }
}
