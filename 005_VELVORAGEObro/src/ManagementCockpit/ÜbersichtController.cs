/*
 * Acts as the view model of the management overview. It owns a list of management descriptions
 * that supply figures and tables, and it reloads all of them when Load is called or the selected
 * firm changes. After each reload it raises property-change notifications and the Loaded event.
 * Four descriptions hold the same Range object, and Load updates that object in place before
 * loading. It also provides print, preview and execute commands, and the execution target depends
 * on ActiveItem.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Components;
using VELVORA.GEObüro.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ManagementCockpit.IO;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.GEObüro.ManagementCockpit.Models.Übersicht;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FehlendeTagebücher = VELVORA.GEObüro.ManagementCockpit.Models.Übersicht.FehlendeTagebücher;
using Forderungen = VELVORA.GEObüro.ManagementCockpit.Models.Übersicht.Forderungen;
using MitarbeiterHeute = VELVORA.GEObüro.ManagementCockpit.Models.Übersicht.MitarbeiterHeute;

namespace VELVORA.GEObüro.ManagementCockpit
{
	public class ÜbersichtController : INotifyPropertyChanged, IPrintingController
	{
		private readonly DateRangeController dateRangeController;
		private readonly AbrechnungspotentialNebenkosten abrechnungspotentialNebenkosten;
		private readonly AbrechnungspotentialStunden abrechnungspotentialStunden;
		private ÜbersichtsItems activeItem;
		private readonly IDataContext dataContext;
		/// <summary>
		/// Shared by reference with the four range-based descriptions, so Load must mutate Start
		/// and End rather than assign a new Range.
		/// </summary>
		private readonly Range<DateTime> dateRange;
		private readonly FehlendeTagebücher fehlendeTagebücher;
		private readonly Forderungen forderungen;
		private readonly MitarbeiterHeute mitarbeiterHeute;
		private readonly MitarbeiterAuslastung mitarbeiterAuslastung;
		private readonly IDruckManagement druckManagement;
		private readonly IDashboardPrinting dashboardPrinting;
		private readonly UmsatzMitUnbezahltenRechnungen umsatzMitUnbezahltenRechnungenAktuellesJahr;
		private readonly UmsatzOhneUnbezahlteRechnungen umsatzOhneUnbezahlteRechnungenAktuellesJahr;
		private readonly UmsatzMitUnbezahltenRechnungen umsatzMitUnbezahltenRechnungenBisHeute;
		private readonly UmsatzOhneUnbezahlteRechnungen umsatzOhneUnbezahlteRechnungenBisHeute;
		private readonly UmsatzverlustLohnkosten umsatzverlustLohnkosten;
		private readonly UmsatzverlustStunden umsatzverlustStunden;
		public event EventHandler Loaded;

		public enum ÜbersichtsItems
		{
			None,
			MitarbeiterHeute,
			MitarbeiterAuslastung,
			AbrechnungspotentialStunden,
			AbrechnungspotentialNebenkosten,
			Umsatzverluste,
			Umsatz,
			Forderung
		}
		public ÜbersichtsItems ActiveItem
		{
			get { return activeItem; }
			// Besides notifying, the setter re-queries ExecutorCommand, because GetExecutionName
			// depends on the active item.
			set
			{
				if (activeItem == value)
					return;
				activeItem = value;
				OnPropertyChanged(nameof(ActiveItem));
				ExecutorCommand.RaiseCanExecuteChanged();
			}
		}

		#region Commands
		private DefaultCommand printCommand;
		public DefaultCommand PrintCommand
		{
			get { return printCommand; }
			private set
			{
				if (Equals(printCommand, value))
					return;
				printCommand = value;
				OnPropertyChanged(nameof(PrintCommand));
			}
		}
		private DefaultCommand showPrintPreviewCommand;
		public DefaultCommand ShowPrintPreviewCommand
		{
			get { return showPrintPreviewCommand; }
			private set
			{
				if (Equals(showPrintPreviewCommand, value))
					return;
				showPrintPreviewCommand = value;
				OnPropertyChanged(nameof(ShowPrintPreviewCommand));
			}
		}
		private DefaultCommand executorCommand;
		public DefaultCommand ExecutorCommand
		{
			get { return executorCommand; }
			private set
			{
				if (Equals(executorCommand, value))
					return;
				executorCommand = value;
				OnPropertyChanged(nameof(ExecutorCommand));
			}
		}
		#endregion

		public float? AbrechnungspotentialNebenkosten => abrechnungspotentialNebenkosten.Value;
		public object AbrechnungspotentialStunden => abrechnungspotentialStunden.Value;
		public decimal? UmsatzverlustLohnkosten => umsatzverlustLohnkosten.Value;
		public float? UmsatzverlustStunden => umsatzverlustStunden.Value;
		public string Forderung => forderungen.Value.ToString(format: "C");

		/// <summary>
		/// The user setting is read on every get, so a changed setting takes effect at the next
		/// read or notification.
		/// </summary>
		public string Umsatz => (UmsatzNeedsUnbezahlteRechnungen()
									? umsatzMitUnbezahltenRechnungenAktuellesJahr.Value
									: umsatzOhneUnbezahlteRechnungenAktuellesJahr.Value).ToString("C");

		public object DataSourceFehlendeTagebücher => fehlendeTagebücher.Table;
		public object DataSourceMitarbeiterHeute => mitarbeiterHeute.Table;

		public object DataSourceMitarbeiterAuslastung => mitarbeiterAuslastung.Table;

		readonly List<IManagementDescription> descriptionList = new List<IManagementDescription>();

		public ÜbersichtController(IDataContext dataContext
									, IDruckManagement druckManagement
									, IDashboardPrinting dashboardPrinting
									, IExecutable executable
									, IFirmaSelection firmaSelection, DateRangeController dateRangeController)
		{
			this.dateRangeController = dateRangeController;
			this.dataContext = dataContext;
			this.druckManagement = druckManagement;
			this.dashboardPrinting = dashboardPrinting;
			dateRange = new Range<DateTime>();
			// If Start still has the date of DateTime.MinValue, the range is taken from
			// dateRangeController; otherwise the previous range is reloaded, so a firm change
			// keeps the period last loaded.
			firmaSelection.FirmaIdChanged += (sender, e) =>
			{
				if (dateRange.Start.Date == DateTime.MinValue.Date)
				{
					Load();
					return;
				}
				Load(dateRange.Start, dateRange.End);
			};
			// Each assignment inside the initializer fills a field and a list entry at once; the
			// list order is the order in which descriptions load.
			descriptionList.AddRange(new IManagementDescription[]{
				abrechnungspotentialNebenkosten =new AbrechnungspotentialNebenkosten(this.dataContext, dateRange),
				abrechnungspotentialStunden=new AbrechnungspotentialStunden(this.dataContext, dateRange),
				umsatzverlustLohnkosten=new UmsatzverlustLohnkosten(this.dataContext, dateRange),
				umsatzverlustStunden=new UmsatzverlustStunden(this.dataContext, dateRange),
				umsatzMitUnbezahltenRechnungenAktuellesJahr =new UmsatzMitUnbezahltenRechnungen(this.dataContext, true),
				umsatzOhneUnbezahlteRechnungenAktuellesJahr =new UmsatzOhneUnbezahlteRechnungen(this.dataContext, true),
				umsatzMitUnbezahltenRechnungenBisHeute =new UmsatzMitUnbezahltenRechnungen(this.dataContext, false),
				umsatzOhneUnbezahlteRechnungenBisHeute =new UmsatzOhneUnbezahlteRechnungen(this.dataContext, false),
				fehlendeTagebücher=new FehlendeTagebücher(dataContext),
				mitarbeiterHeute=new MitarbeiterHeute(dataContext),
				mitarbeiterAuslastung=new MitarbeiterAuslastung(dataContext),
				forderungen=new Forderungen(dataContext)});

			PrintCommand = new DefaultCommand(o => Print());
			ShowPrintPreviewCommand = new DefaultCommand(o => ShowPrintPreview());
			// The command asks GetExecutionName for its target when it runs, not once at
			// construction.
			ExecutorCommand = new ExecutionCommand(executable, o => GetExecutionName());
		}

		/// <summary>
		/// MitarbeiterHeute, MitarbeiterAuslastung and AbrechnungspotentialNebenkosten fall through
		/// to default and return null, as None does.
		/// </summary>
		string GetExecutionName()
		{
			switch (ActiveItem)
			{
				case ÜbersichtsItems.AbrechnungspotentialStunden:
					return "nicht abgerechnete Stunden älter als n Monate";
				case ÜbersichtsItems.Umsatzverluste:
					return "Nachbearbeitungen";
				case ÜbersichtsItems.Umsatz:
					return "Umsatzstatistik";
				case ÜbersichtsItems.Forderung:
					return "Forderungsliste";
				default:
				case ÜbersichtsItems.None:
					return null;
			}
		}
		public void Print()
		{
			// The file name is fixed, so each print writes to the same path in DruckPfad.
			var file = GetPrintingFilePath();
			dashboardPrinting.Export(file);
			// The exported file is registered as a document print job, and the returned id is then
			// queued with the print management.
			var id = DokumentenManagement.Instance.AddAsPrintJob(file, "Management-Cockpit Übersicht - Dokument erzeugt.", false).Value;
			druckManagement.AddDruckAuftrag(id);
		}

		public void ShowPrintPreview()
		{
			dashboardPrinting.Preview();
		}

		private string GetPrintingFilePath()
		{
			return System.IO.Path.Combine(this.druckManagement.DruckPfad, "Management-Cockpit Übersicht.pdf");
		}

		public void Load()
		{
			Load(dateRangeController.Von, dateRangeController.Bis);
		}

		private void Load(DateTime von, DateTime bis)
		{
			// The range is set before any description loads, so the range-based descriptions query
			// the new period.
			dateRange.Start = von;
			dateRange.End = bis;

			// Notifications and Loaded come only after every description has loaded, so listeners
			// never see a mix of old and new values.
			descriptionList.ForEach(description => description.Load());
			RaisePropertyChanged();
			OnLoaded();
		}

		private void RaisePropertyChanged()
		{
			// Only the six scalar figures are notified. The DataSource table properties get no
			// notification here, so Loaded is the signal that their tables are current.
			PropertyChanged.Raise(() => AbrechnungspotentialNebenkosten);
			PropertyChanged.Raise(() => AbrechnungspotentialStunden);
			PropertyChanged.Raise(() => Forderung);
			PropertyChanged.Raise(() => Umsatz);
			PropertyChanged.Raise(() => UmsatzverlustLohnkosten);
			PropertyChanged.Raise(() => UmsatzverlustStunden);
		}

		private bool UmsatzNeedsUnbezahlteRechnungen() => GEObüroMain.GBEinstellungen.ÜbersichtEinstellungen.UmsatzAnzeige == ÜbersichtEinstellungen.UmsatzAnzeigeMode.MitUnbezahltenRechnungen;

		private void OnLoaded()
		{
			Loaded?.Invoke(this, new EventArgs());
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
