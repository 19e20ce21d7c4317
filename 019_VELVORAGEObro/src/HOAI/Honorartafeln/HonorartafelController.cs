/*
 * Manages the selection and editing of fee tables (Honorartafeln) grouped by HOAI service
 * (Leistung), for a UI that binds to its properties, events and command fields. Load reads both
 * repositories, keeps only services that own at least one table, and selects the first service.
 * That selection refilters the table list by ArtikelstammId through SetForArtikelstammId and
 * selects the first matching table. Each selection change raises PropertyChanged plus the matching
 * event and refreshes the commands' CanExecute state. Column edits go through HonorartafelManager,
 * and Save persists through HonorartafelnRepository; Load must run before Select or
 * SelectedLeistungDataSourceIndex, because only Load assigns hoaiLeistungen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using VELVORA.Core.Commands;
using VELVORA.Core.Components;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.HOAI.Honorartafeln.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.HOAI.Honorartafeln
{
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "DefaultCommand im .NET 3.5 Stil. Verbraucht DevExpress-Control-Speicher")]
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Kommt auf's Gleiche raus wie mit partial class. Soll später aufglöst werden.")]
	internal class HonorartafelController : INotifyPropertyChanged
	{
		#region Konstuktor, Ereignisdelegates, Felder

		public event EventHandler Loaded;
		public event EventHandler HonorartafelnChanged;
		public event EventHandler HonorartafelTableModified;
		public event EventHandler SelectedHonorartafelChanged;
		public event EventHandler SelectedLeistungChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		VELVORA.GEObüro.Contracts.Data.ILeistung selectedLeistung;
		readonly LeistungsRepository leistungsRepository;
		List<VELVORA.GEObüro.Contracts.Data.ILeistung> hoaiLeistungen;
		readonly HonorartafelnRepository honorartafelnRepository;
		readonly HonorartafelManager manager;
		IHonorartafel selectedHonorartafel;
		List<IHonorartafel> honorartafeln;
		readonly IUserCommunicator communicator;
		readonly IHoai hoai;

		public DefaultCommand AddColumnCommand;
		public DefaultCommand RemoveColumnCommand;
		public DefaultCommand NewCommand;
		public DefaultCommand DeleteCommand;
		public DefaultCommand SaveCommand;
		public DefaultCommand RecoverAllCommand;

		#endregion Konstuktor, Ereignisdelegates, Felder

		#region Eigenschaften

		/// <summary>
		/// Typed as object for binding; the setter casts, so only a List&lt;ILeistung&gt; or null
		/// may be assigned.
		/// </summary>
		public object HoaiLeistungen
		{
			get => hoaiLeistungen;
			private set
			{
				if (Equals(HoaiLeistungen, value)) return;

				hoaiLeistungen = (List<ILeistung>)value;
			}
		}

		public ILeistung SelectedLeistung
		{
			get => selectedLeistung;
			// The value must be non-null, because its ArtikelstammId is read. Notifications go out
			// first, then the table list is refiltered, which also replaces SelectedHonorartafel.
			set
			{
				if (value != selectedLeistung)
				{
					selectedLeistung = value;
					PropertyChanged.Raise(() => SelectedLeistung);
					OnSelectedLeistungChanged();
					SetForArtikelstammId(value.ArtikelstammId);
				}
			}
		}

		public IHonorartafel SelectedHonorartafel
		{
			get => selectedHonorartafel;
			// The name and table properties derive from the selection, so they are announced too.
			// SetSelectedHonorartafel may assign the property again, and the inequality check ends
			// that recursion once the same instance comes back.
			set
			{
				if (selectedHonorartafel != value)
				{
					selectedHonorartafel = value;
					PropertyChanged.Raise(() => SelectedHonorartafel);
					PropertyChanged.Raise(() => SelectedHonorartafelName);
					PropertyChanged.Raise(() => HonorartafelTable);
					OnSelectedHonorartafelChanged();
					OnCommandsRefreshed();
					SetSelectedHonorartafel();
				}
			}
		}

		/// <summary>
		/// Only user-defined tables are editable; the add-column and remove-column commands depend
		/// on this.
		/// </summary>
		public bool CanEdit => SelectedHonorartafel != null && SelectedHonorartafel.Benutzerdefiniert;

		public object HonorartafelTable
		{
			get
			{
				if (SelectedHonorartafel == null) return null;
				return SelectedHonorartafel.Table;
			}
		}

		/// <summary>
		/// ToList evaluates the deferred Where from SetForArtikelstammId once. A new sequence is
		/// never Equal to the stored list, so every assignment raises the change notifications.
		/// </summary>
		public IEnumerable<IHonorartafel> Honorartafeln { get => honorartafeln; private set { if (Equals(Honorartafeln is null ? null : Honorartafeln, value)) return; honorartafeln = value.ToList(); OnHonorartafelnChanged(); } }

		public string SelectedHonorartafelName
		{
			get
			{
				if (SelectedHonorartafel == null) return string.Empty;
				return SelectedHonorartafel.Name;
			}
			// Null or empty names are ignored, as is any name set while no service is selected.
			// First throws if the current service has no table with that name.
			set
			{
				if (string.Equals(SelectedHonorartafelName, value, StringComparison.Ordinal)) return;

				if (!string.IsNullOrEmpty(value) && SelectedArtikelstammId is int)
				{
					SelectedHonorartafel = Honorartafeln.First(o => o.Name == value && o.ArtikelstammId == SelectedArtikelstammId);

				}
			}
		}

		/// <summary>
		/// The value is derived from SelectedLeistung and never stored; assigning a different value
		/// only re-runs the table matching.
		/// </summary>
		public int? SelectedArtikelstammId { get => SelectedLeistung?.ArtikelstammId; set
			{
				if (Equals(SelectedArtikelstammId, value)) return;

				SetSelectedHonorartafel();
			} }

		/// <summary>
		/// Returns -1 when the selected service is not in the loaded list.
		/// </summary>
		public int SelectedLeistungDataSourceIndex => hoaiLeistungen.IndexOf(SelectedLeistung);

		#endregion Eigenschaften

		#region Konstruktor

		public HonorartafelController(IDbConnector connector, IUserCommunicator communicator, HonorartafelManager manager, IHoai hoai)
		{
			this.manager = manager;
			this.communicator = communicator;
			// The repositories are only constructed here; no data is read until Load.
			honorartafelnRepository = new HonorartafelnRepository(connector, manager);
			leistungsRepository = new LeistungsRepository(connector, Parameter.GEObüroEinstellungen.ModulFilter.Alle);
			this.hoai = hoai;

			AddColumnCommand = new DefaultCommand(o => AddColumn(), o => CanAddColumn());
			RemoveColumnCommand = new DefaultCommand(o => RemoveColumn(), o => CanRemoveColumn());
			// A new table is copied from the selected one as a template, so both selections are
			// required. Save and RecoverAll have no CanExecute predicate.
			NewCommand = new DefaultCommand(o => AddNew(), o => SelectedLeistung != null && SelectedHonorartafel != null);
			DeleteCommand = new DefaultCommand(o => Delete(), o => CanDelete());
			SaveCommand = new DefaultCommand(o => Save());
			RecoverAllCommand = new DefaultCommand(o => RecoverAll());
		}

		public void Load()
		{
			leistungsRepository.Load();
			honorartafelnRepository.Load();
			Honorartafeln = honorartafelnRepository.GetHonorartafeln();
			// Services without tables are dropped; for example, with tables for ids 10 and 12
			// only, a service with id 11 is excluded.
			HoaiLeistungen = leistungsRepository.GetHoaiLeistungen().Where(leistung => Honorartafeln.Count(ht => ht.ArtikelstammId == leistung.ArtikelstammId) > 0).ToList();
			// With no service left, the table list is emptied so that nothing gets selected on the
			// next line.
			if (hoaiLeistungen.Count > 0) { SelectedLeistung = hoaiLeistungen.First(); } else { Honorartafeln = new List<IHonorartafel>(); }
			if (Honorartafeln.Count() > 0) { SelectedHonorartafel = Honorartafeln.First(); }
			OnLoaded();
		}

		/// <summary>
		/// First throws if no loaded service has this id.
		/// </summary>
		public void Select(int artikelstammId) =>
			SelectedLeistung = hoaiLeistungen.First(o => o.ArtikelstammId == artikelstammId);

		#endregion Konstruktor

		#region Hilfmethoden

		public void SetForArtikelstammId(int artikelstammId)
		{
			// Reads the repository's full list again and filters it, rather than filtering the
			// current list. If the service has no tables, the selection becomes null.
			Honorartafeln = honorartafelnRepository.GetHonorartafeln().Where(o => o.ArtikelstammId == artikelstammId);
			if (Honorartafeln.Count() > 0) SelectedHonorartafel = Honorartafeln.First(); else SelectedHonorartafel = null;
		}

		#endregion Hilfmethoden

		#region Member

		private void AddColumn()
		{
			manager.AddColumnTo(SelectedHonorartafel.Table);
			OnHonorartafelTableModified();
		}

		private void SetSelectedHonorartafel()
		{
			if (!string.IsNullOrEmpty(SelectedHonorartafelName) && SelectedArtikelstammId is int && honorartafeln.Count > 0) 
            { 
				// Looks for a table with the current name and ArtikelstammId in the current list.
				// The Count check means DefaultIfEmpty never supplies its fallback here.
				SelectedHonorartafel = honorartafeln.DefaultIfEmpty(honorartafeln.First()).FirstOrDefault(o => o.ArtikelstammId == SelectedArtikelstammId && o.Name == SelectedHonorartafelName); 
			}
		}

		private void AddNew()
		{
			// Positions that are HOAI defaults get an info message and no new table.
			if (!hoai.IsAllowedToHaveCustomHonorartafeln(SelectedLeistung.GUID))
			{
				communicator.Info(ml.ml_string(4932, "Honorartafel hinzufügen"), ml.ml_string(4933, "Zu dieser Position können keine eigenen Honorartafeln erstellt werden, da es sich um eine HOAI-Vorgabe handelt."));
				return;
			}
			var neuerName = GetHonorartafelName();
			if (!string.IsNullOrEmpty(neuerName))
			{
				// The copy is named, added to the local list and selected before the list-change
				// event is raised.
				var tafel = honorartafelnRepository.AddHonorartafelFromTemplate(SelectedHonorartafel);
				tafel.Name = neuerName;
				honorartafeln.Add(tafel);
				SelectedHonorartafel = tafel;
				OnHonorartafelnChanged();
			}
		}

		/// <summary>
		/// The prompt repeats until it gets a non-empty name that no table in the current list
		/// uses, or until the input equals oldName. For example, entering an existing name "A"
		/// prompts again. With the default null, a null input ends the loop, and AddNew then does
		/// nothing.
		/// </summary>
		private string GetHonorartafelName(string oldName = null)
		{
			string newName = oldName;
			bool uniqueOrUnchanged;
			do
			{
				newName = communicator.Input(ml.ml_string(1273, "Honorartafel"), ml.ml_string(4934, "Bitte geben Sie den neuen Namen der Honorartafel ein."), oldName);

				uniqueOrUnchanged = newName != string.Empty && honorartafeln.Count(o => o.Name == newName) == 0;
			} while (!uniqueOrUnchanged && newName != oldName);
			return newName;
		}

		private void Delete()
		{
			// Predefined tables and tables that are already in use are refused. Otherwise, after
			// confirmation, the table leaves the local list, is deleted, and the first remaining
			// table (or null) is selected.
			if (SelectedHonorartafel.Benutzerdefiniert)
			{
				if (honorartafelnRepository.HasRelations(SelectedHonorartafel))
				{
					communicator.Info(ml.ml_string(108, "Löschen"), ml.ml_string(4935, "Die ausgewählte Honorartafel kann nicht gelöscht werden, da sie bereits verwendet wird."));
					return;
				}
				if (communicator.Question(ml.ml_string(108, "Löschen"), string.Format(ml.ml_string(4936, "Wollen Sie die Honorartafel '{0}' wirklich löschen?"), SelectedHonorartafel.Name), true))
				{
					honorartafeln.Remove(SelectedHonorartafel);
					SelectedHonorartafel.Delete();
					SelectedHonorartafel = honorartafeln.FirstOrDefault();
					OnHonorartafelnChanged();
				}
			}
			else communicator.Info(ml.ml_string(108, "Löschen"), ml.ml_string(4937, "Die ausgewählte Honorartafel kann nicht gelöscht werden, da es sich um eine vorgefertigte Honorartafel handelt."));
		}

		/// <summary>
		/// After a successful recovery, Load rebuilds all lists and resets the selection to the
		/// first service. Any exception is shown as an info message and is not rethrown.
		/// </summary>
		void RecoverAll()
		{
            try {
                hoai.RecoverHonorartafeln();
                
                communicator.Info("Honorartafeln wiederherstellen", "Die Standard-Honorartafeln wurden erfolgreich wiederhergestellt.");
                
                //  Aktualisiere die Daten
                Load();
            } catch (Exception ex) {
                var hinweis = $"Beim Wiederherstellen der Standard-Honorartafeln ist ein Fehler aufgetreten.\n{ex.Message}";
                
                communicator.Info("Honorartafeln wiederherstellen", hinweis);
            }
        } 

		private bool CanDelete() => SelectedHonorartafel != null;

		private void RemoveColumn()
		{
			manager.RemoveColumnFrom(SelectedHonorartafel.Table);
			OnHonorartafelTableModified();
		}

		/// <summary>
		/// CanEdit is evaluated first, so Table is read only when a table is selected.
		/// </summary>
		private bool CanAddColumn() => CanEdit && manager.CanAddColumnTo(SelectedHonorartafel.Table);

		private bool CanRemoveColumn() => CanEdit && manager.CanRemoveColumnFrom(SelectedHonorartafel.Table);

		/// <summary>
		/// Persists through the repository without raising any change event.
		/// </summary>
		private void Save() => honorartafelnRepository.Save();

		#endregion Member

		#region Events

		private void OnLoaded() => Loaded?.Invoke(this, EventArgs.Empty);

		private void OnHonorartafelnChanged()
		{
			PropertyChanged.Raise(() => Honorartafeln);
			HonorartafelnChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A column change can alter whether columns may still be added or removed, so the command
		/// states are refreshed before listeners are told.
		/// </summary>
		private void OnHonorartafelTableModified()
		{
			OnCommandsRefreshed();
			HonorartafelTableModified?.Invoke(this, EventArgs.Empty);
		}

		private void OnSelectedHonorartafelChanged() => SelectedHonorartafelChanged?.Invoke(this, EventArgs.Empty);

		private void OnSelectedLeistungChanged() => SelectedLeistungChanged?.Invoke(this, EventArgs.Empty);
		#endregion Events

		#region Commands

		/// <summary>
		/// Makes bound controls re-query the CanExecute predicates after a selection or table
		/// change.
		/// </summary>
		private void OnCommandsRefreshed()
		{
			NewCommand.RaiseCanExecuteChanged();
			AddColumnCommand.RaiseCanExecuteChanged();
			DeleteCommand.RaiseCanExecuteChanged();
			RemoveColumnCommand.RaiseCanExecuteChanged();
			SaveCommand.RaiseCanExecuteChanged();
		}

		#endregion Commands
	}
}
