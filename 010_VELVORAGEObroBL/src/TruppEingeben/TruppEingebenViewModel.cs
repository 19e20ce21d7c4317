/*
 * Drives the screen for entering one troop's diary data. It pairs a Tagestamm grid and a Tagezeile
 * grid, each backed by its own controller, whose Items lists are mirrored into the data-source
 * properties whenever a controller raises PropertyChanged for "Items". Selecting a row subscribes
 * to that row's own PropertyChanged. Edits to Auftrag, MitarbeiterId, Abfahrt or Rückkehr then
 * refresh the hidden-id lists, AuftragInfo, Tagegeld and the Nebenkosten command. Save hands the
 * Datum/DatumBis range and the two skip flags to the save controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.BL.TruppEingeben
{
    public class TruppEingebenViewModel : GridViewModel, INotifyPropertyChanged
    {
        public readonly string[] TimeColumnNames = { "Start_Uhrzeit", "Bis", "Abfahrt", "Rückkehr" };
        /// <summary>
        /// Never assigned, so it stays null; ClearSelectedTätigkeitsart therefore empties the
        /// Tätigkeitsart by setting null.
        /// </summary>
        private readonly int? tätigkeitsartId_empty;
        private readonly Action<DateTime, int> openNebenkosten;
        /// <summary>
        /// These are replaced by a new Lazy on every relevant selection change, so each list is
        /// computed on its first read after that change, not when the refresh runs.
        /// </summary>
        private Lazy<List<int>> hiddenMitarbeiterIds;
        private Lazy<List<int>> hiddenTätigkeitsarten;
        private Lazy<List<int>> hiddenMitarbeitergruppen;
        private readonly TruppEingebenTagezeileController tagezeileController;
        private readonly TruppEingebenTagestammController tagestammController;
        private readonly TruppEingebenSaveController saveController;
        private readonly ITagebuchParameter tagebuchParameter;
        private BindingList<ITagezeileNodeItem> dataSourceTagezeile;
        private BindingList<ITruppEingebenTagestammNodeItem> dataSourceTagestamm;
        private bool feiertageÜberspringen;
        private bool tageOhneSollstundenÜberspringen;
        private int? selectedTruppId;
        private ITagezeileNodeItem selectedTagezeile;
        private ITruppEingebenTagestammNodeItem selectedTagestamm;
        private string auftragInfo;
        private bool allowUhrzeitErfassung;
        private DateTime? datum;
        private DateTime? datumBis;
        private DateTime? abfahrt;
        private DateTime? rückkehr;

        public BindingList<ITagezeileNodeItem> DataSourceTagezeile
        {
            get => dataSourceTagezeile;
            private set
            {
                // BindingList has no value equality, so this compares references: assigning the
                // same list instance raises no change event.
                if (Equals(dataSourceTagezeile, value))
                {
                    return;
                }

                // Passing before and after lets the overridden OnPropertyChanged detach handlers
                // from the old value; the selection properties rely on this.
                var before = DataSourceTagezeile;
                dataSourceTagezeile = value;
                var after = DataSourceTagezeile;
                OnPropertyChanged(nameof(DataSourceTagezeile), before, after);
            }
        }


        public BindingList<ITruppEingebenTagestammNodeItem> DataSourceTagestamm
        {
            get => dataSourceTagestamm;
            private set
            {
                if (Equals(dataSourceTagestamm, value))
                {
                    return;
                }

                var before = DataSourceTagestamm;
                dataSourceTagestamm = value;
                var after = DataSourceTagestamm;
                OnPropertyChanged(nameof(DataSourceTagestamm), before, after);
            }
        }


        public bool FeiertageÜberspringen
        {
            get => feiertageÜberspringen;
            set
            {
                if (feiertageÜberspringen == value)
                {
                    return;
                }

                var before = FeiertageÜberspringen;
                feiertageÜberspringen = value;
                var after = FeiertageÜberspringen;
                OnPropertyChanged(nameof(FeiertageÜberspringen), before, after);
            }
        }


        public bool TageOhneSollstundenÜberspringen
        {
            get => tageOhneSollstundenÜberspringen;
            set
            {
                if (tageOhneSollstundenÜberspringen == value)
                {
                    return;
                }

                var before = TageOhneSollstundenÜberspringen;
                tageOhneSollstundenÜberspringen = value;
                var after = TageOhneSollstundenÜberspringen;
                OnPropertyChanged(nameof(TageOhneSollstundenÜberspringen), before, after);
            }
        }


        public int? SelectedTruppId
        {
            get => selectedTruppId;
            set
            {
                if (Equals(selectedTruppId, value))
                {
                    return;
                }

                var before = SelectedTruppId;
                selectedTruppId = value;
                var after = SelectedTruppId;
                OnPropertyChanged(nameof(SelectedTruppId), before, after);
            }
        }


        public ITagezeileNodeItem SelectedTagezeile
        {
            get => selectedTagezeile;
            set
            {
                if (Equals(selectedTagezeile, value))
                {
                    return;
                }

                var before = SelectedTagezeile;

                // The dependent refresh runs before the notification, so listeners reacting to the
                // change already see the new hidden lists and AuftragInfo.
                selectedTagezeile = value;
                OnSelectedTagezeileChanged();
                var after = SelectedTagezeile;
                OnPropertyChanged(nameof(SelectedTagezeile), before, after);
            }
        }

        public ITruppEingebenTagestammNodeItem SelectedTagestamm
        {
            get => selectedTagestamm;
            set
            {
                if (Equals(selectedTagestamm, value))
                {
                    return;
                }

                var before = SelectedTagestamm;
                selectedTagestamm = value;
                OnSelectedTagestammChanged();
                var after = SelectedTagestamm;
                OnPropertyChanged(nameof(SelectedTagestamm), before, after);
            }
        }


        public string AuftragInfo
        {
            get => auftragInfo;
            private set
            {
                if (string.Equals(auftragInfo, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = AuftragInfo;
                auftragInfo = value;
                var after = AuftragInfo;
                OnPropertyChanged(nameof(AuftragInfo), before, after);
            }
        }


        /// <summary>
        /// Null until a Tagestamm row has been selected, because the Lazy is created only by
        /// RefreshHiddenMitarbeiter.
        /// </summary>
        public List<int> HiddenMitarbeiterIds => hiddenMitarbeiterIds?.Value;


        /// <summary>
        /// Null until a Tagezeile row is selected. Also null when the selected line has no Auftrag,
        /// since GetIdsBySelectedAuftrag returns null then.
        /// </summary>
        public List<int> HiddenTätigkeitsarten => hiddenTätigkeitsarten?.Value;


        public List<int> HiddenMitarbeitergruppen => hiddenMitarbeitergruppen?.Value;


        public bool AllowUhrzeitErfassung
        {
            get => allowUhrzeitErfassung;
            private set
            {
                if (allowUhrzeitErfassung == value)
                {
                    return;
                }

                var before = AllowUhrzeitErfassung;
                allowUhrzeitErfassung = value;
                var after = AllowUhrzeitErfassung;
                OnPropertyChanged(nameof(AllowUhrzeitErfassung), before, after);
            }
        }
        public bool ShowUhrzeit => tagezeileController.ShowUhrzeit();


        public bool AuftragsMitarbeiterstundenTrennen => tagebuchParameter.AuftragsMitarbeiterstundenTrennen;


        public DefaultCommand<ITagezeileNodeItem> NebenkostenCommand { get; }
        public DefaultCommand WiederholenCommand { get; }
        public DefaultCommand AddTruppCommand { get; }

        public DateTime? Datum
        {
            get => datum;
            set
            {
                if (Equals(datum, value))
                {
                    return;
                }

                var before = Datum;
                datum = value;
                // Changing the date makes the Tagestamm controller reload for it, with null passed
                // through as is, before listeners are told.
                OnDatumChanged();
                var after = Datum;
                OnPropertyChanged(nameof(Datum), before, after);
            }
        }


        public DateTime? DatumBis
        {
            get => datumBis;
            set
            {
                if (Equals(datumBis, value))
                {
                    return;
                }

                var before = DatumBis;
                datumBis = value;
                var after = DatumBis;
                OnPropertyChanged(nameof(DatumBis), before, after);
            }
        }


        public DateTime? Abfahrt
        {
            get => abfahrt;
            set
            {
                if (Equals(abfahrt, value))
                {
                    return;
                }

                var before = Abfahrt;
                abfahrt = value;
                // Pushes the screen-level time into the Tagestamm controller; OnRückkehrChanged
                // below does the same for Rückkehr.
                OnAbfahrtChanged();
                var after = Abfahrt;
                OnPropertyChanged(nameof(Abfahrt), before, after);
            }
        }


        public DateTime? Rückkehr
        {
            get => rückkehr;
            set
            {
                if (Equals(rückkehr, value))
                {
                    return;
                }

                var before = Rückkehr;
                rückkehr = value;
                OnRückkehrChanged();
                var after = Rückkehr;
                OnPropertyChanged(nameof(Rückkehr), before, after);
            }
        }


        public float Gesamtstunden => tagezeileController.GesamtStunden;


        public float GesamtstundenAbzurechnen => tagezeileController.GesamtStundenAbzurechnen;

        /// <summary>
        /// The order matters: controller handlers are attached before the data sources are first
        /// filled, so later Items changes are mirrored too. The commands are created before
        /// anything can invoke them.
        /// </summary>
        public TruppEingebenViewModel(TruppEingebenTagezeileController tagezeileController, TruppEingebenTagestammController tagestammController, TruppEingebenSaveController saveController, ITagebuchParameter tagebuchParameter, Action<DateTime, int> openNebenkosten, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.TagebuchTruppEingabe)] IGBZugriffsrecht zugriffsrecht, IWaitController waitController) : base(tagezeileController, mergeService, userCommunicator, zugriffsrecht, waitController, null)
        {
            this.saveController = saveController;
            this.tagezeileController = tagezeileController;
            this.tagestammController = tagestammController;
            this.openNebenkosten = openNebenkosten;
            this.tagebuchParameter = tagebuchParameter;

            // Assigned through the private setter, so a change event is raised even during
            // construction.
            AllowUhrzeitErfassung = tagebuchParameter.TagezeileUhrzeit;

            ((INotifyPropertyChanged)tagestammController).PropertyChanged += TagestammControllerPropertyChanged_SetDataSource;
            ((INotifyPropertyChanged)tagezeileController).PropertyChanged += TagezeileControllerPropertyChanged_SetDataSource;

            // Preselects the first troop the Tagestamm controller offers, so AddTruppCommand can
            // work without a manual choice.
            SelectedTruppId = tagestammController.GetFirstTruppId();
            AddTruppCommand = new DefaultCommand(o =>
            {
                AddTruppToTagestamm();
            });

            WiederholenCommand = new DefaultCommand(o =>
            {
                EingabeWiederholen();
            }, o =>
            {
                return CanWiederholen();
            });

            NebenkostenCommand = new DefaultCommand<ITagezeileNodeItem>(OpenNebenkosten, CanOpenNebenkosten);
            SetDataSourceForTagestamm();
            SetDataSourceForTagezeile();
        }

        /// <summary>
        /// Selection changes are routed to the subscribe helpers first, so a row's handler is moved
        /// from the old row to the new one before the base notification goes out. Only the
        /// currently selected rows trigger refreshes.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            if (propertyName == nameof(SelectedTagestamm))
            {
                SubscribeToSelectedTagestamm(before, after);
            }
            else if (propertyName == nameof(SelectedTagezeile))
            {
                SubscribeToSelectedTagezeile(before, after);
            }

            base.OnPropertyChanged(propertyName, before, after);
        }

        /// <summary>
        /// The casts require every Tagezeile item to implement INotifyPropertyChanged; any other
        /// item would throw InvalidCastException here.
        /// </summary>
        private void SubscribeToSelectedTagezeile(object before, object after)
        {
            if (before != null)
            {
                ((INotifyPropertyChanged)before).PropertyChanged -= SelectedTagezeile_AuftragIdChanged;
            }

            if (after != null)
            {
                ((INotifyPropertyChanged)after).PropertyChanged += SelectedTagezeile_AuftragIdChanged;
            }
        }

        private void SubscribeToSelectedTagestamm(object before, object after)
        {
            if (before != null)
            {
                ((INotifyPropertyChanged)before).PropertyChanged -= SelectedTagestamm_PropertyChanged;
            }

            if (after != null)
            {
                ((INotifyPropertyChanged)after).PropertyChanged += SelectedTagestamm_PropertyChanged;
            }
        }

        private void SetDataSourceForTagestamm()
        {
            DataSourceTagestamm = tagestammController.Items;
        }
        /// <summary>
        /// Unsaved edits in either grid count as changes.
        /// </summary>
        public override bool HasChanges => tagezeileController.HasChanges() || tagestammController.HasChanges();

        /// <summary>
        /// Runs the base checks and the Tagestamm checks, then caches the Tagezeile input. It
        /// raises CanExecuteChanged afterwards so Wiederholen becomes available once cached data
        /// exists.
        /// </summary>
        protected override void VerifyInputs(object o)
        {
            base.VerifyInputs(o);
            tagestammController.VerifyInputs();
            tagezeileController.CacheData();
            WiederholenCommand.RaiseCanExecuteChanged();
        }

        protected override void Save()
        {
            // Requires Datum to be set: Datum.Value throws InvalidOperationException when it is
            // null.
            DateTime von = GetVon();
            DateTime bis = GetBis();
            saveController.Save(von, bis, FeiertageÜberspringen, TageOhneSollstundenÜberspringen);
        }

        private DateTime GetVon()
        {
            return Datum.Value;
        }

        private DateTime GetBis()
        {
            // Without DatumBis the range is a single day. For example, Datum = 3 March and
            // DatumBis = null give von = bis = 3 March.
            return DatumBis ?? Datum.Value;
        }

        private void TagestammControllerPropertyChanged_SetDataSource(object sender, PropertyChangedEventArgs e)
        {
            // The property name is matched as the literal "Items"; any other controller property
            // change is ignored.
            if (e.PropertyName == "Items")
            {
                SetDataSourceForTagestamm();
            }
        }
        private void TagezeileControllerPropertyChanged_SetDataSource(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Items")
            {
                SetDataSourceForTagezeile();
            }
        }

        private void SetDataSourceForTagezeile()
        {
            DataSourceTagezeile = tagezeileController.Items;
        }

        protected override void Load()
        {
            base.Load();
            tagestammController.Load();
        }

        protected void OnAbfahrtChanged()
        {
            tagestammController.SetTagestammAbfahrt(Abfahrt);
        }

        protected void OnRückkehrChanged()
        {
            tagestammController.SetTagestammRückkehr(Rückkehr);
        }

        private void AddTruppToTagestamm()
        {
            // Adding a troop silently does nothing unless both a troop and a date are chosen.
            if (!SelectedTruppId.HasValue)
            {
                return;
            }

            if (!Datum.HasValue)
            {
                return;
            }
            tagestammController.AddTruppToTagestamm(SelectedTruppId.Value, Datum.Value);
        }

        private void OnDatumChanged()
        {
            tagestammController.ReloadForDatum(Datum);
        }

        private void OnSelectedTagezeileChanged()
        {
            RefreshHiddenTätigkeitsarten();
            RefreshHiddenMitarbeitergruppen();
            RefreshAuftragInfo();
        }

        private void OnSelectedTagestammChanged()
        {
            // Selecting a Tagestamm row rebuilds the hidden-employee list and re-evaluates whether
            // Nebenkosten can open.
            RefreshHiddenMitarbeiter();
            NebenkostenCommand.RaiseCanExecuteChanged();
        }

        private void RefreshAuftragInfo()
        {
            AuftragInfo = SelectedTagezeile?.AuftragId == null ? string.Empty : tagezeileController.GetAuftragsInfoFor(SelectedTagezeile.AuftragId);
        }

        private void RefreshHiddenMitarbeiter()
        {
            // The query runs on the first read against DataSourceTagestamm as it is then. It
            // collects the MitarbeiterId of every row that has one; duplicates are kept and rows
            // without an id are skipped.
            hiddenMitarbeiterIds = new Lazy<List<int>>(() => GetHiddenMitarbeiterIds().ToList());
        }

        private IEnumerable<int> GetHiddenMitarbeiterIds()
        {
            return DataSourceTagestamm.Where(t => t.MitarbeiterId.HasValue).Select(t => t.MitarbeiterId.Value);
        }

        private void RefreshHiddenTätigkeitsarten()
        {
            hiddenTätigkeitsarten = new Lazy<List<int>>(() => GetIdsBySelectedAuftrag(tagezeileController.GetHiddenTätigkeitsartenFor));
        }

        private void RefreshHiddenMitarbeitergruppen()
        {
            hiddenMitarbeitergruppen = new Lazy<List<int>>(() => GetIdsBySelectedAuftrag(tagezeileController.GetHiddenMitarbeitergruppenFor));
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no selected line or it has no Auftrag;
        /// otherwise the controller function is called with that Auftrag id.
        /// </summary>
        private List<int> GetIdsBySelectedAuftrag(Func<int, List<int>> getIdsByAuftrag)
        {
            if (SelectedTagezeile == null)
            {
                return null;
            }
            if (!SelectedTagezeile.AuftragId.HasValue)
            {
                return null;
            }

            int auftragId = SelectedTagezeile.AuftragId.Value;

            return getIdsByAuftrag(auftragId);
        }

        private bool CanWiederholen()
        {
            return tagezeileController.ExistCachedData();
        }

        private void EingabeWiederholen()
        {
            tagezeileController.InsertCachedInputs();
        }

        private bool CanOpenNebenkosten(ITagezeileNodeItem item)
        {
            // Both Datum and AuftragId must be present, because OpenNebenkosten reads their Value
            // without further checks.
            return item != null && item.Datum.HasValue && item.AuftragId.HasValue;
        }

        private void OpenNebenkosten(ITagezeileNodeItem item)
        {
            // The line's own Datum is passed, as checked in CanOpenNebenkosten.
            openNebenkosten(item.Datum.Value, item.AuftragId.Value);
        }

        /// <summary>
        /// Runs when the selected line's Auftrag changes. It recomputes the hidden lists and
        /// AuftragInfo for the new Auftrag, clears the Tätigkeitsart if the controller rejects it,
        /// and re-evaluates Nebenkosten, whose availability depends on AuftragId.
        /// </summary>
        private void OnTagezeileAuftragChanges()
        {
            OnSelectedTagezeileChanged();
            ClearNotMatchingTätigkeitsart();
            RefreshAuftragInfo();

            NebenkostenCommand.RaiseCanExecuteChanged();
        }

        private void ClearNotMatchingTätigkeitsart()
        {
            // The controller decides validity; a Tätigkeitsart it accepts is left unchanged.
            if (IsTätigkeitsartKorrekt(SelectedTagezeile))
            {
                return;
            }

            ClearSelectedTätigkeitsart();
        }

        private void ClearSelectedTätigkeitsart()
        {
            SelectedTagezeile.TätigkeitsartId = tätigkeitsartId_empty;
        }

        private bool IsTätigkeitsartKorrekt(ITagezeileNodeItem selectedTagezeile)
        {
            return tagezeileController.IsTätigkeitsartKorrekt(selectedTagezeile);
        }

        private void SelectedTagezeile_AuftragIdChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof here yields just "AuftragId", so only that property of the selected line
            // triggers the refresh.
            if (e.PropertyName == nameof(SelectedTagezeile.AuftragId))
            {
                OnTagezeileAuftragChanges();
            }
        }

        private void SelectedTagestamm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A new employee makes the controller reload the row for the current Datum. The
                // hidden-employee list is then recreated so its next read includes the new id.
                case nameof(SelectedTagestamm.MitarbeiterId):
                    ReloadSelectedTagestamm();
                    RefreshHiddenMitarbeiter();
                    break;

                case nameof(SelectedTagestamm.Abfahrt):
                case nameof(SelectedTagestamm.Rückkehr):
                    // Tagegeld is recalculated from the row whenever its Abfahrt or Rückkehr
                    // changes, including changes pushed in via the screen-level Abfahrt and
                    // Rückkehr properties.
                    CalcTagegeld(SelectedTagestamm);
                    break;
            }
        }

        private void ReloadSelectedTagestamm()
        {
            tagestammController.ReloadTagestamm(SelectedTagestamm, Datum);
        }

        private void CalcTagegeld(ITruppEingebenTagestammNodeItem tagestamm)
        {
            tagestammController.SetTagegeld(tagestamm);
        }
    }
}
