/*
 * Drives a diary screen for one employee and one day. The header record is handled by the
 * Tagestamm controller and the rows by the Tagezeile controller, and both controllers get this
 * view model as a back-reference. Changes to MitarbeiterId or Datum pass through the
 * OnPropertyChanged override, which loads the day and puts the old value back under NoLoading when
 * the change is cancelled. Load refreshes the header values, the rows and the Austrian per-diem
 * behavior inside Begin/EndUpdate brackets, then derives the read-only flags. Saving the header
 * also saves the rows through the Saving event, and with DatumBis set, Save repeats the cached
 * inputs on each following day up to DatumBis.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

using VELVORA.Core;
using VELVORA.Core.Behaviors;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.UI.WPF.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.BL.Tagebuch.Controllers;
using VELVORA.ViewModels;
using VELVORA.Core.BL.DAL;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.BL.Behaviors;

namespace VELVORA.GEObüro.BL.Tagebuch.ViewModels
{
    public class GBTagebuchViewModel : GBObjektViewModel
    {
        private bool batchMode;
        private ITagezeileNodeItem selectedTagezeile;

        /// <summary>
        /// Set only while Save fills the days up to DatumBis. VerifyInputs checks it so that the
        /// inputs cached on the first day are kept for all following days.
        /// </summary>
        public bool BatchMode
        {
            get { return batchMode; }
            set
            {
                if (batchMode == value)
                    return;

                var before = BatchMode;
                batchMode = value;
                var after = BatchMode;
                OnPropertyChanged(nameof(BatchMode), before, after);
            }
        }

        public ITagezeileNodeItem SelectedTagezeile
        {
            get { return selectedTagezeile; }
            set
            {
                if (Equals(selectedTagezeile, value))
                    return;

                var before = SelectedTagezeile;
                selectedTagezeile = value;

                // The refresh runs before the notification below, so listeners of
                // SelectedTagezeile already see the new hidden lists and AuftragInfo. SaveCommand
                // is re-evaluated because CanSave depends on whether the selected row is new.
                OnSelectedTagezeileChanged();

                var after = SelectedTagezeile;
                OnPropertyChanged(nameof(SelectedTagezeile), before, after);
            }
        }

        /// <summary>
        /// Also runs when AuftragId changes on the selected row, not only when the selection itself
        /// changes.
        /// </summary>
        private void OnSelectedTagezeileChanged()
        {
            RefreshHiddenTätigkeitsarten();
            RefreshHiddenMitarbeitergruppen();
            RefreshAuftragInfo();

            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Replaced by a fresh Lazy on each selection or AuftragId change, so the controller is
        /// asked at most once per change and only when the list is read. The lambda reads
        /// SelectedTagezeile when it is evaluated. The getter yields null before the first
        /// selection and when the row has no AuftragId.
        /// </summary>
        private Lazy<List<int>> hiddenTätigkeitsarten;

        public List<int> HiddenTätigkeitsarten
        {
            get => hiddenTätigkeitsarten?.Value;
        }

        /// <summary>
        /// Uses the same lazy scheme as hiddenTätigkeitsarten, but for employee groups.
        /// </summary>
        private Lazy<List<int>> hiddenMitarbeitergruppen;

        public List<int> HiddenMitarbeitergruppen
        {
            get => hiddenMitarbeitergruppen?.Value;
        }

        public DefaultCommand WiederholenCommand { get; }
        public DefaultCommand RecalcTagegeldCommand { get; }
        public DefaultCommand<ITagezeileNodeItem> NebenkostenCommand { get; }

        /// <summary>
        /// Hides the base Items and yields null unless the base DataSource is a BindingList of
        /// ITagezeileNodeItem. OnPropertyChanged raises its notification whenever DataSource
        /// changes.
        /// </summary>
        public new BindingList<ITagezeileNodeItem> Items => base.DataSource as BindingList<ITagezeileNodeItem>;

        private int? mitarbeiterId;

        /// <summary>
        /// Every real change ends in TryChangingMitarbeiterId via OnPropertyChanged, which can load
        /// data, replace the id or roll it back.
        /// </summary>
        public int? MitarbeiterId
        {
            get { return mitarbeiterId; }
            set
            {
                if (mitarbeiterId == value)
                    return;

                var before = MitarbeiterId;
                mitarbeiterId = value;
                var after = MitarbeiterId;
                OnPropertyChanged(nameof(MitarbeiterId), before, after);
            }
        }

        private DateTime? datum;

        /// <summary>
        /// Each real change runs TryChangingDatum, which triggers a load and can put the previous
        /// value back. Save and ChangeDate rely on this to switch the loaded day.
        /// </summary>
        public DateTime? Datum
        {
            get { return datum; }
            set
            {
                if (datum == value)
                    return;

                var before = Datum;
                datum = value;
                var after = Datum;
                OnPropertyChanged(nameof(Datum), before, after);
            }
        }

        private DateTime? datumBis;

        /// <summary>
        /// End of the range that Save fills. TryChangingDatum clears it whenever a new Datum
        /// sticks, and CanDelete refuses while it is set.
        /// </summary>
        public DateTime? DatumBis
        {
            get { return datumBis; }
            set
            {
                if (datumBis == value)
                    return;

                var before = DatumBis;
                datumBis = value;
                var after = DatumBis;
                OnPropertyChanged(nameof(DatumBis), before, after);
            }
        }

        private DateTime datumBisMinValue;
        /// <summary>
        /// Lowest bound for DatumBis. TryChangingDatum drops the minimum to this value before
        /// clearing DatumBis, then raises it to the day after Datum.
        /// </summary>
        private readonly DateTime minDate = new DateTime(1900, 1, 1);

        public DateTime DatumBisMinValue
        {
            get { return datumBisMinValue; }
            private set
            {
                if (datumBisMinValue == value)
                    return;

                var before = DatumBisMinValue;
                datumBisMinValue = value;
                var after = DatumBisMinValue;
                OnPropertyChanged(nameof(DatumBisMinValue), before, after);
            }
        }

        private DateTime datumBisMaxValue;

        public DateTime DatumBisMaxValue
        {
            get { return datumBisMaxValue; }
            private set
            {
                if (datumBisMaxValue == value)
                    return;

                var before = DatumBisMaxValue;
                datumBisMaxValue = value;
                var after = DatumBisMaxValue;
                OnPropertyChanged(nameof(DatumBisMaxValue), before, after);
            }
        }

        /// <summary>
        /// The hour totals are not stored here; they are read from the row controller on every
        /// access.
        /// </summary>
        public float Gesamtstunden => tagezeileController.GesamtStunden;

        private string gesamtstundenFehler;

        public string GesamtstundenFehler
        {
            get { return gesamtstundenFehler; }
            set
            {
                if (string.Equals(gesamtstundenFehler, value, StringComparison.Ordinal))
                    return;

                var before = GesamtstundenFehler;
                gesamtstundenFehler = value;
                var after = GesamtstundenFehler;
                OnPropertyChanged(nameof(GesamtstundenFehler), before, after);
            }
        }

        public float Überstunden => tagezeileController.Überstunden;
        public float GesamtstundenAbzurechnen => tagezeileController.GesamtStundenAbzurechnen;

        private bool isAusgewertet;

        public bool IsAusgewertet
        {
            get { return isAusgewertet; }
            set
            {
                if (isAusgewertet == value)
                    return;

                var before = IsAusgewertet;
                isAusgewertet = value;
                var after = IsAusgewertet;
                OnPropertyChanged(nameof(IsAusgewertet), before, after);
            }
        }

        /// <summary>
        /// Unsaved row edits count as changes too, so an unchanged header does not hide edited
        /// rows.
        /// </summary>
        public override bool HasChanges => base.HasChanges || tagezeileController.HasChanges();

        private bool allowUhrzeitErfassung;

        /// <summary>
        /// Set once in the constructor from the diary parameters. The setter also notifies
        /// AllowNachtarbeit, which is its negation: setting this to true turns AllowNachtarbeit
        /// from true to false, and both changes are raised.
        /// </summary>
        public bool AllowUhrzeitErfassung
        {
            get { return allowUhrzeitErfassung; }
            private set
            {
                if (allowUhrzeitErfassung == value)
                    return;

                var before = AllowUhrzeitErfassung;
                var beforeNacht = AllowNachtarbeit;
                allowUhrzeitErfassung = value;
                var afterNacht = AllowNachtarbeit;
                var after = AllowUhrzeitErfassung;

                OnPropertyChanged(nameof(AllowNachtarbeit), beforeNacht, afterNacht);
                OnPropertyChanged(nameof(AllowUhrzeitErfassung), before, after);
            }
        }

        public bool AllowNachtarbeit => !AllowUhrzeitErfassung;

        private bool denyMitarbeiterChanging;

        public bool DenyMitarbeiterChanging
        {
            get { return denyMitarbeiterChanging; }
            private set
            {
                if (denyMitarbeiterChanging == value)
                    return;

                var before = DenyMitarbeiterChanging;
                denyMitarbeiterChanging = value;
                var after = DenyMitarbeiterChanging;
                OnPropertyChanged(nameof(DenyMitarbeiterChanging), before, after);
            }
        }

        /// <summary>
        /// Set by Load: true when the day is evaluated or automatic per-diem is active.
        /// </summary>
        private bool abfahrtRückkehrReadOnly;
        public bool AbfahrtRückkehrReadOnly
        {
            get { return abfahrtRückkehrReadOnly; }
            private set
            {
                if (abfahrtRückkehrReadOnly == value)
                    return;

                var before = AbfahrtRückkehrReadOnly;
                abfahrtRückkehrReadOnly = value;
                var after = AbfahrtRückkehrReadOnly;
                OnPropertyChanged(nameof(AbfahrtRückkehrReadOnly), before, after);
            }
        }
        private bool tGsteuerReadOnly;

        /// <summary>
        /// Set by Load: true whenever AbfahrtRückkehrReadOnly is true, and also when
        /// keinTagegeldErfassen returns true.
        /// </summary>
        public bool TGsteuerReadOnly
        {
            get { return tGsteuerReadOnly; }
            private set
            {
                if (tGsteuerReadOnly == value)
                    return;

                var before = TGsteuerReadOnly;
                tGsteuerReadOnly = value;
                var after = TGsteuerReadOnly;
                OnPropertyChanged(nameof(TGsteuerReadOnly), before, after);
            }
        }

        private bool readOnly;

        /// <summary>
        /// Set by Load from the header controller's evaluated state.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            private set
            {
                if (readOnly == value)
                    return;

                var before = ReadOnly;
                readOnly = value;
                var after = ReadOnly;
                OnPropertyChanged(nameof(ReadOnly), before, after);
            }
        }

        private float sollStunden;

        public float SollStunden
        {
            get { return sollStunden; }
            internal set
            {
                if (sollStunden == value)
                    return;

                var before = SollStunden;
                sollStunden = value;
                var after = SollStunden;
                OnPropertyChanged(nameof(SollStunden), before, after);
            }
        }

        #region calculated

        /// <summary>
        /// Computed on each read from the row controller and the diary parameters.
        /// </summary>
        public bool ShowUhrzeit => tagezeileController.ShowUhrzeit();

        public bool IsTagegeldAutomatikAktiv => tagebuchParameter.IsTagegeldAutomatikAktiv();

        public bool AuftragsMitarbeiterstundenTrennen => tagebuchParameter.AuftragsMitarbeiterstundenTrennen;

        #endregion

        /// <summary>
        /// Turns off AutoExchangeDataSourceFromController, since Load drives both controllers
        /// itself. Links both controllers back to this view model and creates the commands. Hooks
        /// both data tables so that any edit re-evaluates SaveCommand.
        /// </summary>
        public GBTagebuchViewModel(
            GBTagezeileController tagezeileController,
            GBTagestammController tageStammController,
            Func<bool> allowMitarbeiterChanging,
            IGEObüroParameter geobüroParameter,
            ÖsterreichTagegeldBehavior österreichTagegeldBehavior,
            ITagebuchParameter tagegeldAutomatikParameter,
            Func<bool> keinTagegeldErfassen,
            Func<bool> löschenErlaubt,
            Action<DateTime, int> openNebenkosten,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Tagebuch)] IGBZugriffsrecht zugriffsrecht) : base(tageStammController, userCommunicator, zugriffsrecht)
        {
            AutoExchangeDataSourceFromController = false;

            this.löschenErlaubt = löschenErlaubt;
            this.openNebenkosten = openNebenkosten;
            this.keinTagegeldErfassen = keinTagegeldErfassen;
            tagebuchParameter = tagegeldAutomatikParameter;
            this.österreichTagegeldBehavior = österreichTagegeldBehavior;
            this.tageStammController = tageStammController;
            this.allowMitarbeiterChanging = allowMitarbeiterChanging;
            this.geobüroParameter = geobüroParameter;

            this.tagezeileController = tagezeileController;

            tagezeileController.ViewModel = this;
            tageStammController.ViewModel = this;
            
            // RecalcTagegeldCommand passes true to SetTagegeld, while Load and the time handler
            // call it without an argument.
            WiederholenCommand = new DefaultCommand(o => EingabeWiederholen(), o => CanWiederholen());
            NebenkostenCommand = new DefaultCommand<ITagezeileNodeItem>(OpenNebenkosten, CanOpenNebenkosten);
            RecalcTagegeldCommand = new DefaultCommand(o => tageStammController.SetTagegeld(true));

            // The guard gets a check and a fallback. The check accepts any id when changing
            // employees is allowed and otherwise only null. The fallback is the parameters' own
            // MitarbeiterID. TryChangingMitarbeiterId applies the guard on every id change.
            selectMitarbeiterBehavior = new SetValueGuardBehavior<int?>(id => allowMitarbeiterChanging.Invoke() || !id.HasValue,
            () => geobüroParameter.MitarbeiterID);

            // Per-diem results from the behavior are written straight into TagestammWerte, which
            // Load attaches to the current header record.
            this.österreichTagegeldBehavior.SetSteuerfrei += value => TagestammWerte.SteuerFrei = value;
            this.österreichTagegeldBehavior.SetSteuerpflichtig += value => TagestammWerte.SteuerPflichtig = value;

            TagestammWerte.PropertyChanged += Tagestammwerte_PropertyChanged;

            // Goes through the private setter, so AllowNachtarbeit is notified as well.
            AllowUhrzeitErfassung = tagebuchParameter.TagezeileUhrzeit;

            // Any data change in the header or row table re-evaluates SaveCommand. Load suspends
            // both triggers while it loads.
            dataTableTagestammChangedTrigger = new DataTableChangedTrigger((DataTable)Controller.DataTableRepository.DataSource);
            dataTableTagestammChangedTrigger.DataChanged += () => SaveCommand.RaiseCanExecuteChanged();

            dataTableTagezeileChangedTrigger = new DataTableChangedTrigger(this.tagezeileController.DataTableRepository.DataTable);
            dataTableTagezeileChangedTrigger.DataChanged += () => SaveCommand.RaiseCanExecuteChanged();

            // Tagezeilen - controller müssen per event gespeichert werden
            this.tageStammController.Saving += (_, __) => this.tagezeileController.Save();
        }

        /// <summary>
        /// Only replaces the Lazy. The controller is asked when HiddenTätigkeitsarten is first
        /// read.
        /// </summary>
        private void RefreshHiddenTätigkeitsarten()
        {
            hiddenTätigkeitsarten = new Lazy<List<int>>(() =>
            {
                var auftragId = SelectedTagezeile?.AuftragId;
                if (!auftragId.HasValue)
                    return null;

                return tagezeileController.GetHiddenTätigkeitsartenFor(auftragId.Value);
            });
        }

        private void RefreshHiddenMitarbeitergruppen()
        {
            hiddenMitarbeitergruppen = new Lazy<List<int>>(() =>
            {
                var auftragId = SelectedTagezeile?.AuftragId;
                if (!auftragId.HasValue)
                    return null;

                return tagezeileController.GetHiddenMitarbeitergruppenFor(auftragId.Value);
            });
        }

        /// <summary>
        /// With no selected row or no AuftragId the info becomes an empty string; otherwise the row
        /// controller supplies it for the row's AuftragId.
        /// </summary>
        private void RefreshAuftragInfo()
        {
            if (SelectedTagezeile?.AuftragId == null)
            {
                AuftragInfo = string.Empty;
                return;
            }
            AuftragInfo = tagezeileController.GetAuftragsInfoFor(SelectedTagezeile?.AuftragId);
        }

        private string auftragInfo;

        public string AuftragInfo
        {
            get => auftragInfo;
            private set
            {
                if (string.Equals(auftragInfo, value, StringComparison.Ordinal))
                    return;

                var before = AuftragInfo;
                auftragInfo = value;
                var after = AuftragInfo;
                OnPropertyChanged(nameof(AuftragInfo), before, after);
            }
        }

        /// <summary>
        /// Created once and reattached to the current header record on each Load. Changes to its
        /// Abfahrt and Rückkehr are handled in Tagestammwerte_PropertyChanged.
        /// </summary>
        public TagestammWerte TagestammWerte { get; } = new TagestammWerte();

        private DataTableChangedTrigger dataTableTagestammChangedTrigger;
        private DataTableChangedTrigger dataTableTagezeileChangedTrigger;
        private bool disposedValue;
        private ÖsterreichTagegeldBehavior österreichTagegeldBehavior;
        private readonly GBTagezeileController tagezeileController;
        private readonly ITagebuchParameter tagebuchParameter;
        private readonly Func<bool> keinTagegeldErfassen;
        private readonly Action<DateTime, int> openNebenkosten;
        private readonly Func<bool> löschenErlaubt;
        private readonly GBTagestammController tageStammController;
        private readonly Func<bool> allowMitarbeiterChanging;
        private readonly IGEObüroParameter geobüroParameter;
        private readonly SetValueGuardBehavior<int?> selectMitarbeiterBehavior;

        /// <summary>
        /// Rows are rejected through the row controller's repository after the header, so both are
        /// undone together.
        /// </summary>
        protected override void RejectChanges()
        {
            base.RejectChanges();

            tagezeileController.Repository.RejectChanges();
        }

        /// <summary>
        /// The base deletes the header first, then the row controller deletes the rows.
        /// </summary>
        protected override void Delete(object o)
        {
            base.Delete(o);
            tagezeileController.Delete();
        }
        protected override bool CanPreview(object o)
        {
            return base.CanPreview(o) && UseGbControl();
        }

        private bool UseGbControl()
        {
            return false;
        }

        protected override bool CanPrint(object o)
        {
            return base.CanPrint(o) && UseGbControl();
        }
        /// <summary>
        /// Repeating needs a day that is not evaluated and inputs cached by an earlier VerifyInputs
        /// in either controller. Save uses the same check before filling a range.
        /// </summary>
        private bool CanWiederholen()
        {
            return !IsAusgewertet
                && (tageStammController.ExistCachedData() || tagezeileController.ExistCachedData());
        }

        /// <summary>
        /// Datum is assigned after the DatumBis limits and before MitarbeiterId. The employee from
        /// the parameters is taken only when its id is above zero.
        /// </summary>
        public override void InitAfterBinding()
        {
            base.InitAfterBinding();
            DenyMitarbeiterChanging = !allowMitarbeiterChanging.Invoke();
            DatumBisMaxValue = new DateTime(2100, 1, 1);
            DatumBisMinValue = minDate;
            Datum = DateTime.Today;
            if (geobüroParameter.MitarbeiterID > 0)
                MitarbeiterId = geobüroParameter.MitarbeiterID;
        }

        /// <summary>
        /// Ignored under NoLoading. RecalcTageWert sets NoLoading while writing the corrected time
        /// back, so that write does not re-enter this handler. Changes to Abfahrt or Rückkehr
        /// recompute the per-diem even when the value is cleared to null.
        /// </summary>
        private void Tagestammwerte_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (NoLoading)
                return;

            switch (e.PropertyName)
            {
                case nameof(TagestammWerte.Abfahrt):
                    if (TagestammWerte.Abfahrt.HasValue)
                        RecalcTageWert(TagestammWerte.Abfahrt.Value, dateTime => TagestammWerte.Abfahrt = dateTime);
                    tageStammController.SetTagegeld();
                    break;
                case nameof(TagestammWerte.Rückkehr):
                    if (TagestammWerte.Rückkehr.HasValue)
                        RecalcTageWert(TagestammWerte.Rückkehr.Value, dateTime => TagestammWerte.Rückkehr = dateTime);
                    tageStammController.SetTagegeld();
                    break;
            }

            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Keeps the time of day of the entered value and replaces its date with Datum's date; a
        /// value with time 07:30 becomes Datum at 07:30. Requires Datum to be set.
        /// </summary>
        private void RecalcTageWert(DateTime timeValue, Action<DateTime> onSetValue)
        {
            // TimeSetter event muss abgeschalten sein
            try
            {
                NoLoading = true;

                // Datum nimmt das aktuelle Datum und kopiert die Zeit aus dem neuen Wert
                var dateTime = TimeConverter.ToDateTime(Datum.Value.Date, timeValue.TimeOfDay);
                onSetValue?.Invoke(dateTime);
            }
            finally
            {
                NoLoading = false;
            }
        }

        /// <summary>
        /// Rows are inserted from the cache before the header values.
        /// </summary>
        private void EingabeWiederholen()
        {
            tagezeileController.InsertCachedInputs();
            tageStammController.InsertCachedInputs();
        }

        /// <summary>
        /// Moves the loaded day back by one; NextNavigation moves it forward by one.
        /// </summary>
        protected override void PrevNavigation(int o)
        {
            base.PrevNavigation(o);
            ChangeDate(-1);
        }

        protected override void NextNavigation(int o)
        {
            base.NextNavigation(o);
            ChangeDate();
        }

        /// <summary>
        /// If assigning the new date throws CancelException, the previous Datum is put back with
        /// NoLoading on, and NoLoading then gets its prior value back rather than false. With no
        /// Datum, both directions jump to today.
        /// </summary>
        private void ChangeDate(int days = 1)
        {
            var before = Datum;
            try
            {
                if (before.HasValue)
                    Datum = before.Value.AddDays(days);
                else
                    Datum = DateTime.Today;
            }
            catch (CancelException)
            {
                var saved = NoLoading;
                try
                {
                    NoLoading = true;
                    Datum = before;
                }
                finally
                {
                    NoLoading = saved;
                }
            }
        }

        /// <summary>
        /// When the base refuses, saving is still allowed for a new selected row if
        /// IsSpeichernErlaubt holds. When the base allows it, the result is true whatever the row.
        /// </summary>
        protected override bool CanSave(object o)
        {
            if (!base.CanSave(o))
                return IsSpeichernErlaubt() && (SelectedTagezeile?.IsNew() == true);

            return true;
        }
        /// <summary>
        /// The checks run in order. A set DatumBis rejects with a message first. Next the delete
        /// callback is asked, and an evaluated day rejects with a message. The result is true only
        /// when deletion is allowed and the day is not evaluated.
        /// </summary>
        protected override bool CanDelete(object o)
        {
            if (DatumBis.HasValue)
            {
                userCommunicator.Value.Error("Tagebuch löschen", "Das Feld 'Datum bis' muss leer sein!");
                return false;
            }

            var löschenErlaubt = this.löschenErlaubt.Invoke();
            if (löschenErlaubt && IsAusgewertet)
                userCommunicator.Value.Error("Tagebuch löschen", "Ausgewertete Tagebücher können nicht gelöscht werden.");

            return löschenErlaubt && !IsAusgewertet;
        }
        /// <summary>
        /// Besides the base check, loading needs both an employee and a date. Load(int?, DateTime?)
        /// relies on this when it first clears MitarbeiterId.
        /// </summary>
        protected override bool CanLoad(int o)
        {
            if (base.CanLoad(o))
                return MitarbeiterId.HasValue && Datum.HasValue;

            return false;
        }

        protected override void Load(object tagestammId)
        {
            // Behavior für Österreich Tagegeld mit GUI zusammenbringen
            österreichTagegeldBehavior.BeginUpdate();
            // The triggers stay suspended until the rows are loaded, so loading alone does not
            // refresh SaveCommand. EndUpdate runs in finally even when loading fails.
            dataTableTagestammChangedTrigger.BeginUpdate();
            dataTableTagezeileChangedTrigger.BeginUpdate();
            try
            {
                // An id of -1 or a non-int argument skips SetBy, so the current MitarbeiterId and
                // Datum stay. Otherwise they are first taken from the stored header.
                if (tagestammId is int datensatzId
                    && datensatzId != -1)
                    SetBy(datensatzId);

                base.Load(tagestammId);

                // TagestammWerte is bound to the header item from the base load, before the rows
                // are loaded.
                TagestammWerte.Attach(tageStammController.Item);

                tagezeileController.Load();

                // muss jetzt kommen, da der belegte Datensatz in der gesetzt wird
                österreichTagegeldBehavior.Init(tagezeileController.DataTableRepository.DataTable);
            }
            finally
            {
                österreichTagegeldBehavior.EndUpdate();
                dataTableTagestammChangedTrigger.EndUpdate();
                dataTableTagezeileChangedTrigger.EndUpdate();
            }

            // The flags build on each other. An evaluated day makes all three read-only. An open
            // day with active per-diem automation locks only Abfahrt/Rückkehr and the tax fields.
            // keinTagegeldErfassen alone locks only the tax fields.
            var ausgewertet = tageStammController.IsAusgewertet();
            ReadOnly = ausgewertet;
            // automatische Tagegeld Berechnung
            AbfahrtRückkehrReadOnly = ReadOnly || IsTagegeldAutomatikAktiv;
            TGsteuerReadOnly = AbfahrtRückkehrReadOnly || keinTagegeldErfassen.Invoke();
            // The per-diem is computed only for a new header that is not read-only.
            if (!ReadOnly && tageStammController.IsNew())
                tageStammController.SetTagegeld();

            // All four commands depend on the loaded state, so they are re-evaluated last.
            NebenkostenCommand.RaiseCanExecuteChanged();
            WiederholenCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs under NoLoading, which TryChangingDatum reads to skip its DataWasLoaded check. Null
        /// values in the record leave the current ones, and Datum is cut to its date part.
        /// </summary>
        private void SetBy(int id)
        {
            try
            {
                NoLoading = true;
                var tageStammWerte = tageStammController.Get(id);
                if (tageStammWerte.mitarbeiterId != null)
                    MitarbeiterId = tageStammWerte.mitarbeiterId;
                if (tageStammWerte.datum != null)
                    Datum = tageStammWerte.datum.GetValueOrDefault().Date;
            }
            finally
            {
                NoLoading = false;
            }
        }
        /// <summary>
        /// Rows are verified first. Outside BatchMode the header and rows are cached for
        /// WiederholenCommand. During a batch the first day's cache is kept, so every following day
        /// repeats the same inputs.
        /// </summary>
        protected override void VerifyInputs(object o)
        {
            tagezeileController.VerifyInputs();
            if (!BatchMode)
            {
                tageStammController.CacheData();
                tagezeileController.CacheData();
            }
            WiederholenCommand.RaiseCanExecuteChanged();
            base.VerifyInputs(o);
        }

        /// <summary>
        /// After the normal save, if DatumBis is set and WiederholenCommand is enabled, each
        /// following day up to DatumBis is loaded, filled from the cache and saved. Days that
        /// already have data, or whose target hours are zero or less, are skipped. count starts at
        /// 1 for the day saved first. Example: Datum three days before DatumBis with one day
        /// already filled gives two new saves and a count of 3.
        /// </summary>
        protected override void Save(object o)
        {
            base.Save(o);
            if (DatumBis.HasValue && WiederholenCommand.CanExecute(null))
            {
                try
                {
                    BatchMode = true;
                    var count = 1;
                    // end is read before the loop because each Datum assignment clears DatumBis in
                    // TryChangingDatum.
                    var end = DatumBis.Value;
                    for (var date = Datum.Value.AddDays(1); date <= end; date = date.AddDays(1))
                    {
                        // Assigning Datum loads that day for the current employee through
                        // TryChangingDatum.
                        Datum = date;
                        if (tagezeileController.ExistData())
                        {
                            userCommunicator.Value.Info("Tagebuch", $"Tagebuch am {date.ToShortDateString()} ist schon vorhanden");
                            continue;
                        }

                        var sollStunden = tageStammController.GetSollStd();
                        if (sollStunden <= 0)
                            continue;

                        EingabeWiederholen();
                        // Only a single repeated row is adjusted. Activity ids below 4 or equal to
                        // 5 get the target hours as hours worked, and also as billable hours when
                        // the row has an order.
                        if (tagezeileController.Items.Count == 1)
                        {
                            var item = tagezeileController.Items[0];

                            // bei Krankheit wird die Soll-Stundenzahl auch für geleistet zuerst eingetragen
                            if (item.TätigkeitsartId < 4
                                || item.TätigkeitsartId == 5)
                            {
                                item.StundenGeleistet = sollStunden; // wird später noch umgerechnet

                                if (item.AuftragId != null)
                                    item.StundenAbzurechnen = sollStunden;
                            }
                        }

                        base.Save(o);

                        count++;
                    }

                    userCommunicator.Value.Info("Tagebuch", $"{count} Tageszettel für Mitarbeiter {tageStammController.GetMitarbeiterName()} erzeugt");

                }
                finally
                {
                    // BatchMode is reset in finally, so caching resumes even when a save inside
                    // the loop fails.
                    BatchMode = false;
                }
            }
        }

        /// <summary>
        /// Clearing MitarbeiterId first makes the final assignment a real change even for the same
        /// id, so the setter's equality check does not skip it. The explicit LoadCommand.Execute
        /// then loads the new date.
        /// </summary>
        public void Load(int? mitarbeiterId, DateTime? date)
        {
            // immer triggern selbst wenn sich nichts verändert hat
            MitarbeiterId = null;
            Datum = date;
            MitarbeiterId = mitarbeiterId;
            LoadCommand.Execute();
        }

        #region TageszeilenNebenkosten
        /// <summary>
        /// Enabled only for a row with both Datum and AuftragId; OpenNebenkosten then reads both
        /// with .Value.
        /// </summary>
        private bool CanOpenNebenkosten(ITagezeileNodeItem item)
        {
            return item?.Datum != null && item.AuftragId != null;
        }

        private void OpenNebenkosten(ITagezeileNodeItem item)
        {
            openNebenkosten.Invoke(item.Datum.Value, item.AuftragId.Value);
        }
        #endregion

        #region Property Set logic
        /// <summary>
        /// Every property setter here ends in this method. Changes to Datum and MitarbeiterId pass
        /// through their Try methods and reach the base notification only if the change stuck. A
        /// rolled-back change is not reported, although the reassignment that rolls it back is
        /// notified on its own. DataSource changes are also reported as Items.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            bool valueWasSet = true;
            switch (propertyName)
            {
                case nameof(SelectedTagezeile):
                    SetSelectedTagezeile(before, after);
                    break;

                case nameof(DataSource):
                    OnPropertyChanged(nameof(Items), before, after);
                    break;

                case nameof(Datum):
                    valueWasSet = TryChangingDatum(before);
                    break;

                case nameof(MitarbeiterId):
                    valueWasSet = TryChangingMitarbeiterId(before);
                    break;
            }
            if (valueWasSet)
                base.OnPropertyChanged(propertyName, before, after);
        }

        /// <summary>
        /// If the guard returns a different id than the one set, that id is assigned, which
        /// re-enters this method and loads there. If the ids are equal, the data are loaded
        /// directly. A CancelException puts the previous id back under NoLoading and returns false.
        /// </summary>
        private bool TryChangingMitarbeiterId(object before)
        {
            try
            {
                var checkedMitarbeiteId = selectMitarbeiterBehavior.Get(MitarbeiterId);

                // normaler SetValue mit Fehler wird der Wert auf alten Wert gesetzt
                // hier wird der Wert auf den neuen Wert gesetzt
                if (checkedMitarbeiteId != MitarbeiterId)
                    MitarbeiterId = checkedMitarbeiteId;
                else
                    LoadCommand.Execute();

                return true;
            }
            catch (CancelException)
            {
                try
                {
                    NoLoading = true;
                    MitarbeiterId = before as int?;
                }
                finally
                {
                    NoLoading = false;
                }
            }

            return false;
        }

        /// <summary>
        /// Loads for the new date. When employee and date are both set and NoLoading is off, a date
        /// the row controller does not report as active cancels the change. A kept date clears
        /// DatumBis and moves its minimum to the day after Datum.
        /// </summary>
        private bool TryChangingDatum(object before)
        {
            try
            {
                LoadCommand.Execute();

                if (MitarbeiterId.HasValue && Datum.HasValue && !IsLoading())
                {
                    if (!DataWasLoaded())
                        throw new CancelException();
                }

                if (Datum.HasValue)
                {
                    DatumBisMinValue = minDate;
                    DatumBis = null;
                    DatumBisMinValue = Datum.Value.AddDays(1);
                }
                return true;
            }
            catch (CancelException)
            {
                try
                {
                    NoLoading = true;
                    Datum = before as DateTime?;
                }
                finally
                {
                    NoLoading = false;
                }
            }

            return false;
        }

        /// <summary>
        /// Asks the row controller whether Datum is its active date.
        /// </summary>
        private bool DataWasLoaded()
        {
            return tagezeileController.IsActiveDatum(Datum.Value);
        }

        private bool IsLoading()
        {
            return NoLoading;
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old row to the new one, so only the
        /// selected row can trigger refreshes. A null side is skipped.
        /// </summary>
        private void SetSelectedTagezeile(object before, object after)
        {
            if (before is INotifyPropertyChanged bindingBefore)
                bindingBefore.PropertyChanged -= SelectedTagezeile_PropertyChanged;

            if (after is INotifyPropertyChanged bindingAfter)
                bindingAfter.PropertyChanged += SelectedTagezeile_PropertyChanged;
        }

        /// <summary>
        /// An AuftragId change on the selected row refreshes the hidden lists and AuftragInfo, just
        /// as a new selection would.
        /// </summary>
        private void SelectedTagezeile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ITagezeileNodeItem.AuftragId))
                OnSelectedTagezeileChanged();
        }
        #endregion
    }
}
