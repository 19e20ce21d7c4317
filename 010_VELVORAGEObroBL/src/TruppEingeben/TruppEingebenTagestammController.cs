/*
 * Manages the per-employee day records of a Trupp entry and keeps their tax-free and taxable daily
 * allowance in step with departure and return times. Time changes go to the repository, which
 * fills empty rows and returns employee ids; the matching rows are then recalculated through
 * TagegeldCalculator. Saving a range first adds holidays and missing past records per employee,
 * then has the repository save the records from von to bis.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.BL.TruppEingeben;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL.TruppEingeben;
using VELVORA.GEObüro.DAL.TruppEingeben.Models;
using VELVORA.GEObüro.DAL.Tagegeldtarif;

namespace VELVORA.GEObüro.BL.TruppEingeben
{
    /// <summary>
    /// Litle Controller für die Entitiy RowItem TruppEingebenTagestamm
    /// </summary>
    public class TruppEingebenTagestammController : ItemController<TruppEingebenTagestammNodeItem, ITruppEingebenTagestammNodeItem, int>
    {
        private readonly TruppEingebenTagestammRepository repository;
        private readonly TagegeldCalculator tagegeldCalculator;

        public TruppEingebenTagestammController(TruppEingebenTagestammRepository repository, Func<IUserCommunicator> user, TruppEingebenTagestammVerifier verifier, TagegeldCalculator tagegeldCalculator) : base(repository, -1)
        {
            this.tagegeldCalculator = tagegeldCalculator;
            this.repository = repository;
            Verifier = verifier;
            AllowCreatingNewRowAfterLoad = true;
        }

        #region Methodes for Controller
        /// <summary>
        /// A null date does nothing. After a successful reload only rows with both allowance
        /// amounts empty are calculated, so amounts already present in loaded rows are kept.
        /// </summary>
        public void ReloadForDatum(DateTime? datum)
        {
            if (datum == null) 
                return;
            if(repository.ReloadForDatum(datum.Value))
            {
                SetTagegeldIfEmpty();
            }
        }

        /// <summary>
        /// Runs the base implementation but hands the grid the repository's binding list, not the
        /// base result.
        /// </summary>
        protected override object GetDataSource()
        {
            base.GetDataSource();
            return repository.ToBindingList();
        }

        /// <summary>
        /// Holidays and missing past records are added to the repository before SaveTagestämme runs
        /// over von to bis. The three flags reach the repository save unchanged.
        /// </summary>
        public void SaveTagestammFor(DateTime von, DateTime bis, bool nurInnendienst, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
        {
            AddFeiertageFürMitarbeiterBis(bis);
            AddFehlendeTagestämmeFürMitarbeiterBis(bis);
            SaveTagestämmeVonBis(von, bis, nurInnendienst, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
        }

        private void SaveTagestämmeVonBis(DateTime von, DateTime bis, bool nurInnendienst, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
        {
            repository.SaveTagestämme(von, bis, Items, nurInnendienst, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
        }

        /// <summary>
        /// Every row needs a MitarbeiterId here, since .Value on a null id throws
        /// InvalidOperationException.
        /// </summary>
        private void AddFehlendeTagestämmeFürMitarbeiterBis(DateTime bis)
        {
            foreach (var item in Items)
            {
                repository.AddFehlendeTagestammVergangenheit(item.MitarbeiterId.Value);
            }
        }

        private void AddFeiertageFürMitarbeiterBis(DateTime bis)
        {
            foreach (var item in Items)
            {
                repository.AddFeiertage(item.MitarbeiterId.Value, bis);
            }
        }

        public void AddTruppToTagestamm(int selectedTruppId, DateTime datum)
        {
            AddMitarbeiterTagestämme(selectedTruppId, datum);
        }

        private void AddMitarbeiterTagestämme(int selectedTruppId, DateTime datum)
        {
            repository.AddTruppTagestamm(selectedTruppId, datum);
        }

        /// <summary>
        /// The default departure is passed on even when null. Only a non-null time is written into
        /// rows with an empty departure, and only the employees whose ids the repository returns
        /// are recalculated.
        /// </summary>
        public void SetTagestammAbfahrt(DateTime? abfahrt)
        {
            repository.SetDefaultAbfahrt(abfahrt);
            if (abfahrt.HasValue)
            {
                var ids = repository.SetAbfahrtIfEmpty(abfahrt.Value);
                SetTagegeld(ids);
            }
        }

        /// <summary>
        /// Works like SetTagestammAbfahrt for the return time; a null only sets the default and
        /// leaves the rows untouched.
        /// </summary>
        public void SetTagestammRückkehr(DateTime? rückkehr)
        {
            repository.SetDefaultRückkehr(rückkehr);
            if (rückkehr.HasValue)
            {
                var ids = repository.SetRückkehrIfEmpty(rückkehr.Value);
                SetTagegeld(ids);
            }
        }

        private void SetTagegeldIfEmpty()
        {
            foreach (var tagestamm in repository.ToBindingList().Where(i => (i.SteuerFrei == null && i.SteuerPflichtig == null)))
            {
                SetTagegeld(tagestamm);
            }
        }

        /// <summary>
        /// Recalculates each row whose employee id is in the given set; an empty set changes
        /// nothing.
        /// </summary>
        private void SetTagegeld(params int[] mitarbeiterIds)
        {
            foreach (var tagestamm in Items.Where(i => mitarbeiterIds.Contains(i.MitarbeiterId.Value)))
            {
                SetTagegeld(tagestamm);
            }
        }

        /// <summary>
        /// A row without an employee is left as it is. If departure or return is missing, both
        /// amounts are cleared, so removing only the return time also removes the allowance.
        /// </summary>
        public void SetTagegeld(ITruppEingebenTagestammNodeItem tagestamm)
        {
            if (tagestamm.MitarbeiterId == null)
                return;

            if (tagestamm.Abfahrt != null && tagestamm.Rückkehr != null)
                CalcTagegeld(tagestamm);
            else
                ClearTagegeld(tagestamm);
        }

        /// <summary>
        /// Amounts are assigned only when the calculator returns both values; if either is null the
        /// row keeps its previous amounts. Example: (12.00, null) leaves SteuerFrei and
        /// SteuerPflichtig unchanged.
        /// </summary>
        private void CalcTagegeld(ITruppEingebenTagestammNodeItem tagestamm)
        {
            int mitarbeiterId = tagestamm.MitarbeiterId.Value;
            DateTime abfahrt = tagestamm.Abfahrt.Value;
            DateTime rückkehr = tagestamm.Rückkehr.Value;
            (decimal? steuerfrei, decimal? steuerpflichtig) = tagegeldCalculator.CalcTagegeld(mitarbeiterId, abfahrt, rückkehr);
            if (steuerfrei != null && steuerpflichtig != null)
            {
                tagestamm.SteuerFrei = steuerfrei;
                tagestamm.SteuerPflichtig = steuerpflichtig;
            }
        }

        private void ClearTagegeld(ITruppEingebenTagestammNodeItem tagestamm)
        {
            tagestamm.SteuerFrei = null;
            tagestamm.SteuerPflichtig = null;
        }

        /// <summary>
        /// Needs both an employee and a date; otherwise the selected row is not reloaded.
        /// </summary>
        internal void ReloadTagestamm(ITruppEingebenTagestammNodeItem selectedTagestamm, DateTime? datum)
        {
            if (selectedTagestamm.MitarbeiterId == null || datum == null)
                return;
            repository.ReloadForMitarbeiterChange(selectedTagestamm, datum.Value);
        }

        public int? GetFirstTruppId()
        {
            return repository.GetFirstTruppId();
        }

        #endregion Methodes for Controller
    }
}
