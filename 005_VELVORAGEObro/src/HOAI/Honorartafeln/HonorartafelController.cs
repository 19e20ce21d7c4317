/*
 * Holds the Leistung and Honorartafel selection and the editing commands that the editor forms
 * bind to. Load fills both lists, keeps only Leistungen that have a Honorartafel and selects the
 * first one. Selecting a Leistung replaces Honorartafeln with that Leistung's tables and selects
 * the first of them. Selecting a table raises notifications for the properties derived from it,
 * fires SelectedHonorartafelChanged and refreshes the command states.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.HOAI.Honorartafeln.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.HOAI.Honorartafeln
{
	public class HonorartafelController : INotifyPropertyChanged
	{
		private readonly LeistungsRepository leistungsRepository;
		private List<ILeistung> hoaiLeistungen;

		private ILeistung selectedLeistung;
		private readonly HonorartafelnRepository honorartafelnRepository;
		private IHonorartafel selectedHonorartafel;
		/// <summary>
		/// After SetForArtikelstammId this holds only the selected Leistung's tables. AddNew and
		/// Delete change this same list in place.
		/// </summary>
		private List<IHonorartafel> honorartafeln;
		/// <summary>
		/// Position of SelectedLeistung in HoaiLeistungen, so the selection popup can focus the
		/// matching grid row. IndexOf gives -1 when the Leistung is not in the list.
		/// </summary>
		private int selectedLeistungDataSourceIndex;

		public DefaultCommand AddColumnCommand;
		public DefaultCommand RemoveColumnCommand;
		public DefaultCommand NewCommand;
		public DefaultCommand DeleteCommand;
		public DefaultCommand SaveCommand;
		public DefaultCommand RecoverAllCommand;

		private readonly HonorartafelManager manager;
		private readonly IUserCommunicator communicator;
		private readonly IHoai hoai;

		public List<ILeistung> HoaiLeistungen
		{
			get { return hoaiLeistungen; }
			private set
			{
				if (Equals(hoaiLeistungen, value)) return;
				hoaiLeistungen = value;
				this.OnPropertyChanged(nameof(this.HoaiLeistungen));
			}
		}
		public ILeistung SelectedLeistung
		{
			get { return selectedLeistung; }
			set
			{
				if (Equals(selectedLeistung, value)) return;
				selectedLeistung = value;
				// Callers must not assign null, because OnSelectedLeistungChanged reads
				// SelectedLeistung.ArtikelstammId.
				this.OnPropertyChanged(nameof(this.SelectedArtikelstammId));
				this.OnSelectedLeistungChanged();
				this.OnPropertyChanged(nameof(this.SelectedLeistung));
			}
		}
		public IHonorartafel SelectedHonorartafel
		{
			get { return selectedHonorartafel; }
			set
			{
				if (Equals(selectedHonorartafel, value)) return;
				selectedHonorartafel = value;
				// The derived properties are announced first. OnSelectedHonorartafelChanged then
				// calls SetSelectedHonorartafel, which may assign this property again; the Equals
				// guard above ends that re-entry when the lookup returns the same instance.
				this.OnPropertyChanged(nameof(this.SelectedHonorartafelName));
				this.OnPropertyChanged(nameof(this.HonorartafelTable));
				this.OnPropertyChanged(nameof(this.CanEdit));
				this.OnSelectedHonorartafelChanged();
				this.OnPropertyChanged(nameof(this.SelectedHonorartafel));
			}
		}
		/// <summary>
		/// Only user-defined tables are editable. This gates both column commands and matches the
		/// table grid's Editable option.
		/// </summary>
		public bool CanEdit => SelectedHonorartafel != null && SelectedHonorartafel.Benutzerdefiniert;
		public DataTable HonorartafelTable => SelectedHonorartafel?.Table;
		public List<IHonorartafel> Honorartafeln
		{
			get { return honorartafeln; }
			private set
			{
				if (Equals(honorartafeln, value)) return;
				honorartafeln = value;
				this.OnHonorartafelnChanged();
				this.OnPropertyChanged(nameof(this.Honorartafeln));
			}
		}
		public string SelectedHonorartafelName
		{
			get { return this.SelectedHonorartafel == null ? string.Empty : this.SelectedHonorartafel.Name; }
			set
			{
				if (string.Equals(this.SelectedHonorartafelName, value, StringComparison.Ordinal)) return;
				
				// A null or empty name, or no selected Leistung, leaves the selection unchanged,
				// but the notification still fires so a bound editor rereads the current name.
				// First throws InvalidOperationException when no table of the selected Leistung
				// has that name.
				if (!string.IsNullOrEmpty(value) && this.SelectedArtikelstammId is int artikelstammId)
				{
					this.SelectedHonorartafel = this.Honorartafeln
						.First(o => o.Name == value && o.ArtikelstammId == artikelstammId);
				}
				this.OnPropertyChanged(nameof(this.SelectedHonorartafelName));
			}
		}
		public int? SelectedArtikelstammId
		{
			get { return this.SelectedLeistung?.ArtikelstammId; }
			set
			{
				// The assigned value is not stored, since the id is read from SelectedLeistung. A
				// differing value only re-resolves the selected table.
				if (this.SelectedArtikelstammId == value) return;

				this.SetSelectedHonorartafel();
				this.OnPropertyChanged(nameof(this.SelectedArtikelstammId));
			}
		}
		public int SelectedLeistungDataSourceIndex
		{
			get { return selectedLeistungDataSourceIndex; }
			set
			{
				if (selectedLeistungDataSourceIndex == value) return;
				selectedLeistungDataSourceIndex = value;
				this.OnPropertyChanged(nameof(this.SelectedLeistungDataSourceIndex));
			}
		}

		public event EventHandler Loaded;
		public event EventHandler HonorartafelnChanged;
		public event EventHandler HonorartafelTableModified;
		public event EventHandler SelectedHonorartafelChanged;
		public event EventHandler SelectedLeistungChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public HonorartafelController(IDbConnector connector, IUserCommunicator communicator, HonorartafelManager manager, IHoai hoai)
		{
			this.manager = manager;
			this.communicator = communicator;
			this.honorartafelnRepository = new HonorartafelnRepository(connector, manager);
			this.leistungsRepository = new LeistungsRepository(connector, Parameter.GEObüroEinstellungen.ModulFilter.Alle);
			this.hoai = hoai;

			AddColumnCommand = new DefaultCommand((o) => this.AddColumn(), (o) => this.CanAddColumn());
			RemoveColumnCommand = new DefaultCommand((o) => this.RemoveColumn(), (o) => this.CanRemoveColumn());
			// New needs a selected table because AddNew copies it as the template. Save and
			// RecoverAll have no condition.
			NewCommand = new DefaultCommand((o) => this.AddNew(), (o) => this.SelectedLeistung != null && this.SelectedHonorartafel != null);
			DeleteCommand = new DefaultCommand((o) => this.Delete(), (o) => this.CanDelete());
			SaveCommand = new DefaultCommand((o) => this.Save());
			RecoverAllCommand = new DefaultCommand((o) => this.RecoverAll());
		}

		public void Load()
		{
			// Honorartafeln is set before the filter because the filter counts tables per
			// ArtikelstammId. Example: with tables for ids 10, 10 and 20 and Leistungen 10, 20 and
			// 30, only Leistung 30 is dropped.
			this.leistungsRepository.Load();
			this.honorartafelnRepository.Load();

			this.Honorartafeln = this.honorartafelnRepository.GetHonorartafeln();
			this.HoaiLeistungen = this.leistungsRepository.GetHoaiLeistungen()
				.Where(leistung => this.Honorartafeln.Count(ht => ht.ArtikelstammId == leistung.ArtikelstammId) > 0)
				.ToList();
			
			// Selecting the first Leistung narrows Honorartafeln to its tables and selects one.
			// With no Leistung the list is emptied, so no table gets selected.
			if (this.HoaiLeistungen.Count > 0)
			{
				this.SelectedLeistung = this.HoaiLeistungen.First();
			}
			else
			{
				this.Honorartafeln = new List<IHonorartafel>();
			}

			if (this.Honorartafeln.Count() > 0)
			{
				this.SelectedHonorartafel = this.Honorartafeln.First();
			}

			this.OnLoaded();
		}

		public void Select(int artikelstammId)
		{
			this.SelectedLeistung = this.HoaiLeistungen.First(o => o.ArtikelstammId == artikelstammId);
		}

		public void SetForArtikelstammId(int artikelstammId)
		{
			// ToList gives a new list on every call, so the setter always fires
			// HonorartafelnChanged and the lookup editor gets a fresh data source.
			this.Honorartafeln = honorartafelnRepository.GetHonorartafeln()
				.Where(o => o.ArtikelstammId == artikelstammId)
				.ToList();
			if (this.Honorartafeln.Count > 0)
			{
				this.SelectedHonorartafel = this.Honorartafeln.First();
				return;
			}
			this.SelectedHonorartafel = null;
		}

		private void AddColumn()
		{
			// The column count decides CanAddColumn and CanRemoveColumn, so the command states are
			// refreshed and the grid rebuilds its columns.
			manager.AddColumnTo(SelectedHonorartafel.Table);
			OnHonorartafelTableModified();
		}

		private void SetSelectedHonorartafel()
		{
			// Looks up the table by the current name within the selected Leistung's
			// ArtikelstammId. If no table matches both, the selection becomes null.
			if (!string.IsNullOrEmpty(this.SelectedHonorartafelName) && this.SelectedArtikelstammId is int &&
				this.Honorartafeln.Count > 0)
			{
				this.SelectedHonorartafel = this.Honorartafeln
					.DefaultIfEmpty(this.Honorartafeln.First())
					.FirstOrDefault(o => o.ArtikelstammId == this.SelectedArtikelstammId && o.Name == this.SelectedHonorartafelName);
			}
		}

		private void AddNew()
		{
			// IHoai decides per Leistung GUID whether custom tables are allowed. If they are not,
			// the user is told and nothing is created.
			bool isAllowedToHaveCustomHonorartafeln = hoai.IsAllowedToHaveCustomHonorartafeln(this.SelectedLeistung.GUID);
			if (!isAllowedToHaveCustomHonorartafeln)
			{
				communicator.Info(
					ml.ml_string(4932, "Honorartafel hinzufügen"),
					ml.ml_string(4933, "Zu dieser Position können keine eigenen Honorartafeln erstellt werden, da es sich um eine HOAI-Vorgabe handelt."));
				return;
			}

			string honorartafelName = this.GetHonorartafelName();
			// A null or empty name cancels the action. The list is changed in place, so
			// HonorartafelnChanged is raised explicitly.
			if (!string.IsNullOrEmpty(honorartafelName))
			{
				var honorartafel = this.honorartafelnRepository.AddHonorartafelFromTemplate(this.SelectedHonorartafel);
				honorartafel.Name = honorartafelName;
				this.Honorartafeln.Add(honorartafel);
				this.SelectedHonorartafel = honorartafel;
				OnHonorartafelnChanged();
			}
		}
		private string GetHonorartafelName(string oldName = null)
		{
			string newName = oldName;
			bool isOk;
			// Prompts until the name is non-empty and unused among the current tables, or until
			// the input equals oldName (null by default). Example: with tables A and B, entering A
			// or an empty text prompts again, and C is returned.
			do
			{
				newName = this.communicator.Input(ml.ml_string(1273, "Honorartafel"), ml.ml_string(4934, "Bitte geben Sie den neuen Namen der Honorartafel ein."), oldName);
				isOk = newName != string.Empty && this.Honorartafeln.Count(o => o.Name == newName) == 0;
			}
			while (!isOk && newName != oldName);
			return newName;
		}

		private void Delete()
		{
			// Checks run in order: only user-defined tables, then only tables without repository
			// relations, then a confirmation.
			if (!this.SelectedHonorartafel.Benutzerdefiniert)
			{
				this.communicator.Info(
					ml.ml_string(108, "Löschen"),
					ml.ml_string(4937, "Die ausgewählte Honorartafel kann nicht gelöscht werden, da es sich um eine vorgefertigte Honorartafel handelt."));
				return;
			}

			if (this.honorartafelnRepository.HasRelations(this.SelectedHonorartafel))
			{
				this.communicator.Info(
					ml.ml_string(108, "Löschen"),
					ml.ml_string(4935, "Die ausgewählte Honorartafel kann nicht gelöscht werden, da sie bereits verwendet wird."));
				return;
			}

			if (this.communicator.Question(ml.ml_string(108, "Löschen"), string.Format(ml.ml_string(4936, "Wollen Sie die Honorartafel '{0}' wirklich löschen?"), this.SelectedHonorartafel.Name)))
			{
				// The table leaves the list before Delete runs. The first remaining table becomes
				// the selection, or null when none is left.
				this.Honorartafeln.Remove(this.SelectedHonorartafel);
				this.SelectedHonorartafel.Delete();
				this.SelectedHonorartafel = this.Honorartafeln.FirstOrDefault();
				OnHonorartafelnChanged();
			}
		}

		private void RecoverAll()
		{
			// Exceptions from the recovery or from the reload are shown with their message and are
			// not rethrown.
			try
			{
                hoai.RecoverHonorartafeln();
                this.communicator.Info("Honorartafeln wiederherstellen", "Die Standard-Honorartafeln wurden erfolgreich wiederhergestellt.");
				this.Load();
			}
			catch(Exception ex)
			{
				string errorMessage = $"Beim Wiederherstellen der Standard-Honorartafeln ist ein Fehler aufgetreten.\n{ex.Message}";
                this.communicator.Info("Honorartafeln wiederherstellen", errorMessage);
			}
		}

		private bool CanDelete() => this.SelectedHonorartafel != null;

		private void RemoveColumn()
		{
			manager.RemoveColumnFrom(SelectedHonorartafel.Table);
			OnHonorartafelTableModified();
		}
		/// <summary>
		/// CanEdit is checked first, so the manager is never asked about a null table.
		/// </summary>
		private bool CanAddColumn() => this.CanEdit && manager.CanAddColumnTo(SelectedHonorartafel.Table);
		private bool CanRemoveColumn() => this.CanEdit && manager.CanRemoveColumnFrom(SelectedHonorartafel.Table);

		private void Save() => honorartafelnRepository.Save();

		private void OnLoaded()
		{
			Loaded?.Invoke(this, EventArgs.Empty);
		}
		private void OnHonorartafelnChanged()
		{
			HonorartafelnChanged?.Invoke(this, EventArgs.Empty);
		}
		private void OnHonorartafelTableModified()
		{
			OnCommandsRefreshed();
			HonorartafelTableModified?.Invoke(this, EventArgs.Empty);
		}
		private void OnSelectedHonorartafelChanged()
		{
			SelectedHonorartafelChanged?.Invoke(this, EventArgs.Empty);
			OnCommandsRefreshed();
			SetSelectedHonorartafel();
		}
		private void OnSelectedLeistungChanged()
		{
			// Handlers run before the list is narrowed, so they see the new Leistung together with
			// the previous Honorartafeln.
			SelectedLeistungChanged?.Invoke(this, EventArgs.Empty);
			this.SetForArtikelstammId(this.SelectedLeistung.ArtikelstammId);
			SelectedLeistungDataSourceIndex = this.HoaiLeistungen.IndexOf(SelectedLeistung);
		}
		private void OnCommandsRefreshed()
		{
			// RecoverAllCommand is left out because it has no CanExecute condition.
			NewCommand.RaiseCanExecuteChanged();
			AddColumnCommand.RaiseCanExecuteChanged();
			DeleteCommand.RaiseCanExecuteChanged();
			RemoveColumnCommand.RaiseCanExecuteChanged();
			SaveCommand.RaiseCanExecuteChanged();
		}
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
