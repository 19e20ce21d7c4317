/*
 * Shows Gemarkung rows from a GemarkungsViewModel in a grid and wires that grid to settings,
 * drag-and-drop, context menus and view-model commands. The constructor sets grid options and
 * hooks settings-item queries and column preparation. It also registers GemarkungsExecutor as the
 * IExecutor in the column manager's Autofac builder. The command buttons and the context menu are
 * set up later, when data binding is initialised. Before the visualize command runs, the first
 * selected grid row is copied into the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Autofac.Builder;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Gemarkungs;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBGemarkungsliste : MultiObjektView<GemarkungsViewModel>
    {
        /// <summary>
        /// Assigned only when the settings manager raises QueryItems, so it stays null until then.
        /// </summary>
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GemarkungsControl GemarkungsControl => (GemarkungsControl)MainControl;
        
        public GBGemarkungsliste(GemarkungsViewModel viewModel, 
                                 GemarkungsControl control, 
                                 GemarkungsPolicy policy, 
                                 VELVORA.Core.Contracts.IExecutor defaultExecutor) 
            : base(viewModel, control, "FD206081-F9E5-4A36-99B7-37F922827F62", policy)
        {
            gridControlViewManager.ShowDefaultValuesInNewRows = true;
            // Settings items are added on demand, when the settings manager asks for them, not
            // here.
            SettingsControlManager.QueryItems += provider => AddSettingsItems(provider);
            InitBehaviors();

            // The registered executor receives defaultExecutor as a constructor argument matched
            // by its type.
            control.AutoGridColumnManager.ContainerBuilder.RegisterType<GemarkungsExecutor>().WithParameter(TypedParameter.From(defaultExecutor)).As<VELVORA.Core.Contracts.IExecutor>();
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            this.barSettingsInitializer = settingItemProvider.Add(GemarkungsControl.Bar,
                                                                  gridControlViewManager.GridControl,
                                                                  "D91AC5E3-650A-4C00-95A3-ADF259082C47");

            // The instance is discarded, so any effect comes from its constructor, which gets the
            // bar settings and the XML file name.
            _ = new PredefinedBarsettingsInitializer(barSettingsInitializer, "AuftragGemarkung.xml");
        }

        private void InitBehaviors()
        {
            // Dragged rows use the Move effect. Each grid row value (a DataRowView) is turned into
            // its underlying DataRow. The GBControl type is paired with this control as extra drag
            // data.
            new GridControlDragInitializer<DataRow>(GemarkungsControl.GridView, DragDropEffects.Move, rowValue => ((DataRowView)rowValue).Row, false, () =>
                new[]
            {
                new KeyValuePair<Type, object>(typeof(GBControl), this),
            });

            GemarkungsControl.AutoGridColumnManager.PrepareColumn += AutoGridColumnManager_PrepareColumn_MakeNutzungsartWordWrap;
        }

        private void AutoGridColumnManager_PrepareColumn_MakeNutzungsartWordWrap(GridColumn column)
        {
            // Only the Nutzungsart column gets a memo editor, which lets long text wrap; other
            // columns keep their default editor.
            if (column.FieldName == "Nutzungsart")
            {
                column.ColumnEdit = new RepositoryItemMemoEdit();
            }
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            // The base call comes first, so ViewModel and its commands exist before buttons and
            // handlers attach to them.
            base.InitDataBinding(notify);

            RegisterContextMenu();
            // The import button is hidden but still bound to its command.
            GemarkungsControl.GGImportButton.Visible = false;
            GemarkungsControl.GGImportButton.AddCommand(this.ViewModel.GGImportCommand);
            GemarkungsControl.VisualisierenButton.AddCommand(this.ViewModel.VisualizeCommand);

            var rowSelector = new GridViewSelectableRows(GemarkungsControl.GridView);
            // Copies the first selected row into SelectedRow just before the command runs, or null
            // when nothing is selected.
            this.ViewModel.VisualizeCommand.Executing += (_, __) =>
            {
                this.ViewModel.SelectedRow =
                                    rowSelector.GetSelectedRows().Cast<object>().FirstOrDefault();
            };
        }


        private void RegisterContextMenu()
        {
            GridView gridView = GemarkungsControl.GridView;
            // Needs the control to sit on a FormDetail when binding runs; a form of another type
            // throws InvalidCastException.
            var form = (FormDetail)FindForm();

            // The data source is passed as a lambda, so the menu reads the view model's current
            // DataSource when used. The address and order entries also get OnAktualisieren to
            // refresh the list.
            gridControlViewManager.GridControl.CreateOrGetContextMenu()
                                              .AddRowHeaderMonitor()
                                              .AddStandard(GemarkungsControl.GridControl, GemarkungsControl.AutoGridColumnManager)
                                              .AddGemarkungen(gridView, () => this.ViewModel.DataSource)
                                              .AddAdresse(gridView, form, () => this.ViewModel.DataSource, this.OnAktualisieren)
                                              .AddAufträge(gridView, form, () => this.ViewModel.DataSource, this.OnAktualisieren);
        }
    }
}
