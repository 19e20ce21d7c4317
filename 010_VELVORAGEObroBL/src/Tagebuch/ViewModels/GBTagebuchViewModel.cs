/*
 * Drives a daily diary screen for one employee (MitarbeiterId) on one day (Datum), with the
 * loading, saving and data work handed to TagebuchController and the base view model. Assigning
 * Datum or MitarbeiterId goes through the overridden OnPropertyChanged. That path runs LoadCommand
 * and, on CancelException, puts back the previous value under NoLoading, so listeners never see
 * the rejected value. Save stores the current day and, when DatumBis is set, repeats the cached
 * inputs for each later day up to DatumBis. Departure and return times in TagestammWerte are moved
 * onto Datum's day, and daily allowance is recalculated whenever they change.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core;
using VELVORA.Core.Behaviors;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.BL.Behaviors;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using VELVORA.GEObüro.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.BL.Tagebuch.ViewModels
{
    public class GBTagebuchViewModel : GBObjektViewModel, ITagezeileViewModel
    {
        /// <summary>
        /// Queried by InitAfterBinding to set DenyMitarbeiterChanging and by the guard predicate
        /// built in the constructor.
        /// </summary>
        private readonly Func<bool> allowMitarbeiterChanging;
        private readonly IGEObüroParameter geobüroParameter;
        /// <summary>
        /// Consulted in TryChangingMitarbeiterId; when its Get returns a different id than the one
        /// just set, that id is assigned instead.
        /// </summary>
        private readonly SetValueGuardBehavior<int?> selectMitarbeiterBehavior;
        private bool batchMode;
        private ITagezeileNodeItem selectedTagezeile;
        /// <summary>
        /// Replaced by a new Lazy on each selection or AuftragId change, so the controller query
        /// runs only when the list is first read afterwards; null until the first selection change.
        /// </summary>
        private Lazy<List<int>> hiddenTätigkeitsarten;
        private Lazy<List<int>> hiddenMitarbeitergruppen;
        private int? mitarbeiterId;
        private DateTime? datum;
        private DateTime? datumBis;
        private DateTime datumBisMinValue;
        private DateTime datumBisMaxValue;
        private string gesamtstundenFehler;
        private bool isAusgewertet;
        private bool allowUhrzeitErfassung;
        private bool denyMitarbeiterChanging;
        private bool abfahrtRückkehrReadOnly;
        private bool tgsteuerReadOnly;
        private bool readOnly;
        private float sollStunden;
        private TagebuchController tagebuchController;
        private string auftragInfo;
        private ÖsterreichTagegeldBehavior österreichTagegeldBehavior;
        private readonly ITagebuchParameter tagebuchParameter;
        private readonly Func<bool> keinTagegeldErfassen;
        private readonly Action<DateTime, int> openNebenkosten;
        private readonly Func<bool> löschenErlaubt;

        /// <summary>
        /// True only while Save runs its repeat loop; the finally block there always resets it.
        /// </summary>
        public bool BatchMode
        {
            get => batchMode;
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
            get => selectedTagezeile;
            set
            {
                // Each setter below skips equal values and then passes the old and new values to
                // the overridden OnPropertyChanged, which may refuse to forward them to the base.
                if (Equals(SelectedTagezeile, value))
                    return;

                var before = SelectedTagezeile;
                selectedTagezeile = value;
                // Runs before the notification, so AuftragInfo and the hidden lists already match
                // the new row when listeners react.
                OnSelectedTagezeileChanged();
                var after = SelectedTagezeile;
                OnPropertyChanged(nameof(SelectedTagezeile), before, after);
            }
        }

        /// <summary>
        /// Also runs when the AuftragId of the selected row itself changes, through
        /// SelectedTagezeile_PropertyChanged.
        /// </summary>
        private void OnSelectedTagezeileChanged()
        {
            RefreshHiddenTätigkeitsarten();
            RefreshHiddenMitarbeitergruppen();
            RefreshAuftragInfo();

            // CanSave depends on whether the selected row is new, so the command state must be
            // re-evaluated.
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Null before any selection change or when the selected row has no Auftrag.
        /// </summary>
        public List<int> HiddenTätigkeitsarten => hiddenTätigkeitsarten?.Value;

        public List<int> HiddenMitarbeitergruppen => hiddenMitarbeitergruppen?.Value;

        public DefaultCommand WiederholenCommand { get; }

        public DefaultCommand RecalcTagegeldCommand { get; }

        public DefaultCommand<ITagezeileNodeItem> NebenkostenCommand { get; }

        /// <summary>
        /// Null unless DataSource is a BindingList of this item type; DataSource notifications are
        /// re-raised under this name.
        /// </summary>
        public BindingList<ITagezeileNodeItem> Items => DataSource as BindingList<ITagezeileNodeItem>;

        /// <summary>
        /// A change here triggers the guard and a load in TryChangingMitarbeiterId and can be
        /// reverted to the previous id.
        /// </summary>
        public int? MitarbeiterId
        {
            get => mitarbeiterId;
            set
            {
                if (Nullable.Equals(mitarbeiterId, value))
                    return;

                var before = MitarbeiterId;
                mitarbeiterId = value;
                var after = MitarbeiterId;
                OnPropertyChanged(nameof(MitarbeiterId), before, after);
            }
        }

        /// <summary>
        /// A change here loads the day in TryChangingDatum, clears DatumBis and can be reverted to
        /// the previous day.
        /// </summary>
        public DateTime? Datum
        {
            get => datum;
            set
            {
                if (Nullable.Equals(datum, value))
                    return;

                var before = Datum;
                datum = value;
                var after = Datum;
                OnPropertyChanged(nameof(Datum), before, after);
            }
        }

        /// <summary>
        /// Last day of the range Save fills; must be null for Delete and is cleared on every Datum
        /// change.
        /// </summary>
        public DateTime? DatumBis
        {
            get => datumBis;
            set
            {
                if (Nullable.Equals(datumBis, value))
                    return;

                var before = DatumBis;
                datumBis = value;
                var after = DatumBis;
                OnPropertyChanged(nameof(DatumBis), before, after);
            }
        }

        /// <summary>
        /// Kept at the day after Datum by TryChangingDatum, so the range end cannot precede or
        /// equal the start.
        /// </summary>
        public DateTime DatumBisMinValue
        {
            get => datumBisMinValue;
            private set
            {
                if (DateTime.Equals(datumBisMinValue, value))
                    return;

                var before = DatumBisMinValue;
                datumBisMinValue = value;
                var after = DatumBisMinValue;
                OnPropertyChanged(nameof(DatumBisMinValue), before, after);
            }
        }

        public DateTime DatumBisMaxValue
        {
            get => datumBisMaxValue;
            private set
            {
                if (DateTime.Equals(datumBisMaxValue, value))
                    return;

                var before = DatumBisMaxValue;
                datumBisMaxValue = value;
                var after = DatumBisMaxValue;
                OnPropertyChanged(nameof(DatumBisMaxValue), before, after);
            }
        }

        public float Gesamtstunden
        {
            get { return tagebuchController.GesamtStunden; }
        }

        /// <summary>
        /// Compared ordinally, so a change in letter case still raises a notification.
        /// </summary>
        public string GesamtstundenFehler
        {
            get => gesamtstundenFehler;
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

        public float Überstunden
        {
            get { return tagebuchController.Überstunden; }
        }

        public float GesamtstundenAbzurechnen
        {
            get { return tagebuchController.GesamtStundenAbzurechnen; }
        }

        /// <summary>
        /// Blocks repeating and deleting; Load sets ReadOnly from the controller, not from this
        /// property.
        /// </summary>
        public bool IsAusgewertet
        {
            get => isAusgewertet;
            set
            {
                if (isAusgewertet== value)
                    return;

                var before = IsAusgewertet;
                isAusgewertet = value;
                var after = IsAusgewertet;
                OnPropertyChanged(nameof(IsAusgewertet), before, after);
            }
        }
        /// <summary>
        /// Taken once in the constructor from the diary parameters.
        /// </summary>
        public bool AllowUhrzeitErfassung
        {
            get => allowUhrzeitErfassung;
            private set
            {
                if (allowUhrzeitErfassung == value)
                    return;

                var before = AllowUhrzeitErfassung;
                allowUhrzeitErfassung = value;
                var after = AllowUhrzeitErfassung;
                OnPropertyChanged(nameof(AllowUhrzeitErfassung), before, after);
            }
        }

        public bool DenyMitarbeiterChanging
        {
            get => denyMitarbeiterChanging;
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
        /// Set in Load: read-only when the day is evaluated or the allowance automation is active.
        /// </summary>
        public bool AbfahrtRückkehrReadOnly
        {
            get => abfahrtRückkehrReadOnly;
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

        /// <summary>
        /// Set in Load as a cascade, e.g. not evaluated but automation on gives ReadOnly false,
        /// this and AbfahrtRückkehrReadOnly true.
        /// </summary>
        public bool TGsteuerReadOnly
        {
            get => tgsteuerReadOnly;
            private set
            {
                if (tgsteuerReadOnly == value)
                    return;

                var before = TGsteuerReadOnly;
                tgsteuerReadOnly = value;
                var after = TGsteuerReadOnly;
                OnPropertyChanged(nameof(TGsteuerReadOnly), before, after);
            }
        }

        public bool ReadOnly
        {
            get => readOnly;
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

        public float SollStunden
        {
            get => sollStunden;
            internal set
            {
                if (sollStunden == value)
                    return;

                var before = SollStunden;
                sollStunden = value;
                var after = SollStunden;
                // Raised under the interface member's full name as well as the simple name, so
                // bindings through either name are updated.
                OnPropertyChanged("VELVORA.GEObüro.BL.ViewModel.ITagezeileViewModel.SollStunden", before, after);
                OnPropertyChanged(nameof(SollStunden), before, after);
            }
        }

        /// <summary>
        /// Each of these reads the controller or the parameters again on every access.
        /// </summary>
        public bool ShowUhrzeit => tagebuchController.ShowUhrzeit();
        public bool IsTagegeldAutomatikAktiv => tagebuchParameter.IsTagegeldAutomatikAktiv();
        public bool AuftragsMitarbeiterstundenTrennen => tagebuchParameter.AuftragsMitarbeiterstundenTrennen;

        /// <summary>
        /// Lower bound that TryChangingDatum briefly restores before clearing DatumBis.
        /// </summary>
        private readonly DateTime minDate = new DateTime(1900, 1, 1);

        public TagestammWerte TagestammWerte { get; } = new TagestammWerte();

        /// <summary>
        /// While updating, CanLoad returns false; Load(int?, DateTime?) uses this to suppress the
        /// loads its own assignments would trigger.
        /// </summary>
        private UpdateController noLoadUpdateController = new UpdateController();

        public GBTagebuchViewModel(TagebuchController tagebuchController, Func<bool> allowMitarbeiterChanging, IGEObüroParameter geobüroParameter, ÖsterreichTagegeldBehavior österreichTagegeldBehavior, ITagebuchParameter tagegeldAutomatikParameter, Func<bool> keinTagegeldErfassen, Func<bool> löschenErlaubt, Action<DateTime, int> openNebenkosten, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.Tagebuch)] IGBZugriffsrecht zugriffsrecht) : base(tagebuchController, userCommunicator, zugriffsrecht)
        {
            this.tagebuchController = tagebuchController;
            // Gives the controller a back-reference before any command or event is wired.
            this.tagebuchController.SetViewModel(this);

            AutoExchangeDataSourceFromController = false;

            this.löschenErlaubt = löschenErlaubt;
            this.openNebenkosten = openNebenkosten;

            this.keinTagegeldErfassen = keinTagegeldErfassen;

            this.tagebuchParameter = tagegeldAutomatikParameter;
            this.österreichTagegeldBehavior = österreichTagegeldBehavior;

            this.allowMitarbeiterChanging = allowMitarbeiterChanging;
            this.geobüroParameter = geobüroParameter;

            WiederholenCommand = new DefaultCommand(o => EingabeWiederholen(), o => CanWiederholen());
            NebenkostenCommand = new DefaultCommand<ITagezeileNodeItem>(OpenNebenkosten, CanOpenNebenkosten);
            // Passes true to SetTagegeld, unlike the parameterless calls made on time changes and
            // in Load.
            RecalcTagegeldCommand = new DefaultCommand(o => tagebuchController.SetTagegeld(true));
            // Predicate accepts an id when changing the employee is allowed or the id is null; the
            // second function supplies the configured employee id.
            selectMitarbeiterBehavior = new SetValueGuardBehavior<int?>(id => allowMitarbeiterChanging() || !id.HasValue, () => geobüroParameter.MitarbeiterID);



            // Allowance amounts pushed into TagestammWerte reach Tagestammwerte_PropertyChanged,
            // but only refresh the save command there.
            österreichTagegeldBehavior.SetSteuerfrei += value => TagestammWerte.SteuerFrei = value;
            österreichTagegeldBehavior.SetSteuerpflichtig += value => TagestammWerte.SteuerPflichtig = value;
            TagestammWerte.PropertyChanged += Tagestammwerte_PropertyChanged;

            AllowUhrzeitErfassung = tagebuchParameter.TagezeileUhrzeit;
            // After each executed load the controller builds its data table trigger.
            LoadCommand.Executed += LoadCommand_Executed_CreateDataTableTrigger;
        }


        private void LoadCommand_Executed_CreateDataTableTrigger(object sender, EventArgs e)
        {
            tagebuchController.CreateDataTableTrigger();
        }

        private void RefreshHiddenTätigkeitsarten()
        {
            hiddenTätigkeitsarten = new Lazy<List<int>>(() =>
            {
                // SelectedTagezeile is read when Value is first evaluated, not when the Lazy is
                // created.
                int? auftragId = SelectedTagezeile?.AuftragId;
                if (auftragId == null)
                    return null;

                return tagebuchController.GetHiddenTätigkeitsartenFor(auftragId.Value);
            });
        }

        private void RefreshHiddenMitarbeitergruppen()
        {
            hiddenMitarbeitergruppen = new Lazy<List<int>>(() =>
            {
                int? auftragId = SelectedTagezeile?.AuftragId;
                if (auftragId == null)
                    return null;

                return tagebuchController.GetHiddenMitarbeitergruppenFor(auftragId.Value);
            });
        }

        private void RefreshAuftragInfo()
        {
            // Yields an empty string, not null, when no row or no Auftrag is selected.
            if (SelectedTagezeile?.AuftragId == null)
                AuftragInfo = string.Empty;
            else
                AuftragInfo = tagebuchController.GetAuftragsInfoFor(SelectedTagezeile.AuftragId);
        }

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

        IDefaultCommand ITagezeileViewModel.SaveCommand => SaveCommand;

        /// <summary>
        /// Setting through the interface writes the field via SollStunden, which already raises
        /// both notifications, then raises the interface-named one again.
        /// </summary>
        float ITagezeileViewModel.SollStunden 
        { 
            get => SollStunden; 
            set
            {
                if (SollStunden == value)
                    return;

                var before = SollStunden;
                SollStunden = value;
                var after = SollStunden;
                OnPropertyChanged("VELVORA.GEObüro.BL.ViewModel.ITagezeileViewModel.SollStunden", before, after);
            }
        }

        /// <summary>
        /// Refuses deletion while a range end is set by throwing with a user message; afterwards
        /// the cleared selection also detaches the old row's handler.
        /// </summary>
        protected override void Delete(object o)
        {
            if (DatumBis != null)
                throw new Exception("Das Feld 'Datum bis' muss leer sein!");

            base.Delete(o);

            SelectedTagezeile = null;
        }

        private bool CanWiederholen()
        {
            // Repeating needs an unevaluated day and cached inputs held by the controller.
            return !IsAusgewertet && tagebuchController.ExistCachedData();
        }

        public override void InitAfterBinding()
        {
            base.InitAfterBinding();
            // NoLoading makes TryChangingDatum skip its loaded-data check and makes the time
            // handler ignore changes while defaults are assigned.
            try
            {
                NoLoading = true;

                DenyMitarbeiterChanging = !allowMitarbeiterChanging();
                // The bounds are set before Datum, because assigning Datum then resets DatumBis
                // and moves the minimum to the day after today.
                DatumBisMaxValue = new DateTime(2100, 1, 1);
                DatumBisMinValue = minDate;
                Datum = DateTime.Today;
                // Without a configured employee id MitarbeiterId stays null, and CanLoad refuses
                // until one is chosen.
                if (geobüroParameter.MitarbeiterID > 0)
                {
                    MitarbeiterId = geobüroParameter.MitarbeiterID;
                }
            }
            finally
            {
                NoLoading = false;
            }
        }

        private void Tagestammwerte_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Returning early here keeps the write-back inside RecalcTageWert, which sets
            // NoLoading, from re-entering this handler.
            if (NoLoading)
                return;

            switch (e.PropertyName)
            {
                case nameof(TagestammWerte.Abfahrt):
                    if (TagestammWerte.Abfahrt.HasValue)
                        RecalcTageWert(TagestammWerte.Abfahrt.Value, date => TagestammWerte.Abfahrt = date);
                    tagebuchController.SetTagegeld();
                    break;
                case nameof(TagestammWerte.Rückkehr):
                    if (TagestammWerte.Rückkehr.HasValue)
                        RecalcTageWert(TagestammWerte.Rückkehr.Value, date => TagestammWerte.Rückkehr = date);
                    tagebuchController.SetTagegeld();
                    break;
            }

            // Raised for every TagestammWerte property, including the allowance amounts.
            SaveCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Requires Datum to have a value, since Datum.Value is read; combines Datum's date with
        /// timeValue's time of day through TimeConverter.ToDateTime.
        /// </summary>
        private void RecalcTageWert(DateTime timeValue, Action<DateTime> onSetValue)
        {
            try
            {
                NoLoading = true;
                DateTime result = TimeConverter.ToDateTime(Datum.Value.Date, timeValue.TimeOfDay);
                onSetValue?.Invoke(result);
            }
            finally
            {
                NoLoading = false;
            }
        }
        private void EingabeWiederholen()
        {
            tagebuchController.InsertCachedInputs();
        }
        protected override void PrevNavigation(int o)
        {
            base.PrevNavigation(o);
            // Moves Datum one day back after the base navigation; the forward case below moves one
            // day ahead.
            ChangeDate(-1);
        }
        protected override void NextNavigation(int o)
        {
            base.NextNavigation(o);
            ChangeDate();
        }
        /// <summary>
        /// A null Datum jumps to today instead of shifting.
        /// </summary>
        private void ChangeDate(int days = 1)
        {
            DateTime? priorDate = Datum;
            try
            {
                if (priorDate != null)
                    Datum = priorDate.Value.AddDays(days);
                else
                    Datum = DateTime.Today;
            }
            catch (CancelException)
            {
                // Keeps the caller's NoLoading state instead of forcing false, so nesting inside
                // another NoLoading block stays intact.
                bool noLoading = NoLoading;
                try
                {
                    NoLoading = true;
                    Datum = priorDate;
                }
                finally
                {
                    NoLoading = noLoading;
                }
            }
        }

        protected override bool CanSave(object o)
        {
            // When the base refuses, a new selected row may still be saved if saving is permitted
            // at all; any other row stays blocked.
            if (!base.CanSave(o))
            {
                if (!IsSpeichernErlaubt())
                    return false;

                // Mitarbeiter kann neuen DS speichern, auch wenn er sie nicht aendern darf
                if (SelectedTagezeile?.IsNew() == true)
                    return true;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Does not consult the base; needs a stored record, the deletion callback to allow it and
        /// an unevaluated day.
        /// </summary>
        protected override bool CanDelete(object o)
        {
            if (CurrentId < 1)
                return false;
            if (!löschenErlaubt())
                return false;
            if (IsAusgewertet == true)
                return false;
            return true;
        }

        protected override bool CanLoad(int o)
        {
            if (noLoadUpdateController.IsUpdating())
                return false;

            // Loading needs both an employee and a day, and is blocked during the batched
            // assignments of Load(int?, DateTime?).
            return base.CanLoad(o) && MitarbeiterId.HasValue && Datum.HasValue;
        }

        /// <summary>
        /// The parameter is the employee id passed by LoadByCommand; both update scopes wrap the
        /// base load and allowance setup and are closed in finally even on failure.
        /// </summary>
        protected override void Load(int mitarbeiterId)
        {
            österreichTagegeldBehavior.BeginUpdate();
            tagebuchController.BeginUpdate();
            try
            {
                base.Load(mitarbeiterId);
                österreichTagegeldBehavior.Init(tagebuchController.GetTagezeileDataTable());
            }
            finally
            {
                österreichTagegeldBehavior.EndUpdate();
                tagebuchController.EndUpdate();
            }


            bool isAusgewertet = tagebuchController.IsAusgewertet();

            ReadOnly = isAusgewertet;
            AbfahrtRückkehrReadOnly = ReadOnly || IsTagegeldAutomatikAktiv;
            TGsteuerReadOnly = AbfahrtRückkehrReadOnly || keinTagegeldErfassen() == true;
            // Allowance is computed automatically only for a new, editable day.
            if (!ReadOnly && tagebuchController.IsNew())
                tagebuchController.SetTagegeld();

            // All four command states depend on what was just loaded.
            NebenkostenCommand.RaiseCanExecuteChanged();
            WiederholenCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Assigns only the non-null values found for the given id, under NoLoading; the date is
        /// cut to its day part.
        /// </summary>
        public void SetBy(int tagestammId)
        {
            try
            {
                NoLoading = true;

                var (mitarbeitersnr, date) = tagebuchController.GetMitarbeiterUndDatum(tagestammId);
                if (mitarbeitersnr.HasValue)
                    MitarbeiterId = mitarbeitersnr;

                if (date.HasValue)
                    Datum = date?.Date;
            }
            finally
            {
                NoLoading = false;
            }
        }

        protected override void VerifyInputs(object o)
        {
            base.VerifyInputs(o);
            // Repeat availability can change with the inputs just checked.
            WiederholenCommand.RaiseCanExecuteChanged();
        }

        protected override void Save(object o)
        {
            // The current day is saved first; the loop below adds the later days.
            base.Save(o);

            if (DatumBis != null && WiederholenCommand.CanExecute ( null))
            {
                try
                {
                    BatchMode = true;

                    int counter = 1;
                    // Copied before the loop because each Datum assignment clears DatumBis in
                    // TryChangingDatum.
                    var lastDate = DatumBis.Value;
                    for (var workingDate = Datum.Value.AddDays(1); workingDate <= lastDate; workingDate = workingDate.AddDays(1))
                    {
                        // Assigning Datum loads that day before the checks below.
                        Datum = workingDate;
                        if (tagebuchController.ExistsTagezeilen())
                        {
                            userCommunicator.Value.Info("Tagebuch", $"Tagebuch am {workingDate.ToShortDateString()} ist schon vorhanden");
                            continue;
                        }

                        float sollStd = tagebuchController.GetSollStdFromTagestamm();
                        // Days whose target hours are zero or less, such as those with no work
                        // planned, are skipped without counting.
                        if (sollStd <= 0)
                            continue;

                        EingabeWiederholen();

                        // With exactly one row of a Tätigkeitsart below 4 or equal to 5, its
                        // worked hours become the target hours, and the billable hours do too when
                        // it has an Auftrag.
                        if (tagebuchController.ExistsOneTagezeile())
                        {
                            var firstTagezeileItem = tagebuchController.GetFirstTagezeile();
                            if (firstTagezeileItem.TätigkeitsartId < 4 || firstTagezeileItem.TätigkeitsartId == 5)
                            {
                                firstTagezeileItem.StundenGeleistet = sollStd;
                                if (firstTagezeileItem.AuftragId != null)
                                {
                                    firstTagezeileItem.StundenAbzurechnen = sollStd;
                                }
                            }
                        }
                        base.Save(o); // Tagebuch eintragen

                        // Counter starts at 1 for the day saved first, e.g. start day D and
                        // DatumBis D+2 with no skips gives 3.
                        counter++;
                    }
                    userCommunicator.Value.Info("Tagebuch", $"{counter} Tageszettel für Mitarbeiter {tagebuchController.GetMitarbeiterName()} erzeugt");
                }
                finally
                {
                    BatchMode = false;
                }
            }
        }

        /// <summary>
        /// Clearing MitarbeiterId first makes the final assignment count as a change even for the
        /// same id; loads are suppressed meanwhile and one explicit load follows.
        /// </summary>
        public void Load(int? mitarbeiterId, DateTime? date)
        {
            tagebuchController.BeginUpdate();
            try
            {
                noLoadUpdateController.BeginUpdate();

                MitarbeiterId = null;
                Datum = date;
                MitarbeiterId = mitarbeiterId;
            }
            finally
            {
                noLoadUpdateController.EndUpdate();
                tagebuchController.EndUpdate();
            }

            LoadByCommand();
        }

        private void LoadByCommand()
        {
            Command.Execute(LoadCommand, MitarbeiterId);
        }

        /// <summary>
        /// OpenNebenkosten relies on both values being present, as this check ensures.
        /// </summary>
        private bool CanOpenNebenkosten(ITagezeileNodeItem item)
        {
            return item?.Datum != null && item.AuftragId != null;
        }

        private void OpenNebenkosten(ITagezeileNodeItem item)
        {
            openNebenkosten(item.Datum.Value, item.AuftragId.Value);
        }

        /// <summary>
        /// Nested assignments made by the handlers re-enter this method; for Datum and
        /// MitarbeiterId the base is notified only when the change was accepted.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            bool widerspruchFrei = true;
            switch (propertyName)
            {
                case nameof(SelectedTagezeile):
                    SetSelectedTagezeile(before, after);
                    break;
                case nameof(DataSource):
                    OnPropertyChanged(nameof(Items), before, after);
                    break;
                case nameof(Datum):
                    widerspruchFrei = TryChangingDatum(before);
                    break;
                case nameof(MitarbeiterId):
                    widerspruchFrei = TryChangingMitarbeiterId(before);
                    break;
            }

            if (widerspruchFrei)
                base.OnPropertyChanged(propertyName, before, after);
        }

        private bool TryChangingMitarbeiterId(object before)
        {
            try
            {
                var value = selectMitarbeiterBehavior.Get(MitarbeiterId);
                // A substituted id is assigned, which re-enters this path and loads; an accepted
                // id is loaded directly.
                if (value != MitarbeiterId)
                    MitarbeiterId = value;
                else
                    LoadByCommand();
                return true;
            }
            catch (CancelException)
            {
                try
                {
                    NoLoading = true;
                    // The restoring assignment raises its own notification, and false keeps the
                    // rejected value from reaching the base.
                    MitarbeiterId = before as int?;
                }
                finally
                {
                    NoLoading = false;
                }
            }
            return false;
        }
        private bool TryChangingDatum(object before)
        {
            try
            {
                // With an employee and a day set, the day counts as loaded only if the controller
                // reports it active; otherwise the change is cancelled and reverted.
                LoadByCommand();

                if (MitarbeiterId != null)
                    if (Datum != null) 
                        if (!IsLoading())
                            if (!DataWasLoaded())
                                throw new CancelException();

                if (Datum != null)
                {
                    // The minimum is lowered before DatumBis is cleared and then raised to the day
                    // after Datum, e.g. day D gives D+1.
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
        private bool DataWasLoaded()
        {
            return tagebuchController.IsActiveDatum(Datum.Value);
        }
        private bool IsLoading()
        {
            // True during programmatic assignments made under NoLoading.
            return NoLoading;
        }

        /// <summary>
        /// Moves the handler from the old row to the new one, so only the current row's AuftragId
        /// changes refresh the dependent data.
        /// </summary>
        private void SetSelectedTagezeile(object before, object after)
        {
            if (before is INotifyPropertyChanged alteZeile)
            {
                alteZeile.PropertyChanged -= SelectedTagezeile_PropertyChanged;
            }

            if (after is INotifyPropertyChanged neueZeile)
            {
                neueZeile.PropertyChanged += SelectedTagezeile_PropertyChanged;
            }
        }

        private void SelectedTagezeile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ITagezeileNodeItem.AuftragId))
            {
                OnSelectedTagezeileChanged();
            }
        }
    }
}
