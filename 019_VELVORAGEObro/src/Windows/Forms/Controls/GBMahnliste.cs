/*
 * Shows Mahnung rows in the grid of a MahnlisteControl, with row deletion disabled. The
 * constructor sets up column handling: foreign key lookups, a removed VorgangsId column and a
 * centred Prozent header. It also attaches behaviors for repository filtering and for button
 * updates tied to the view model. InitDataBinding adds the context menu, binds the reminder check
 * box and connects the close, preview and print buttons to view model commands.
 * InitializeForFirstUsage links the hosting form's Close to the view model and blocks closing
 * while CloseCommand cannot execute.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Mahnungen;
using VELVORA.GEObüro.Mahnungen.Behaviors;
using VELVORA.GEObüro.Reports;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using VELVORA.Core.Commands;
using DevExpress.XtraGrid;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Controls.Initializer;
using VELVORA.Core.Data;
using VELVORA.Core.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Forms;
using VELVORA.Core.Forms.Binding;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBMahnliste: GridControlView<MahnlisteViewModel>
    {
        private MahnlisteControl mahnlisteControl;
		private GridControlBarSettingsInitializer barSettingsInitializer;

		public GBMahnliste(MahnlisteViewModel viewModel, MahnlisteControl mahnlisteControl) : base(viewModel)
		{
			this.mahnlisteControl = mahnlisteControl;
			this.GridControl = mahnlisteControl.GridControl;
			SettingsControlManager.QueryItems += (ISettingItemProvider provider) =>
			{
				AddSettingItems(provider);
			};
			AddControl(mahnlisteControl);
			this.AllowDeleteRows = false;
			this.InitColumns();
			this.InitRepositoryFilter();
			this.InitMahnenChanged();
		}

		private void InitColumns()
		{
			this.InitForeignKeyColumnNames();
			this.InitColumnNamesToRemove();
            // Runs for each column the manager prepares, so the header alignment applies whenever
            // columns are generated.
            mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager.PrepareColumn += AutoGridColumnManager_CenterProzent;
		}

        private void AutoGridColumnManager_CenterProzent(GridColumn gridColumn)
        {
            // Only the header of the Prozent column is centred, and its cell alignment is left as
            // it is.
            if (gridColumn.FieldName == nameof(Mahnung.Prozent))
            {
                gridColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            }
        }

        private void InitForeignKeyColumnNames()
		{
			// Each entry maps a Mahnung property to a '#'-prefixed key, for example AdressId to
			// #Adresse.
			var d = mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames;
			
			d.Add(nameof(Mahnung.Vorgangsart), "#Mahnungen");
			d.Add(nameof(Mahnung.AuftragId), "#Auftrag");
			d.Add(nameof(Mahnung.RechnungId), "#Rechnung");
			d.Add(nameof(Mahnung.AdressId), "#Adresse");
		}

		private void InitColumnNamesToRemove()
		{
			// Assigns a new array rather than adding to one, so VorgangsId is the only name in the
			// removal list.
			mahnlisteControl.AutoGridColumnInitializer.ColumnNamesToRemove = new[] { nameof(Mahnung.VorgangsId) };
		}

		public override bool WriteReport(ReportWriter rp)
		{
			// The subtitle and grid are written only when the base report succeeded, and the base
			// result is returned in both cases.
			bool result = base.WriteReport(rp);
			if (result)
			{
				rp.WriteSubTitel("Liste der Mahnungen");
				rp.Write(GridControl);
			}
			return result;
		}

		private void InitRepositoryFilter()
		{
			// Looks up the configurator registered under GBMahnungen and hands it, together with
			// the grid view, to the behavior, which is not kept in a field.
			IRepositoryItemConfigurator configurator = mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator("GBMahnungen");
			FilterMahnungenBehavior filterMahnungenBehavior = new FilterMahnungenBehavior(mahnlisteControl.GridView, configurator);
		}

		private void InitMahnenChanged()
		{
			// Receives the grid view and view model and is not stored here; the constructor
			// creates it once per view.
			new UpdateButtonsRegardingToMahnenColumnBehavior(mahnlisteControl.GridView, ViewModel);
		}

		private void RegisterContextMenu()
		{
			FormDetail form = (FormDetail)base.FindForm();
			GridView gridView = this.mahnlisteControl.GridView;
			ContextMenu contextMenu = new ContextMenu();
			((Control)this.GridControl).ContextMenu = contextMenu;
			// Both menu entries read the view model's current DataSource through delegates, so
			// they see whatever data is loaded when used, and both receive OnAktualisieren.
			contextMenu.AddRowHeaderMonitor().AddAdresse(gridView, form,
				delegate
				{
					return ViewModel.DataSource;
				},
				OnAktualisieren)
				.AddAufträge(gridView, form,
				delegate
				{
					return ViewModel.DataSource;
				},
				OnAktualisieren);
		}

		protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
			base.InitDataBinding(notify);

			// The menu uses the form that FindForm returns at the time data binding runs.
			RegisterContextMenu();

			var dataBinder = new ControlDataBinder(notify);

			dataBinder.BindTo(mahnlisteControl.CheckEditReminder, nameof(ViewModel.WriteReminder));

			mahnlisteControl.SimpleButtonClose.AddCommand(ViewModel.CloseCommand);

			// Both buttons run the same PrintCommand; preview passes true as the parameter and
			// print passes false.
			mahnlisteControl.SimpleButtonPreview.AddCommand(
				ViewModel.PrintCommand,
				o => true);
			mahnlisteControl.SimpleButtonPrint.AddCommand(
				ViewModel.PrintCommand,
				o => false);

			// After each print run, the grid view re-reads its rows.
			ViewModel.PrintCommand.Executed += (_, __) =>
			{
				this.mahnlisteControl.GridView.RefreshData();
			};
		}

		protected void AddSettingItems(ISettingItemProvider provider)
		{
			provider.Add(mahnlisteControl.GridControl, "F1A47BF9-98C1-4FA2-8B8C-F1FC1304AB62");
			// The bar and the grid are registered under separate fixed keys, and the returned bar
			// initializer is kept in a field.
			this.barSettingsInitializer = provider.Add(mahnlisteControl.Bar, mahnlisteControl.GridControl, "0839C012-97BC-4442-A626-685F3BD89CF7");
		}

		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			var owner = FindForm();
			if (owner != null)
			{
				ViewModel.CloseForm = new Action(owner.Close);

				// Removing before adding leaves a single Form_Closing subscription even if this
				// method runs more than once.
				owner.Closing -= Form_Closing;
				owner.Closing += Form_Closing;
			}
		}

		private void Form_Closing(object sender, CancelEventArgs e)
		{
			// Closing is cancelled whenever CloseCommand cannot execute, and BusyCommand is
			// executed in that case.
			e.Cancel = !ViewModel.CloseCommand.CanExecute(null);
			if (e.Cancel)
			{
				ViewModel.BusyCommand.Execute(null);
			}
		}
	}
}
