/*
 * Manages the single header record of one employee's day. Before loading it calls the repository's
 * AddFeiertage and AddFehlendeTagestammVergangenheit for the employee and date. After loading it
 * sets the record id, the target hours and the evaluated flag, and for a new record it pre-fills
 * departure and return from the Tagegeld automation settings. Tagegeld is calculated from
 * departure and return through TagegeldCalculator, or cleared when either is missing. Most methods
 * read employee and date from ViewModel, which has to be assigned before loading.
 */
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using VELVORA.GEObüro.DAL.Tagegeldtarif;
using VELVORA.GEObüro.DAL.Tagestamm;
using VELVORA.GEObüro.DAL.Tagestamm.Models;
using System;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public partial class TagebuchTagestammController : ItemController<TagestammNodeItem, ITagestammNodeItem, int>
    {
        /// <summary>
        /// Snapshot made by CacheData; it stays null until then, and ExistCachedData reports
        /// exactly this.
        /// </summary>
        TagestammWerte cache;
        readonly TagebuchTagestammRepository repository;
        readonly ITagegeldAutomatikParameter tagegeldAutomatik;
        readonly TagegeldCalculator tagegeldCalculator;
        readonly ITagezeilenItemOptions tagezeilenItemOptions;

        public ITagezeileViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                if (Equals(_viewModel, value))
                    return;
                _viewModel = value;
                OnPropertyChanged(nameof(ViewModel));
            }
        }
        ITagezeileViewModel _viewModel;

        public TagebuchTagestammController(TagebuchTagestammRepository repository,
            TagestammVerifier verifier,
            ITagegeldAutomatikParameter tagegeldAutomatik,
            Func<VELVORA.Core.Contracts.IUserCommunicator> user,
            TagegeldCalculator tagegeldCalculator,
            ITagezeilenItemOptions tagezeilenItemOptions)
            : base(repository)
        {
            this.tagegeldCalculator = tagegeldCalculator;
            this.tagezeilenItemOptions = tagezeilenItemOptions;
            this.tagegeldAutomatik = tagegeldAutomatik;
            Verifier = verifier;
            Loaded += SetDefaultValues_Loaded;
            this.repository = repository;
            AllowCreatingNewRowAfterLoad = true;
        }

        void SetDefaultValues_Loaded(object sender, EventArgs e)
        {
            // Defaults are applied only to a new header, so existing departure and return times
            // are not overwritten here.
            if (!IsNew())
                return;
            SetDefaultValueForAbfahrt();
            SetDefaultValueForRückkehr();
        }

        void SetDefaultValueForRückkehr()
        {
            var value = AddFloatTimeToDatum(tagegeldAutomatik.Tagebuch_Rückkehr);
            if (value != null && Item != null)
                Item.Rückkehr = value;
        }

        void SetDefaultValueForAbfahrt()
        {
            var value = AddFloatTimeToDatum(tagegeldAutomatik.Tagebuch_Abfahrt);
            if (value != null && Item != null)
                Item.Abfahrt = value;
        }

        DateTime? AddFloatTimeToDatum(float time)
        {
            // An undefined configured time gives null, and the callers then leave the field as it
            // is; otherwise the float time is combined with the view model's date, which must be
            // set.
            if (!IsTimeDefined(time))
                return null;
            return TimeConverter.ToDateTime(ViewModel.Datum.Value, time);
        }

        protected override bool IsNewItem()
        {
            // New if the base says so, or if the id is unset (zero, negative or the newIdValue
            // sentinel) and the item list is empty; a null list makes the second part false.
            return (base.IsNewItem() || ((Id <= 0 || Id == newIdValue) && Items?.Count == 0));
        }

        protected override void OnLoaded()
        {
            // The id comes from the first row's ID column, or is newIdValue when nothing was
            // loaded, and it is set before base.OnLoaded runs.
            Id = DataTableRepository.DataTable.Rows.Count == 0 ? newIdValue : (int)DataTableRepository.DataTable.Rows[0]["ID"];
            base.OnLoaded();
            UpdateStunden();
            
            // Without both date and employee, the day counts as not evaluated.
            if (ViewModel.Datum.HasValue && ViewModel.MitarbeiterId.HasValue)
            {
                ViewModel.IsAusgewertet = repository.IsAusgewertet(ViewModel.Datum.Value, ViewModel.MitarbeiterId.Value);
            }
            else
            {
                ViewModel.IsAusgewertet = false;
            }
        }

        public string GetMitarbeiterName()
        {
            return repository.GetMitarbeiterName(ViewModel.MitarbeiterId);
        }

        public (int? mitarbeiterId, DateTime? datum) Get(int id)
        {
            return repository.GetId(id);
        }

        public float GetSollStd()
        {
            // Without date or employee the target hours are 0, so Überstunden on the lines side
            // then equals the total hours.
            if (!ViewModel.Datum.HasValue || !ViewModel.MitarbeiterId.HasValue)
                return 0;
            return repository.GetSollStd(ViewModel.Datum.Value, ViewModel.MitarbeiterId.Value);
        }

        void UpdateStunden()
        {
            // Stored in the item options first and read back with .Value, so the view model
            // receives the same number.
            tagezeilenItemOptions.SollStunden = GetSollStd();
            ViewModel.SollStunden = tagezeilenItemOptions.SollStunden.Value;
        }

        protected override void OnLoading()
        {
            if (ViewModel.MitarbeiterId.HasValue && ViewModel.Datum.HasValue)
            {
                // Both repository calls run before the base load, and only when employee and date
                // are known.
                repository.AddFeiertage(ViewModel.MitarbeiterId.Value, ViewModel.Datum.Value);
                repository.AddFehlendeTagestammVergangenheit(ViewModel.MitarbeiterId.Value);
            }
            base.OnLoading();
        }

        public bool IsAusgewertet()
        {
            var ausgewertBisFrom = repository.GetAusgewertetBisFrom(ViewModel.MitarbeiterId);
            var datum = ViewModel.Datum;
            // The day counts as evaluated when the evaluated-until date is on or after it:
            // evaluated until the 31st with a day on the 15th gives true. A missing date on either
            // side gives false.
            return (ausgewertBisFrom != null && datum != null && ausgewertBisFrom >= datum);
        }


        public void SetTagegeld(bool force = false)
        {
            // Without force, only a change to the outside-service times leads to a recalculation;
            // a missing employee stops it in every case.
            if (ViewModel.TagestammWerte.AußendienstZeitenChanged == false && force == false) return;
            if (ViewModel.MitarbeiterId is null)
                return;
            // With both times present the amounts are calculated; otherwise both Tagegeld amounts
            // are cleared.
            if (ViewModel.TagestammWerte.Abfahrt.HasValue && ViewModel.TagestammWerte.Rückkehr.HasValue)
            {
                CalcTagegeld();
            }
            else
            {
                ClearTagegeld();
            }
        }

        void CalcTagegeld()
        {
            var abfahrt = ViewModel.TagestammWerte.Abfahrt.Value;
            var rückkehr = ViewModel.TagestammWerte.Rückkehr.Value;
            var mitarbeiterId = ViewModel.MitarbeiterId.Value;
            (decimal? steuerFrei, decimal? steuerpflichtig) = tagegeldCalculator.CalcTagegeld(mitarbeiterId, abfahrt, rückkehr);
            // If the calculator returns null for either amount, the previous values stay
            // untouched.
            if (steuerFrei != null && steuerpflichtig != null)
            {
                ViewModel.TagestammWerte.SteuerFrei = steuerFrei.Value;
                ViewModel.TagestammWerte.SteuerPflichtig = steuerpflichtig.Value;
            }
        }
        public void CacheData()
        {
            // Builds a new TagestammWerte from the current item, replacing any earlier snapshot.
            cache = new TagestammWerte(Item);
        }

        public bool ExistCachedData()
        {
            return cache != null;
        }

        public void InsertCachedInputs()
        {
            // With no snapshot nothing is copied, but SetTagegeld still runs; without force it
            // recalculates only if the outside-service times changed.
            cache?.CopyTo(ViewModel.TagestammWerte);
            SetTagegeld();
        }

        void ClearTagegeld()
        {
            ViewModel.TagestammWerte.SteuerFrei = null;
            ViewModel.TagestammWerte.SteuerPflichtig = null;
        }
    }
}
