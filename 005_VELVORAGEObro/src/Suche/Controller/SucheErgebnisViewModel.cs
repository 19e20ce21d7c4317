/*
 * Switches a search result grid between the current results and the Suchspeicher table and exposes
 * commands that add, remove or intersect rows with that store. DataSource holds whichever table is
 * shown, and SuchspeicherActive tests it by reference equality. Each command shows a wait dialog,
 * passes its parameter as DataRows to the store, then switches the view to the store.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using static VELVORA.Core.Forms.Views.WaitView;
using PropertyChanged;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Suche.Controller
{
	public class SucheErgebnisViewModel : INotifyPropertyChanged
	{
		#region Private Member

		private readonly ISucheController controller;

		#endregion

		#region Public Properties

		public bool AbfrageUnlimited { get; set; } = false;
		public bool HauptaufträgeAnzeigen { get; set; } = true;
		public bool UnteraufträgeAnzeigen { get; set; } = true;
		public bool AbschnitteAnzeigen { get; set; } = true;

		public bool SuchspeicherActive
		{
			get => DataSource == controller.Suchspeicher.DataTable;
			set
			{
				if (SuchspeicherActive == value)
					return;
				// Since the value differs from the current state, !SuchspeicherActive equals value
				// here, and the switch raises DataSourceChanged.
				ToggleErgebnisseSuchspeicher(!SuchspeicherActive);
			}
		}

		public DefaultCommand SuchspeicherAddCommand { get; }
		public DefaultCommand SuchspeicherRemoveCommand { get; }
		public DefaultCommand SuchspeicherIntersectCommand { get; }

		public DataTable DataSource { get; private set; }
		public IReportGenerator ReportGenerator => controller.ReportGenerator;

		public event EventHandler DataSourceChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// PropertyChanged.Fody raises a change notification for this property whenever DataSource
		/// changes.
		/// </summary>
		[DependsOn(nameof(DataSource))]
		public bool IsSuchspeicherShown => DataSource == controller.Suchspeicher.DataTable;

		#endregion

		public SucheErgebnisViewModel(ISucheController controller)
		{
			this.controller = controller;

			// The command parameter must be castable to IEnumerable<DataRow>, and the finally
			// block hides the wait dialog even when the store throws.
			SuchspeicherAddCommand = new DefaultCommand(o =>
			{
				try
				{
					WaitController.Show("Suchspeicher", "Hinzufügen...");
					this.controller.Suchspeicher.Add((System.Collections.Generic.IEnumerable<DataRow>)o);
					SuchspeicherActive = true;
				}
				finally
				{
					WaitController.Hide();
				}
			}, o => this.controller.ExistsData);
			SuchspeicherRemoveCommand = new DefaultCommand(o =>
			{
				try
				{
					WaitController.Show("Suchspeicher", "Entfernen...");
					this.controller.Suchspeicher.Remove((System.Collections.Generic.IEnumerable<DataRow>)o);
					SuchspeicherActive = true;
				}
				finally
				{
					WaitController.Hide();
				}
			}, o => this.controller.ExistsData && this.controller.Suchspeicher.HasData);
			SuchspeicherIntersectCommand = new DefaultCommand(o =>
			{
				try
				{
					WaitController.Show("Suchspeicher", "Schnittmenge bilden...");
					this.controller.Suchspeicher.Intersect((System.Collections.Generic.IEnumerable<DataRow>)o);
					SuchspeicherActive = true;
				}
				finally
				{
					WaitController.Hide();
				}
			}, o => this.controller.ExistsData && this.controller.Suchspeicher.HasData);
		}

		public void ToggleErgebnisseSuchspeicher(bool showSuchspeicher)
		{
			// DataSourceChanged fires on every call, even when the same table is chosen again.
			DataSource = showSuchspeicher ? controller.Suchspeicher.DataTable : controller.DataTableErgebnisse;
			DataSourceChanged?.Invoke(this, EventArgs.Empty);
		}

		public void ShowErgebnisse() => ToggleErgebnisseSuchspeicher(false);
	}
}
