/*
 * Exposes the fields of the current IDienstreiseItem as bindable properties for an editing view,
 * writing each change through to the item and raising a change notification with the old and new
 * value. The item arrives from the controller's "Item" property notification, while
 * teilnehmerController owns the participant list, which is loaded, saved, deleted and rejected
 * together with the main record; save and delete run inside one transaction. Choosing a vehicle
 * recomputes cached private and justification flags, clears fields that no longer apply, and may
 * add a default driver and instrument; a Version change repeats part of that clearing. A duplicate
 * command copies the saved record and its participants into a new record dated one day later, and
 * the vehicle of the last newly saved record is offered again for the next new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Autofac.Features.AttributeFilters;
using DevExpress.Utils.Extensions;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using VELVORA.GEObüro.ViewModels;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.BL.Dienstreisen
{
	public class DienstreiseBearbeitenViewModel : GBObjektViewModel
	{
		/// <summary>
		/// Ids of employees already assigned as participants, rebuilt lazily whenever the selected
		/// participant or its MitarbeiterId changes; it stays null until the first selection
		/// change, so HiddenMitarbeiterIds returns null before that.
		/// </summary>
		private Lazy<List<int>> hiddenMitarbeiterIds;
		private readonly DienstreiseBearbeitenController controller;
		private readonly DienstreiseBearbeitenTeilnehmerController teilnehmerController;
		/// <summary>
		/// Vehicle captured when a new record is saved and applied in New to the next record;
		/// cleared once a different existing record is loaded after that save.
		/// </summary>
		private int? defaultFahrzeugId;
		private bool _IsFahrzeugPrivat;
		private bool _IsFahrzeugBegründungNotwendig;
		private BindingList<IDienstreiseTeilnehmerItem> _DataSourceTeilnehmer;
		private IDienstreiseTeilnehmerItem _SelectedTeilnehmer;
		private IDefaultCommand _DuplicateCommand;
		private IDienstreiseItem _DienstreiseItem;
		/// <summary>
		/// Id of the most recently saved new record, used in Load to detect that the user has moved
		/// on to another record.
		/// </summary>
		private int? lastNewSavedDienstreiseId;
		private readonly TransactionExecuter transactionExecuter;

		/// <summary>
		/// Reading this evaluates the Lazy, so the ids reflect DataSourceTeilnehmer at the first
		/// read after the last refresh, not at refresh time.
		/// </summary>
		public List<int> HiddenMitarbeiterIds => hiddenMitarbeiterIds?.Value;

		public int? GemarkungId
		{
			get => DienstreiseItem?.GemarkungId;
			set
			{
				// Same pattern in every field property: Equals compares the boxed values, so equal
				// values, including two nulls, skip both the write and the notification.
				if (Equals(GemarkungId, value))
				{
					return;
				}

				var before = GemarkungId;
				// Set writes only when an item is loaded; without one, before and after both read
				// null and the notification carries equal values.
				Set(i => i.GemarkungId = value);
				var after = GemarkungId;
				OnPropertyChanged(nameof(GemarkungId), before, after);
			}
		}

		public int? ReiseartId
		{
			get => DienstreiseItem?.ReiseartId;
			set
			{
				if (Equals(ReiseartId, value))
				{
					return;
				}

				var before = ReiseartId;
				Set(i => i.ReiseartId = value);
				var after = ReiseartId;
				OnPropertyChanged(nameof(ReiseartId), before, after);
			}
		}

		public int? AuftragId
		{
			get => DienstreiseItem?.AuftragId;
			set
			{
				if (Equals(AuftragId, value))
				{
					return;
				}

				var before = AuftragId;
				Set(i => i.AuftragId = value);
				var after = AuftragId;
				OnPropertyChanged(nameof(AuftragId), before, after);
			}
		}

		public int? InstrumentId
		{
			get => DienstreiseItem?.InstrumentId;
			set
			{
				if (Equals(InstrumentId, value))
				{
					return;
				}

				var before = InstrumentId;
				Set(i => i.InstrumentId = value);
				var after = InstrumentId;
				OnPropertyChanged(nameof(InstrumentId), before, after);
			}
		}

		public int? FahrzeugId
		{
			get => DienstreiseItem?.KraftfahrzeugId;
			set
			{
				if (Equals(FahrzeugId, value))
				{
					return;
				}
				// Derived flags are captured before the write so each notification below can
				// report a real before and after pair.
				var fahrzeugIdBeforeChange = FahrzeugId;
				var isFahrzeugPrivatBeforeChange = IsFahrzeugPrivat;
				var isFahrzeugPrivatVor2022BeforeChange = IsFahrzeugPrivatVor2022;
				var isFahrzeugPrivatAb2022BeforeChange = IsFahrzeugPrivatAb2022;
				var isFahrzeugBegrNötigBeforeChange = IsFahrzeugBegründungNotwendig;

				Set(i => i.KraftfahrzeugId = value);

				// IsFahrzeugPrivat and IsFahrzeugBegründungNotwendig are cached fields refreshed
				// only inside OnFahrzeugIdChanged, so these notifications still report the cached
				// values; their private setters raise again there if the controller's answer
				// differs.
				var isFahrzeugPrivat = IsFahrzeugPrivat;
				OnPropertyChanged(nameof(IsFahrzeugPrivat), isFahrzeugPrivatBeforeChange, isFahrzeugPrivat);
				var isFahrzeugPrivat2022 = IsFahrzeugPrivatVor2022;
				OnPropertyChanged(nameof(IsFahrzeugPrivatVor2022), isFahrzeugPrivatVor2022BeforeChange,
					isFahrzeugPrivat2022);
				var isFahrzeugPrivatAb2022 = IsFahrzeugPrivatAb2022;
				OnPropertyChanged(nameof(IsFahrzeugPrivatAb2022), isFahrzeugPrivatAb2022BeforeChange,
					isFahrzeugPrivatAb2022);
				var isFahrzeugBegrNötig = IsFahrzeugBegründungNotwendig;
				OnPropertyChanged(nameof(IsFahrzeugBegründungNotwendig), isFahrzeugBegrNötigBeforeChange,
					isFahrzeugBegrNötig);
				// Runs before the FahrzeugId notification, so listeners reacting to FahrzeugId
				// already see the dependent fields cleared or defaulted.
				OnFahrzeugIdChanged();

				var fahrzeugIdAfterChange = FahrzeugId;
				OnPropertyChanged(nameof(FahrzeugId), fahrzeugIdBeforeChange, fahrzeugIdAfterChange);
			}
		}

		/// <summary>
		/// Cached answer of controller.IsFahrzeugPrivat for the current vehicle; both
		/// version-specific flags derive from it, which is why the setter re-announces them as
		/// well.
		/// </summary>
		public bool IsFahrzeugPrivat
		{
			get => _IsFahrzeugPrivat;
			private set
			{
				if (_IsFahrzeugPrivat == value)
				{
					return;
				}

				var isFahrzeugPrivatBeforeChange = IsFahrzeugPrivat;
				var is2022BeforeChange = IsFahrzeugPrivatAb2022;
				var is2021BeforeChange = IsFahrzeugPrivatVor2022;

				_IsFahrzeugPrivat = value;

				var is2021AfterChange = IsFahrzeugPrivatVor2022;
				OnPropertyChanged(nameof(IsFahrzeugPrivatVor2022), is2021BeforeChange, is2021AfterChange);

				var is2022AfterChange = IsFahrzeugPrivatAb2022;
				OnPropertyChanged(nameof(IsFahrzeugPrivatAb2022), is2022BeforeChange, is2022AfterChange);

				var isFahrzeugPrivatAfterChange = IsFahrzeugPrivat;
				OnPropertyChanged(nameof(IsFahrzeugPrivat), isFahrzeugPrivatBeforeChange, isFahrzeugPrivatAfterChange);
			}
		}

		public bool IsFahrzeugBegründungNotwendig
		{
			get => _IsFahrzeugBegründungNotwendig;
			private set
			{
				if (_IsFahrzeugBegründungNotwendig == value)
				{
					return;
				}

				var before = IsFahrzeugBegründungNotwendig;
				_IsFahrzeugBegründungNotwendig = value;
				var after = IsFahrzeugBegründungNotwendig;
				OnPropertyChanged(nameof(IsFahrzeugBegründungNotwendig), before, after);
			}
		}

		/// <summary>
		/// True only for a private vehicle with Version Before2022; a null Version makes both this
		/// flag and IsFahrzeugPrivatAb2022 false. Example: a private vehicle with Version From2022
		/// gives Vor2022 false and Ab2022 true.
		/// </summary>
		public bool IsFahrzeugPrivatVor2022 =>
			IsFahrzeugPrivat &&
			Version == DienstreiseVersion.Before2022;

		public bool IsFahrzeugPrivatAb2022 =>
			IsFahrzeugPrivat &&
			Version == DienstreiseVersion.From2022;

		public int? FachamtskennnummerId
		{
			get => DienstreiseItem?.FachamtskennnummerId;
			set
			{
				if (Equals(FachamtskennnummerId, value))
				{
					return;
				}

				var before = FachamtskennnummerId;
				Set(i => i.FachamtskennnummerId = value);
				var after = FachamtskennnummerId;
				OnPropertyChanged(nameof(FachamtskennnummerId), before, after);
			}
		}

		public int? BegründungId
		{
			get => DienstreiseItem?.BegründungId;
			set
			{
				if (Equals(BegründungId, value))
				{
					return;
				}

				var before = BegründungId;
				Set(i => i.BegründungId = value);
				var after = BegründungId;
				OnPropertyChanged(nameof(BegründungId), before, after);
			}
		}

		public DateTime? Datum
		{
			get => DienstreiseItem?.Datum;
			set
			{
				if (Equals(Datum, value))
				{
					return;
				}

				var before = Datum;
				Set(i => i.Datum = value);
				var after = Datum;
				OnPropertyChanged(nameof(Datum), before, after);
			}
		}

		public float? Beginn
		{
			get => DienstreiseItem?.Beginn;
			set
			{
				if (Equals(Beginn, value))
				{
					return;
				}

				var before = Beginn;
				// A null value is stored as 0 through GetValueOrDefault, so clearing Beginn on a
				// loaded item reads back 0 and the notification reports 0, unlike Ende, which
				// stores null.
				Set(i => i.Beginn = value.GetValueOrDefault());
				var after = Beginn;
				OnPropertyChanged(nameof(Beginn), before, after);
			}
		}

		public float? Ende
		{
			get => DienstreiseItem?.Ende;
			set
			{
				if (Equals(Ende, value))
				{
					return;
				}

				var before = Ende;
				Set(i => i.Ende = value);
				var after = Ende;
				OnPropertyChanged(nameof(Ende), before, after);
			}
		}

		public DienstreiseVersion? Version
		{
			// The item keeps Version as an int; the getter casts it to the enum.
			get => (DienstreiseVersion?)DienstreiseItem?.Version;
			set
			{
				if (Equals(Version, value))
				{
					return;
				}

				var is2021BeforeChange = IsFahrzeugPrivatVor2022;
				var is2022BeforeChange = IsFahrzeugPrivatAb2022;
				var before = Version;
				// A null Version is stored as 1, so reading back returns the enum member with that
				// underlying value rather than null.
				Set(i => i.Version = (int?)value ?? 1);
				// Both version-specific flags depend on Version, so they are announced before
				// OnVersionChanged clears the fields that no longer apply.
				OnPropertyChanged(nameof(IsFahrzeugPrivatVor2022), is2021BeforeChange, IsFahrzeugPrivatVor2022);
				OnPropertyChanged(nameof(IsFahrzeugPrivatAb2022), is2022BeforeChange, IsFahrzeugPrivatAb2022);
				OnVersionChanged();

				var after = Version;
				OnPropertyChanged(nameof(Version), before, after);
			}
		}

		public int? KmPrivat
		{
			get => DienstreiseItem?.Km_privat;
			set
			{
				if (Equals(KmPrivat, value))
				{
					return;
				}

				var before = KmPrivat;
				Set(i => i.Km_privat = value);
				var after = KmPrivat;
				OnPropertyChanged(nameof(KmPrivat), before, after);
			}
		}

		public int? KmUnbefestigteStraßen
		{
			get => DienstreiseItem?.Km_unbefestigte_Straßen;
			set
			{
				if (Equals(KmUnbefestigteStraßen, value))
				{
					return;
				}

				var before = KmUnbefestigteStraßen;
				Set(i => i.Km_unbefestigte_Straßen = value);
				var after = KmUnbefestigteStraßen;
				OnPropertyChanged(nameof(KmUnbefestigteStraßen), before, after);
			}
		}

		public bool? GepäckVorhanden
		{
			get => DienstreiseItem?.Gepäck;
			set
			{
				if (Equals(GepäckVorhanden, value))
				{
					return;
				}

				var before = GepäckVorhanden;
				// A null value is stored as false, so GepäckVorhanden reads back false afterwards.
				Set(i => i.Gepäck = value.GetValueOrDefault());
				var after = GepäckVorhanden;
				OnPropertyChanged(nameof(GepäckVorhanden), before, after);
			}
		}

		public bool ErheblichesDienstlichesInteresse
		{
			// Reads false when no item is loaded, so this property is never null.
			get => DienstreiseItem?.Erhebliches_dienstliches_Interesse ?? false;
			set
			{
				if (Equals(ErheblichesDienstlichesInteresse, value))
				{
					return;
				}

				var before = ErheblichesDienstlichesInteresse;
				Set(i => i.Erhebliches_dienstliches_Interesse = value);
				var after = ErheblichesDienstlichesInteresse;
				OnPropertyChanged(nameof(ErheblichesDienstlichesInteresse), before, after);
			}
		}

		public string Bemerkung
		{
			get => DienstreiseItem?.Bemerkung;
			set
			{
				// string.Equals is an ordinal comparison and treats two nulls as equal.
				if (string.Equals(Bemerkung, value))
				{
					return;
				}

				var before = Bemerkung;
				Set(i => i.Bemerkung = value);
				var after = Bemerkung;
				OnPropertyChanged(nameof(Bemerkung), before, after);
			}
		}

		/// <summary>
		/// Every field setter writes through this helper, so writes made while no item is loaded
		/// are dropped without any error.
		/// </summary>
		private void Set(Action<IDienstreiseItem> item)
		{
			if (DienstreiseItem != null)
			{
				item(DienstreiseItem);
			}
		}

		public BindingList<IDienstreiseTeilnehmerItem> DataSourceTeilnehmer
		{
			get => _DataSourceTeilnehmer;
			set
			{
				if (Equals(_DataSourceTeilnehmer, value))
				{
					return;
				}

				var before = DataSourceTeilnehmer;
				_DataSourceTeilnehmer = value;
				var after = DataSourceTeilnehmer;
				OnPropertyChanged(nameof(DataSourceTeilnehmer), before, after);
			}
		}

		public IDienstreiseTeilnehmerItem SelectedTeilnehmer
		{
			get => _SelectedTeilnehmer;
			set
			{
				if (Equals(_SelectedTeilnehmer, value))
				{
					return;
				}

				var before = SelectedTeilnehmer;
				_SelectedTeilnehmer = value;
				OnSelectedTeilnehmerChanged();
				var after = SelectedTeilnehmer;
				OnPropertyChanged(nameof(SelectedTeilnehmer), before, after);
			}
		}

		public IDefaultCommand DuplicateCommand
		{
			get => _DuplicateCommand;
			set
			{
				if (Equals(_DuplicateCommand, value))
				{
					return;
				}

				var before = DuplicateCommand;
				_DuplicateCommand = value;
				var after = DuplicateCommand;
				OnPropertyChanged(nameof(DuplicateCommand), before, after);
			}
		}

		/// <summary>
		/// Takes the controllers, the access right filtered by the Dienstreisen key and the
		/// transaction helper used for save and delete; mergeService and waitController are
		/// accepted but not stored here.
		/// </summary>
		public DienstreiseBearbeitenViewModel(
			DienstreiseBearbeitenController controller,
			DienstreiseBearbeitenTeilnehmerController teilnehmerController,
			IMergeService mergeService,
			Lazy<IUserCommunicator> userCommunicator,
			[KeyFilter(Zugriffsrechte.Dienstreisen)] IGBZugriffsrecht zugriffsrecht,
			IWaitController waitController,
			TransactionExecuter transactionExecuter)
			: base(controller, userCommunicator, zugriffsrecht)
		{
			this.transactionExecuter = transactionExecuter;
			this.teilnehmerController = teilnehmerController;
			this.controller = controller;
			// loadAfterSave is a base field set to false here; after each SaveCommand execution
			// RefreshUI re-announces all fields instead.
			loadAfterSave = false;
			DuplicateCommand = new DefaultCommand(
				o =>
				{
					DuplicateDienstreise();
				},
				o => { return CanDuplicateDienstreise(); });
			// Exceptions thrown by DuplicateDienstreise go to this handler: CancelException is
			// swallowed, any other exception is thrown again.
			DuplicateCommand.ExecuteExceptionHandler = HandleExceptionWhileDuplicatingDienstreise;
			// The handler for this event is the only place that assigns a non-null
			// DienstreiseItem.
			controller.PropertyChanged += DienstreiseBearbeitenViewModel_PropertyChanged;
			SaveCommand.Executed += (sender, e) => RefreshUI();
		}

		private void HandleExceptionWhileDuplicatingDienstreise(Exception exception)
		{
			if (exception is CancelException)
				return;
			throw exception;
		}

		private void DuplicateDienstreise()
		{
			try
			{
				// The current record is reloaded first; if changes remain afterwards, duplication
				// stops, so the copy is taken only from a record without pending edits.
				Command.Execute(LoadCommand, DienstreiseItem.ID);
				if (HasChanges)
					throw new CancelException();
				// Both snapshots are taken before NewCommand, which replaces the current item;
				// ItemArray returns a new array, so later edits do not alter the snapshot.
				var oldDienstreiseItemArray = GetDienstreiseItemArray();
				var oldTeilnehmerItemArrays = GetTeilnehmerItemArrays();
				// NewCommand returning false, for example when the user declines, ends duplication
				// through CancelException without changing anything further.
				if (!Command.Execute(NewCommand, null))
					throw new CancelException();
				ApplyDuplicationDataOnDienstreise(oldDienstreiseItemArray);
				SetDienstreiseToNextDay();
				// Replacing the ItemArray and writing Datum directly bypass the property setters,
				// so no notifications were raised until this call.
				RepaintUI();
				ApplyDuplicationDataOnTeilnehmer(oldTeilnehmerItemArrays);
				SetTeilnehmerDatasource();
			}
			catch (CancelException) { }
		}

		private void RepaintUI()
		{
			RaisePropertyChangeToAllItems();
		}

		private bool CanDuplicateDienstreise()
		{
			// Duplication needs a loaded record that has already been persisted; Load calls
			// RaiseCanExecuteChanged so the command state follows this.
			return DienstreiseItem != null && !controller.IsNew();
		}

		private object[] GetDienstreiseItemArray()
		{
			return DienstreiseItem.Row.ItemArray;
		}

		private IEnumerable<object[]> GetTeilnehmerItemArrays()
		{
			// ToArray materializes the rows now; a deferred Select would otherwise read the
			// participant list only after NewCommand had replaced it.
			return DataSourceTeilnehmer.Select(d => d.Row.ItemArray).ToArray<object[]>();
		}

		private void ApplyDuplicationDataOnDienstreise(object[] oldDienstreiseItemArray)
		{
			// Copying the whole ItemArray also copies the old ID, so the new row's own ID is
			// restored afterwards. Example: a new row with ID 42 copied from record 17 receives
			// every column of 17, then its ID is set back to 42.
			var id = DienstreiseItem.ID;
			DienstreiseItem.Row.ItemArray = oldDienstreiseItemArray;
			DienstreiseItem.ID = id;
		}

		public void SetDienstreiseToNextDay()
		{
			// The time part is dropped, so a Datum with a time of day becomes midnight of the
			// following day.
			DienstreiseItem.Datum = DienstreiseItem.Datum.Value.Date.AddDays(1);
		}

		private void ApplyDuplicationDataOnTeilnehmer(IEnumerable<object[]> oldTeilnehmerItemArrays)
		{
			teilnehmerController.ClearTeilnehmer();
			teilnehmerController.InsertCopiesOf(oldTeilnehmerItemArrays, DataSourceTeilnehmer);
		}

		private void RefreshUI()
		{
			// Passing 0 and null guarantees differing before and after values; the overridden
			// OnPropertyChanged then re-raises every field notification.
			OnPropertyChanged(nameof(DienstreiseItem), 0, null);
		}

		private void DienstreiseBearbeitenViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// "Item" must match the controller's property name; any other notification from the
			// controller is ignored.
			if (e.PropertyName == "Item")
			{
				DienstreiseItem = controller.Item;
			}
		}

		public IDienstreiseItem DienstreiseItem
		{
			get => _DienstreiseItem;
			private set
			{
				if (Equals(_DienstreiseItem, value))
				{
					return;
				}

				// Every field and derived flag is captured before the swap so each can be
				// announced with its real before and after value.
				var before = DienstreiseItem;
				var gemarkungBeforeChange = GemarkungId;
				var reiseartBeforeChange = ReiseartId;
				var auftragBeforeChange = AuftragId;
				var instrumentBeforeChange = InstrumentId;
				var fahrzeugBeforeChange = FahrzeugId;
				var fachamtsnrBeforeChange = FachamtskennnummerId;
				var begründungBeforeChange = BegründungId;
				var datumBeforeChange = Datum;
				var beginnBeforeChange = Beginn;
				var endeBeforeChange = Ende;
				var versionBeforeChange = Version;
				var is2021BeforeChange = IsFahrzeugPrivatVor2022;
				var is2022BeforeChange = IsFahrzeugPrivatAb2022;
				var kmPrivatBeforeChange = KmPrivat;
				var kmUnbNotwendigBeforeChange = KmUnbefestigteStraßen;
				var gepäckBeforeChange = GepäckVorhanden;
				var eheblichesDienstlichesInteresseBeforeChange = ErheblichesDienstlichesInteresse;
				var bemerkungBeforeChange = Bemerkung;

				_DienstreiseItem = value;

				var gemarkungAfterChange = GemarkungId;
				OnPropertyChanged(nameof(GemarkungId), gemarkungBeforeChange, gemarkungAfterChange);
				var reiseartAfterChange = ReiseartId;
				OnPropertyChanged(nameof(ReiseartId), reiseartBeforeChange, reiseartAfterChange);
				var auftragAfterChange = AuftragId;
				OnPropertyChanged(nameof(AuftragId), auftragBeforeChange, auftragAfterChange);
				var instrumentAfterChange = InstrumentId;
				OnPropertyChanged(nameof(InstrumentId), instrumentBeforeChange, instrumentAfterChange);
				// Recomputes the cached vehicle flags for the new item; this can clear fields on
				// the new item or add a default driver and instrument as a side effect of loading
				// it.
				OnFahrzeugIdChanged();
				var fahrzeugAfterChange = FahrzeugId;
				OnPropertyChanged(nameof(FahrzeugId), fahrzeugBeforeChange, fahrzeugAfterChange);
				var fachamtsnrAfterChange = FachamtskennnummerId;
				OnPropertyChanged(nameof(FachamtskennnummerId), fachamtsnrBeforeChange, fachamtsnrAfterChange);
				var begründungAfterChange = BegründungId;
				OnPropertyChanged(nameof(BegründungId), begründungBeforeChange, begründungAfterChange);
				var datumAfterChange = Datum;
				OnPropertyChanged(nameof(Datum), datumBeforeChange, datumAfterChange);
				var beginnAfterChange = Beginn;
				OnPropertyChanged(nameof(Beginn), beginnBeforeChange, beginnAfterChange);
				var endeAfterChange = Ende;
				OnPropertyChanged(nameof(Ende), endeBeforeChange, endeAfterChange);
				OnVersionChanged();
				var versionAfterChange = Version;
				OnPropertyChanged(nameof(Version), versionBeforeChange, versionAfterChange);
				var is2021AfterChange = IsFahrzeugPrivatVor2022;
				OnPropertyChanged(nameof(IsFahrzeugPrivatVor2022), is2021BeforeChange, is2021AfterChange);
				var is2022AfterChange = IsFahrzeugPrivatAb2022;
				OnPropertyChanged(nameof(IsFahrzeugPrivatAb2022), is2022BeforeChange, is2022AfterChange);
				var kmPrivatAfterChange = KmPrivat;
				OnPropertyChanged(nameof(KmPrivat), kmPrivatBeforeChange, kmPrivatAfterChange);
				var kmUnbNotwendigAfterChange = KmUnbefestigteStraßen;
				OnPropertyChanged(nameof(KmUnbefestigteStraßen), kmUnbNotwendigBeforeChange,
					kmUnbNotwendigAfterChange);
				var gepäckAfterChange = GepäckVorhanden;
				OnPropertyChanged(nameof(GepäckVorhanden), gepäckBeforeChange, gepäckAfterChange);
				var eheblichesDienstlichesInteresseAfterChange = ErheblichesDienstlichesInteresse;
				OnPropertyChanged(nameof(ErheblichesDienstlichesInteresse),
					eheblichesDienstlichesInteresseBeforeChange,
					eheblichesDienstlichesInteresseAfterChange);
				var bemerkungAfterChange = Bemerkung;
				OnPropertyChanged(nameof(Bemerkung), bemerkungBeforeChange, bemerkungAfterChange);

				var after = DienstreiseItem;
				// Announcing DienstreiseItem itself also triggers RaisePropertyChangeToAllItems
				// through the overridden OnPropertyChanged.
				OnPropertyChanged(nameof(DienstreiseItem), before, after);
			}
		}

		protected override void Load(int dienstreiseId)
		{
			// Resetting to null first means that if the controller reports its Item during
			// base.Load, even the same instance counts as a change and all notifications fire.
			DienstreiseItem = null;

			base.Load(dienstreiseId);
			LoadTeilnehmer(dienstreiseId);
			SetTeilnehmerDatasource();

			// The default vehicle is kept only while the user stays on the record just created or
			// creates further ones. Example: saving new record 42 with vehicle 5 stores 5;
			// Load(42) keeps it, while Load(17) clears it and the saved id.
			if (!IsNeueDienstreise() && lastNewSavedDienstreiseId.HasValue && lastNewSavedDienstreiseId.Value != dienstreiseId)
			{
				ClearDefaultFahrzeug();
				lastNewSavedDienstreiseId = null;
			}

			DuplicateCommand.RaiseCanExecuteChanged();
		}

		protected override void Save(object o)
		{
			// Captured before base.Save, which can change what controller.IsNew reports
			// afterwards.
			var isNew = IsNeueDienstreise();
			if (isNew)
			{
				SaveDefaultFahrzeugId();
			}
			base.Save(o);
			if (isNew)
			{
				// The ID is read after base.Save so it is the record's persisted id.
				lastNewSavedDienstreiseId = DienstreiseItem.ID;
			}
		}

		private void ClearDefaultFahrzeug()
		{
			defaultFahrzeugId = null;
		}

		private void SetDefaultDatum()
		{
			// If the item already has a Datum after base.New, it is advanced by one day; otherwise
			// today's date without time is used.
			Datum = Datum?.AddDays(1) ?? DateTime.Now.Date;
		}

		private void SaveDefaultFahrzeugId()
		{
			defaultFahrzeugId = FahrzeugId;
		}

		private void LoadTeilnehmer(int dienstreiseId)
		{
			teilnehmerController.Load(dienstreiseId);
		}

		protected override void New(object o)
		{
			base.New(o);
			SetDefaultDatum();
			// Goes through the FahrzeugId setter, so a remembered vehicle also triggers the
			// default driver and default instrument for the new record.
			FahrzeugId = defaultFahrzeugId;
		}

		/// <summary>
		/// Unsaved participant changes count as changes of the whole record.
		/// </summary>
		public override bool HasChanges => base.HasChanges || teilnehmerController.HasChanges();

		protected override void SaveController(object o)
		{
			// Alles oder nichts
			transactionExecuter.ExecuteTransaction(connector =>
			{
				// The main record is saved before the participants, so SaveTeilnehmer reads the id
				// of the persisted record; a failure in either step affects the whole transaction.
				base.SaveController(o);
				SaveTeilnehmer();
			});
		}

		protected override void Delete(object o)
		{
			// Alles oder nichts
			transactionExecuter.ExecuteTransaction(connector =>
			{
				// The view is unbound first, then participants are removed before the main record,
				// all inside one transaction.
				ResetDataSources();
				DeleteTeilnehmer();
				base.Delete(o);
			});
		}

		private void ResetDataSources()
		{
			DienstreiseItem = null;
			DataSourceTeilnehmer = null;
		}

		private void DeleteTeilnehmer()
		{
			teilnehmerController.Delete();
		}

		private void SaveTeilnehmer()
		{
			teilnehmerController.SaveDienstreise(DienstreiseItem.ID);
		}

		private void SetTeilnehmerDatasource()
		{
			DataSourceTeilnehmer = teilnehmerController.Items;
		}

		/// <summary>
		/// All notifications of this class pass through here, including those raised by the private
		/// setters.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName, object before, object after)
		{
			if (propertyName == nameof(SelectedTeilnehmer))
			{
				// Moves the PropertyChanged subscription from the previous participant to the new
				// one before listeners are notified.
				SubscribeToSelectedTeilnehmer(before, after);
			}

			base.OnPropertyChanged(propertyName, before, after);
			// Any DienstreiseItem notification, including the 0/null one from RefreshUI, re-raises
			// all field notifications.
			if (propertyName == nameof(DienstreiseItem))
			{
				RaisePropertyChangeToAllItems();
			}
		}

		private void RaisePropertyChangeToAllItems()
		{
			// Raised without values; the derived vehicle flags and the participant list are not
			// part of this set.
			new[]
				{
					nameof(GemarkungId),
					nameof(ReiseartId),
					nameof(AuftragId),
					nameof(InstrumentId),
					nameof(FahrzeugId),
					nameof(FachamtskennnummerId),
					nameof(BegründungId),
					nameof(Datum),
					nameof(Beginn),
					nameof(Ende),
					nameof(Version),
					nameof(KmPrivat),
					nameof(KmUnbefestigteStraßen),
					nameof(GepäckVorhanden),
					nameof(ErheblichesDienstlichesInteresse),
					nameof(Bemerkung)
				}
				.ForEach(pn => RaisePropertyChanged(pn));
		}

		private void ShowErrorMessage(Exception ex)
		{
			userCommunicator.Value.Error(
				"Fehler beim Speichern",
				"Die Dienstreise konnte nicht gespeichert werden.",
				ex);
		}

		private void OnFahrzeugIdChanged()
		{
			// The flags are refreshed first because every clearing step below depends on them.
			// Example: switching from a private vehicle to a non-private one clears KmPrivat,
			// KmUnbefestigteStraßen and Gepäck and resets ErheblichesDienstlichesInteresse;
			// BegründungId is cleared unless the new vehicle needs a justification.
			SetIsFahrzeugPrivat();
			SetIsFahrzeugBegründungNötig();
			ClearBegründungIfNichtBenötigt();
			ClearKmPrivatIfNotBenötigt();
			ClearGepäckIfNotBenötigt();
			ClearKmUnbefestigteStraßenIfNotBenötigt();
			ClearErheblichesDienstlichesInteresseIfNotBenötigt();
			AddDefaultFahrer();
			SetDefaultInstrument();
		}

		private void OnVersionChanged()
		{
			// Only the version-dependent fields are checked; KmPrivat and BegründungId depend on
			// the vehicle alone.
			ClearGepäckIfNotBenötigt();
			ClearKmUnbefestigteStraßenIfNotBenötigt();
			ClearErheblichesDienstlichesInteresseIfNotBenötigt();
		}

		private void RefreshHiddenMitarbeiter()
		{
			// Replacing the Lazy means the next read of HiddenMitarbeiterIds recomputes the list.
			hiddenMitarbeiterIds = new Lazy<List<int>>(() => GetHiddenMitarbeiterIds().ToList());
		}

		private void OnSelectedTeilnehmerChanged()
		{
			RefreshHiddenMitarbeiter();
		}

		private void SubscribeToSelectedTeilnehmer(object before, object after)
		{
			// Participant items are cast to INotifyPropertyChanged; detaching from the previous
			// item keeps its later edits from refreshing the list.
			if (before != null)
				((INotifyPropertyChanged)before).PropertyChanged -= SelectedTeilnehmer_PropertyChanged;
			if (after != null)
				((INotifyPropertyChanged)after).PropertyChanged += SelectedTeilnehmer_PropertyChanged;
		}

		private void SelectedTeilnehmer_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IDienstreiseTeilnehmerItem.MitarbeiterId))
				RefreshHiddenMitarbeiter();
		}

		private IEnumerable<int> GetHiddenMitarbeiterIds()
		{
			// Deferred query; it runs when the Lazy is first evaluated, not when
			// RefreshHiddenMitarbeiter is called.
			return DataSourceTeilnehmer
				.Where(t => t.MitarbeiterId.HasValue)
				.Select(t => t.MitarbeiterId.Value);
		}

		private void ClearBegründungIfNichtBenötigt()
		{
			if (IsFahrzeugBegründungNotwendig)
			{
				return;
			}

			BegründungId = null;
		}

		private void ClearGepäckIfNotBenötigt()
		{
			// Gepäck is kept only for a private vehicle with Version Before2022;
			// KmUnbefestigteStraßen and ErheblichesDienstlichesInteresse below are kept only for
			// From2022.
			if (IsFahrzeugPrivatVor2022)
			{
				return;
			}

			GepäckVorhanden = false;
		}

		private void ClearKmPrivatIfNotBenötigt()
		{
			if (IsFahrzeugPrivat)
			{
				return;
			}

			KmPrivat = null;
		}

		private void ClearKmUnbefestigteStraßenIfNotBenötigt()
		{
			if (IsFahrzeugPrivatAb2022)
			{
				return;
			}

			KmUnbefestigteStraßen = null;
		}

		private void ClearErheblichesDienstlichesInteresseIfNotBenötigt()
		{
			if (IsFahrzeugPrivatAb2022)
			{
				return;
			}

			ErheblichesDienstlichesInteresse = false;
		}

		private void SetIsFahrzeugPrivat()
		{
			// The controller receives FahrzeugId even when it is null, so it also decides the flag
			// for no vehicle.
			IsFahrzeugPrivat = controller.IsFahrzeugPrivat(FahrzeugId);
		}

		private void SetIsFahrzeugBegründungNötig()
		{
			IsFahrzeugBegründungNotwendig = controller.IsFahrzeugBegründungNötig(FahrzeugId);
		}

		private void AddDefaultFahrer()
		{
			// A driver is added only when a vehicle is chosen, the record is new and it has no
			// participants yet, so existing participant lists are left untouched.
			if (!IsKraftfahrzeugSelected())
			{
				return;
			}

			if (ExistsTeilnehmer())
			{
				return;
			}

			if (!IsNeueDienstreise())
			{
				return;
			}

			var fahrerId = GetDefaultFahrerIdFromFahrzeug();
			AddDefaultFahrerAlsTeilnehmer(fahrerId);
		}

		private bool IsNeueDienstreise()
		{
			return controller.IsNew();
		}

		private bool ExistsTeilnehmer()
		{
			// A null participant list counts as having no participants.
			return DataSourceTeilnehmer?.Count > 0;
		}

		private bool IsKraftfahrzeugSelected()
		{
			return FahrzeugId.HasValue;
		}

		private void SetDefaultInstrument()
		{
			if (!IsKraftfahrzeugSelected())
			{
				return;
			}

			var instrumentId = GetInstrumentFromFahrzeug();
			SetDefaultInstrument(instrumentId);
		}

		private void SetDefaultInstrument(int? instrumentId)
		{
			// A vehicle without an instrument leaves the current InstrumentId unchanged instead of
			// clearing it.
			if (!instrumentId.HasValue)
			{
				return;
			}

			InstrumentId = instrumentId;
		}

		private int? GetInstrumentFromFahrzeug()
		{
			// FahrzeugId.Value is only reached after IsKraftfahrzeugSelected has returned true.
			return controller.GetInstrumentFromFahrzeug(FahrzeugId.Value);
		}

		private void AddDefaultFahrerAlsTeilnehmer(int? mitarbeiterId)
		{
			teilnehmerController.AddDefaultFahrer(mitarbeiterId, DataSourceTeilnehmer);
		}

		private int? GetDefaultFahrerIdFromFahrzeug()
		{
			return teilnehmerController.GetDefaultFahrerId(FahrzeugId);
		}

		private bool? QuestionSaveChanges()
		{
			return userCommunicator.Value.QuestionCancel(
				"Dienstreise speichern",
				"Die Dienstreise hat Änderungen. Soll sie gespeichert werden?");
		}

		protected override void RejectChanges()
		{
			// Pending changes are discarded for the main record and then for the participant list.
			base.RejectChanges();
			teilnehmerController.RejectChanges();
		}
	}
}
