/*
 * Combines a day-header controller (TageStammController) and a day-lines controller
 * (TagezeileController) behind one controller. It forwards most queries to one of them and sends
 * load, verify, cache, reject and delete calls to both. SetViewModel hands the same view model to
 * both children and has to run before Load or a save, because Load attaches the header item to it
 * and the Saved handler reads its date. A save first saves the lines through the Saving event, and
 * the Saved event then stores the Nebenkosten for the view model's date. CreateDataTableTrigger
 * sets up the change triggers that BeginUpdate and EndUpdate later suspend and resume.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.BL.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public partial class TagebuchController : DefaultController, IDataRowItemController<int>
    {
        /// <summary>
        /// Change triggers for the header and line tables; they stay null until
        /// CreateDataTableTrigger runs, and until then BeginUpdate and EndUpdate skip them through
        /// the null-conditional calls.
        /// </summary>
        DataTableChangedTrigger dataTableTagestammChangedTrigger;
        DataTableChangedTrigger dataTableTagezeileChangedTrigger;
        ITagezeileViewModel viewModel;

        public TagebuchController(TagebuchTagezeileController tagezeileController, TagebuchTagestammController tageStammController) : base(tageStammController.DataTableRepository)
        {
            TageStammController = tageStammController;
            TagezeileController = tagezeileController;
            // Lines are saved from the Saving event, before the base save completes; the Saved
            // handler then needs viewModel set with a date, since Datum.Value throws on an empty
            // date.
            Saving += (_, __) => { TagezeileController.Save(); };
            Saved += (_, __) => { SaveNebenkosten(viewModel.Datum.Value); };
        }

        public float GesamtStunden => TagezeileController.GesamtStunden;
        public float Überstunden => TagezeileController.Überstunden;
        public float GesamtStundenAbzurechnen => TagezeileController.GesamtStundenAbzurechnen;

        public bool ShowUhrzeit()
        {
            return TagezeileController.ShowUhrzeit();
        }
        public void CreateDataTableTrigger()
        {
            // The header repository's DataSource is cast to DataTable, so it has to hold a
            // DataTable; the line trigger takes the repository's DataTable directly.
            dataTableTagestammChangedTrigger = CreateTrigger((DataTable)TageStammController.DataTableRepository.DataSource);
            dataTableTagezeileChangedTrigger = CreateTrigger(TagezeileController.DataTableRepository.DataTable);
        }

        public List<int> GetHiddenTätigkeitsartenFor(int auftragId)
        {
            return TagezeileController.GetHiddenTätigkeitsartenFor(auftragId);
        }

        public void SetViewModel(ITagezeileViewModel viewModel)
        {
            this.viewModel = viewModel;
            TageStammController.ViewModel = viewModel;
            TagezeileController.ViewModel = viewModel;
        }

        public void SaveNebenkosten(DateTime datum)
        {
            TagezeileController.SaveNebenkosten(datum);
        }

        TagebuchTagezeileController _tagezeileController;
        public TagebuchTagezeileController TagezeileController
        {
            get => _tagezeileController;
            set
            {
                // Assigning the same instance raises no events; a new instance also re-announces
                // the three hour totals, because they read through this controller.
                if (Equals(_tagezeileController, value))
                    return;
                _tagezeileController = value;
                OnPropertyChanged(nameof(GesamtStunden)); OnPropertyChanged(nameof(Überstunden)); 
                OnPropertyChanged(nameof(GesamtStundenAbzurechnen));
                OnPropertyChanged(nameof(TagezeileController));
            }
        }

        TagebuchTagestammController _tageStammController;
        public TagebuchTagestammController TageStammController
        {
            get => _tageStammController;
            set
            {
                if (Equals(_tageStammController, value))
                    return;
                _tageStammController = value;
                // DataTableRepository reads through the header controller, so its change is
                // announced together with the controller.
                OnPropertyChanged(nameof(DataTableRepository));
                OnPropertyChanged(nameof(TageStammController));
            }
        }

        int _id;
        public int Id
        {
            get => _id;
            // Set only by Load, to the employee id passed there, not to a header record id.
            private set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public IDataTableRepository DataTableRepository => TageStammController.DataTableRepository;

        public bool Delete()
        {
            // The && short-circuits: when the header delete returns false, the lines are not
            // deleted and the result is false.
            return TageStammController.Delete() && TagezeileController.Delete();
        }

        public void Load(int mitarbeiterId)
        {
            // The header is loaded and attached to TagestammWerte before the lines load for the
            // employee, and Id changes last.
            TageStammController.Load();
            viewModel.TagestammWerte.Attach(TageStammController.Item);
            TagezeileController.Load(mitarbeiterId);
            Id = mitarbeiterId;
        }

        internal DataTable GetTagezeileDataTable()
        {
            return TagezeileController.DataTableRepository.DataTable;
        }

        internal (int? mitarbeiterId, DateTime? datum) GetMitarbeiterUndDatum(int tagestammId)
        {
            return TageStammController.Get(tagestammId);
        }

        public void New()
        {
            TageStammController.New();
        }

        public override void VerifyInputs()
        {
            base.VerifyInputs();

            // Lines are verified before the header. Outside batch mode the inputs are cached in
            // between, so a header verification that throws still leaves a snapshot that
            // InsertCachedInputs can restore.
            TagezeileController.VerifyInputs();

            if (!viewModel.BatchMode)
                CacheData();

            TageStammController.VerifyInputs();
        }

        public void RejectChanges()
        {
            TageStammController.RejectChanges();
            TagezeileController.RejectChanges();
        }

        internal void SetTagegeld(bool force)
        {
            TageStammController.SetTagegeld(force);
        }

        public override bool HasChanges()
        {
            // True when the base or either child reports changes; evaluation stops at the first
            // true.
            return base.HasChanges() || TageStammController.HasChanges() || TagezeileController.HasChanges();
        }

        internal List<int> GetHiddenMitarbeitergruppenFor(int auftragId)
        {
            return TagezeileController.GetHiddenMitarbeitergruppenFor(auftragId);
        }

        internal string GetAuftragsInfoFor(int? auftragId)
        {
            return TagezeileController.GetAuftragsInfoFor(auftragId);
        }

        internal bool ExistCachedData()
        {
            return TageStammController.ExistCachedData() || TagezeileController.ExistCachedData();
        }

        public void SetTagegeld()
        {
            TageStammController.SetTagegeld();
        }

        internal void InsertCachedInputs()
        {
            TageStammController.InsertCachedInputs();
            TagezeileController.InsertCachedInputs();
        }

        internal void BeginUpdate()
        {
            dataTableTagestammChangedTrigger?.BeginUpdate();
            dataTableTagezeileChangedTrigger?.BeginUpdate();
        }

        internal void EndUpdate()
        {
            dataTableTagestammChangedTrigger?.EndUpdate();
            dataTableTagezeileChangedTrigger?.EndUpdate();
        }

        internal bool IsAusgewertet()
        {
            return TageStammController.IsAusgewertet();
        }

        internal bool IsActiveDatum(DateTime value)
        {
            return TagezeileController.IsActiveDatum(value);
        }

        internal object GetMitarbeiterName()
        {
            return TageStammController.GetMitarbeiterName();
        }

        internal ITagezeileNodeItem GetFirstTagezeile()
        {
            // Indexes the first line directly, so at least one line has to exist; ExistsTagezeilen
            // or ExistsOneTagezeile can be checked first.
            return TagezeileController.Items[0];
        }

        /// <summary>
        /// Prüft ob genau eine Tagezeile exisitiert
        /// </summary>
        internal bool ExistsOneTagezeile()
        {
            // A null list counts as no lines, and two or more lines also give false.
            return TagezeileController.Items != null && TagezeileController.Items.Count == 1;
        }

        internal bool ExistsTagezeilen()
        {
            return TagezeileController.ExistData();
        }

        internal float GetSollStdFromTagestamm()
        {
            return TageStammController.GetSollStd();
        }

        internal void CacheData()
        {
            TageStammController.CacheData();
            TagezeileController.CacheData();
        }

        internal bool IsNew()
        {
            return TageStammController.IsNew();
        }
    }
}
