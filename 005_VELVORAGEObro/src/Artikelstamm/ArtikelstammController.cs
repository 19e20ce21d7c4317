/*
 * Holds the loaded article list for the current Rechnungsmodul or Artikelgruppe, together with its
 * focused and selected entries, and raises an event whenever any of these or the focused article's
 * text changes. Load raises Loading, refills DataSourceArtikel from the conflict-resolving
 * repository as a binding list, and raises Loaded even when loading fails. The save command writes
 * back through the same repository between the Saving and Saved events. Index helpers turn the
 * focus and the selection into positions in DataSourceArtikel, ShouldBeVisible checks a single
 * article against the shared ArtikelstammCondition, and the bulk row methods change the loaded
 * rows so that the next save stores them.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Artikelstamm.Conditions;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Artikelstamm
{
    public class ArtikelstammController
    {
        public event EventHandler Loading;
        public event EventHandler Loaded;
        public event EventHandler<SelectedArtikelChangedEventArgs> SelectedArtikelChanged;
        public event EventHandler<FocusedArtikelChangedEventArgs> FocusedArtikelChanged;
        public event EventHandler ArtikelTextChanged;
        public event EventHandler DataSourceArtikelChanged;
        public event EventHandler Saving;
        public event EventHandler Saved;

        private readonly ArtikelstammCondition artikelstammCondition;
        private readonly IDbConnector dbConnector;
        private readonly IUserCommunicator userCommunicator;
        private readonly ConflictResolvingArtikelstammRepository artikelRepository;

        public DefaultCommand SaveCommand { get; private set; }
        public DefaultCommand DeleteModulCommand { get; private set; }

        private IEnumerable<IArtikel> selectedArtikel;
        private IEnumerable<IArtikel> dataSourceArtikel;
        private IArtikel focusedArtikel;

        /// <summary>
        /// The setter compares by reference, so assigning the same list instance raises no
        /// DataSourceArtikelChanged, while any new instance does.
        /// </summary>
        public IEnumerable<IArtikel> DataSourceArtikel
        {
            get => dataSourceArtikel;
            private set
            {
                if (value != dataSourceArtikel)
                {
                    dataSourceArtikel = value;
                    OnDataSourceArtikelChanged();
                }
            }
        }

        /// <summary>
        /// Same reference check as DataSourceArtikel. Select always passes a new array, so it
        /// raises SelectedArtikelChanged on every call, even when it selects the same article
        /// again.
        /// </summary>
        public IEnumerable<IArtikel> SelectedArtikel
        {
            get => selectedArtikel;
            set
            {
                if (value != selectedArtikel)
                {
                    selectedArtikel = value;
                    OnSelectedArtikelsChanged(value);
                }
            }
        }

        public IArtikel FocusedArtikel
        {
            get => focusedArtikel;
            set
            {
                if (value != focusedArtikel)
                {
                    focusedArtikel = value;
                    OnFocusedArtikelChanged(value);
                }
            }
        }

        /// <summary>
        /// Gives -1 when nothing is focused or when the focused article is not in the current list.
        /// </summary>
        public int FocusedDataSourceIndex => GetDataSourceIndex(FocusedArtikel);

        /// <summary>
        /// Builds a new list on each read. Null entries are skipped rather than mapped, so the {
        /// null } selection made by Select(null) yields an empty list, while an article missing
        /// from the list contributes -1.
        /// </summary>
        public IEnumerable<int> SelectedDataSourceIndexes
        {
            get
            {
                var indexes = new List<int>();

                if (SelectedArtikel is null)
                    return indexes;

                foreach (var item in SelectedArtikel)
                {
                    if (item is null)
                        continue;

                    var index = GetDataSourceIndex(item);

                    indexes.Add(index);
                }

                return indexes;
            }
        }

        public string ArtikelText
        {
            // Falls back to string.Empty both when no article is focused and when its Format is
            // null or empty, so a binding never reads null.
            get => FocusedArtikel is null || string.IsNullOrEmpty(FocusedArtikel.Format) ? string.Empty : FocusedArtikel.Format;
            set
            {
                // Writes only when there is a selection and a focused article that is not deleted,
                // and only on an actual change, so setting the same text again raises no
                // ArtikelTextChanged.
                if (!(SelectedArtikel is null) && !(FocusedArtikel is null) && !FocusedArtikel.IsDeleted() && FocusedArtikel.Format != value)
                {
                    FocusedArtikel.Format = value;
                    OnArtikelTextChanged();
                }
            }
        }

        public ArtikelstammController(IDbConnector dbConnector, IUserCommunicator userCommunicator, ArtikelstammCondition artikelstammCondition, ConflictResolvingArtikelstammRepository artikelRepository, GBZugriffsrecht artikelstammRecht)
        {
            this.artikelstammCondition = artikelstammCondition;
            this.dbConnector = dbConnector;
            this.userCommunicator = userCommunicator;
            this.artikelRepository = artikelRepository;

            // Execution is gated on the Speichern right. The lambda captures the constructor
            // parameter, not the field that is assigned below.
            SaveCommand = new DefaultCommand(
                (object o) => { Save(); },
                o => artikelstammRecht.Speichern.Erlaubt);
            this.artikelstammRecht = artikelstammRecht;
        }

        /// <summary>
        /// Marks every loaded row as deleted. Nothing reaches the database until SaveCommand runs,
        /// and Load must have filled the list first.
        /// </summary>
        public void DeleteAllRows()
        {
            foreach (var row in dataSourceArtikel)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Clears ErlöskontoId on every loaded row. The articles stay, but they no longer match any
        /// ArtikelgruppeId in ShouldBeVisible; like DeleteAllRows, this only takes effect once
        /// saved.
        /// </summary>
        public void ResetArtikelKontoAllRows()
        {
            foreach (var row in dataSourceArtikel)
            {
                row.ErlöskontoId = null;
            }
        }

        /// <summary>
        /// Copies the list on each call, so every lookup is linear in the list length; an article
        /// that is not in the list gives -1.
        /// </summary>
        private int GetDataSourceIndex(IArtikel artikel)
        {
            if (artikel is null)
                return -1;

            return DataSourceArtikel.ToList().IndexOf(artikel);
        }

        /// <summary>
        /// Returns the focused article's position, or -1 if it is not in the loaded list.
        /// </summary>
        public int GetFocusedIndex()
        {
            return dataSourceArtikel.ToList().IndexOf(FocusedArtikel);
        }

        private readonly GBZugriffsrecht artikelstammRecht;

        /// <summary>
        /// The Rechnungsmodul filter takes precedence: with RechnungsmodulId 7 set, only articles
        /// whose RechnungsmodulId is 7 pass, whatever ArtikelgruppeId holds. With neither id set,
        /// every article is visible.
        /// </summary>
        public bool ShouldBeVisible(IArtikel artikel)
        {
            if (artikelstammCondition.RechnungsmodulId is int modulId)
            {
                return artikel.RechnungsmodulId == modulId;
            }
            else if (artikelstammCondition.ArtikelgruppeId is Guid gruppenId)
            {
                // Group membership is read from the article's ErlöskontoId, which is compared
                // directly with the group Guid.
                var artikelgruppe = artikel.ErlöskontoId;

                // This branch runs only when ArtikelgruppeId is set, so an article with a null
                // ErlöskontoId fails here and is hidden.
                if (artikelgruppe is null != artikelstammCondition.ArtikelgruppeId is null)
                {
                    return false;
                }
                else if (artikelgruppe is null)
                {
                    return true;
                }

                return artikelgruppe == gruppenId;
            }

            return true;
        }

        /// <summary>
        /// Loading comes first so that subscribers can save pending edits before the list is
        /// replaced. Setting the list to null first makes DataSourceArtikelChanged fire twice, so
        /// bound views release the old list before the repository reloads.
        /// </summary>
        public void Load()
        {
            try
            {
                OnLoading();
                DataSourceArtikel = null;
                artikelRepository.Load();
                DataSourceArtikel = artikelRepository.ToBindingList();
            }
            finally
            {
                // Because this runs in finally, Loaded follows Loading even when the repository
                // throws; the exception still propagates to the caller.
                OnLoaded();
            }
        }

        public IEnumerable<DataRow> GetDeletedRows()
        {
            return artikelRepository.GetDeletedRows();
        }

        public void Select(int? artikelId)
        {
            // First throws InvalidOperationException when no article has that id, so callers check
            // Contains first. A null id clears the focus and selects { null }.
            var artikel = artikelId is int ? DataSourceArtikel.First(o => o.Id == artikelId) : null;
            FocusedArtikel = artikel;
            SelectedArtikel = new[] { artikel };
        }

        public bool Contains(int artikelId)
        {
            // Counts every match instead of stopping at the first one, so a duplicated id still
            // yields true.
            return DataSourceArtikel.Count(o => o.Id == artikelId) > 0;
        }

        public int? GetFocusedArtikelId()
        {
            // Deleted and detached rows report null, so MainController never tries to reselect an
            // article that has been removed.
            if (FocusedArtikel is null || FocusedArtikel.IsDeleted() || FocusedArtikel.IsDetached())
                return null;

            return FocusedArtikel.Id;
        }

        public bool HasChanges() => artikelRepository.HasChanges();

        /// <summary>
        /// Saved is raised only after the repository save returns. A cancellation and any other
        /// failure are both reported to the user and not rethrown, so callers of SaveCommand learn
        /// of a successful save only through the Saved event.
        /// </summary>
        private void Save()
        {
            try
            {
                OnSaving();

                artikelRepository.Save();

                OnSaved();
            }
            catch (OperationCanceledException)
            {
                userCommunicator.Info(ml.ml_string(4499, "Artikel speichern"), ml.ml_string(4500, "Speichervorgang abgebrochen."));
            }
            catch (Exception ex)
            {
                userCommunicator.Info(ml.ml_string(4499, "Artikel speichern"), string.Format(ml.ml_string(4501, "Beim Speichern von Artikeln ist ein unvorhergesehener Fehler aufgetreten.\n\n{0}"), ex.Message));
            }
        }

        private void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        private void OnLoaded()
        {
            Loaded?.Invoke(this, new EventArgs());
        }

        protected virtual void OnLoading()
        {
            Loading?.Invoke(this, EventArgs.Empty);
        }

        private void OnArtikelTextChanged()
        {
            ArtikelTextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDataSourceArtikelChanged()
        {
            DataSourceArtikelChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnFocusedArtikelChanged(IArtikel focusedArtikel)
        {
            FocusedArtikelChanged?.Invoke(this, new FocusedArtikelChangedEventArgs(focusedArtikel));
        }

        private void OnSelectedArtikelsChanged(IEnumerable<IArtikel> selectedArtikels)
        {
            SelectedArtikelChanged?.Invoke(this, new SelectedArtikelChangedEventArgs(selectedArtikels));
        }

        protected virtual void OnSaving()
        {
            Saving?.Invoke(this, EventArgs.Empty);
        }
    }
}
