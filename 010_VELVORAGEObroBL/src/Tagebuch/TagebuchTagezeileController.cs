/*
 * Handles the work lines of one employee's day. After loading it sets the column defaults and the
 * hourly cost. It computes the day's total and overtime hours from the line items and flags totals
 * above the configured daily maximum. After a successful save it asks the repository to update
 * dependencies. It reads employee, date and target hours from ViewModel, and InsertCachedInputs
 * restores a cached table into the repository.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.Behaviors;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagezeile;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using VELVORA.GEObüro.BL.Tagezeile;
using System;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public class TagebuchTagezeileController : BaseTagezeileController<TagezeileNodeItem, ITagezeileNodeItem>
    {
        readonly TagebuchTagezeileRepository tagezeileRepository;
        readonly ITagebuchParameter parameter;
        readonly ITagezeilenItemOptions tagezeilenItemOptions;

        public ITagezeileViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                if (Equals(_viewModel, value))
                    return;
                _viewModel = value;
                OnPropertyChanged(nameof(Überstunden));
                OnPropertyChanged(nameof(GesamtStunden));
                OnPropertyChanged(nameof(ViewModel));
            }
        }
        ITagezeileViewModel _viewModel;

        public TagebuchTagezeileController(TagebuchTagezeileRepository repository,
            TätigkeitsartRepository tätigkeitsartRepository,
            Auftragsarten.Models.AuftragsartMitarbeitergruppeRepository mitarbeitergruppeRepository,
            IGEObüroEinstellungen einstellungen,
            ITagebuchParameter parameter,
            Func<IUserCommunicator> getUserCommunicator,
            TagezeileVerifier tagebuchVerifier,
            Func<bool> showUhrzeit,
            ITagezeilenItemOptions tagezeilenItemOptions)
            : base(repository, tätigkeitsartRepository, mitarbeitergruppeRepository, einstellungen, parameter, getUserCommunicator, showUhrzeit)
        {
            Verifier = tagebuchVerifier;
            // The bridge receives a setter for ViewModel.DataSource and a getter for Items; no
            // reference to it is kept here.
            new DataTableIItemsBridge(this, DataTableRepository, o => ViewModel.DataSource = o, () => Items);
            tagezeileRepository = repository;
            this.parameter = parameter;
            this.tagezeilenItemOptions = tagezeilenItemOptions;
            // The item options get a lookup that asks the Tätigkeitsart repository whether a type
            // is an info type.
            this.tagezeilenItemOptions.IsInfoTätigkeitsart = id => this.tätigkeitsartRepository.IsInfo(id);
        }

        protected override bool OnSaving()
        {
            bool saved = base.OnSaving();
            // Dependencies are changed only when the base save reported success.
            if (saved)
                tagezeileRepository.ChangeDependencies();

            return saved;
        }

        protected override void OnLoaded()
        {
            // These column defaults make rows added later start with the current employee and
            // date, and with an empty start time and _km.
            DataTableRepository.DataTable.Columns["#Mitarbeiter"].DefaultValue = ViewModel.MitarbeiterId;
            DataTableRepository.DataTable.Columns["Datum"].DefaultValue = ViewModel.Datum;
            DataTableRepository.DataTable.Columns["Start_Uhrzeit"].DefaultValue = DBNull.Value;
            DataTableRepository.DataTable.Columns["_km"].DefaultValue = DBNull.Value;
            base.OnLoaded();

            // MitarbeiterId.Value throws when no employee is set.
            tagezeilenItemOptions.KostenProStunde = tagezeileRepository.GetKostenProStunde(ViewModel.MitarbeiterId.Value);
            // AcceptChanges marks everything loaded so far as unchanged, so the steps above do not
            // show up as pending changes.
            DataTableRepository.DataTable.AcceptChanges();
        }

        /// <summary>
        /// Überstunden ist die Differenz zwischen Soll und Gesamtstunden.
        /// </summary>
        public float Überstunden => GesamtStunden - ViewModel.SollStunden;

        public float GesamtStunden => GetGesamtStunden();
        public float GetGesamtStunden()
        {
            float gesamtStunden = 0f;

            if (ViewModel.Datum.HasValue)
            {
                // When a type 4 line has hours, type 3 lines are left out of the total, and info
                // types are left out in either case. Example: type 4 with 8 h, type 3 with 8 h and
                // another line with 2 h give 10 h; without hours on the type 4 line the result is
                // 18 h. Without a date the total is 0.
                var isFeiertagsTätigkeitsartEnthalten = Items?.Where(i => i.TätigkeitsartId == 4 && i.StundenGeleistet > 0).Any() == true; // Feiertag = 4
                gesamtStunden = Items?.Where(i => !(isFeiertagsTätigkeitsartEnthalten && i.TätigkeitsartId == 3) && !IsInfoTätigkeitsart(i)).Sum(o => o.StundenGeleistet) ?? 0f;
            }

            // Reading GesamtStunden or Überstunden also sets or clears this error text: a total of
            // 10 against StundenProTag 8 sets it, while 8 or less clears it.
            this.ViewModel.GesamtstundenFehler = gesamtStunden > parameter.StundenProTag ? $"Maximal {parameter.StundenProTag} Stunden" : null;

            return gesamtStunden;
        }
        bool IsInfoTätigkeitsart(ITagezeileNodeItem item)
        {
            // Lines without a type are not info lines, so they count toward the total.
            if (item.TätigkeitsartId.HasValue)
                return tätigkeitsartRepository.IsInfo(item.TätigkeitsartId.Value);
            return false;
        }
        public void InsertCachedInputs()
        {
            if (ExistCachedData())
            {
                // Only a cached table is copied into the repository; afterwards the view model's
                // DataSource is set to Items again.
                tagezeileRepository.Copy(cachedTable);
                ViewModel.DataSource = Items;
            }
        }

        public void SaveNebenkosten(DateTime value)
        {
            tagezeileRepository.SaveNebenkosten(value);
        }
    }
}
