/*
 * Manages the Rechnungsmodul and Artikelgruppe nodes of the tree and offers add, rename, delete,
 * import and export commands whose availability follows the user's access rights. Add, rename and
 * delete act through the node's own interface, then save both repositories and reload them; errors
 * are shown to the user rather than thrown. Deleting a node first empties or detaches its articles
 * through the ArtikelstammController and saves them, and only then removes the node. Loading,
 * saving, importing and deleting are announced through events; MainController uses Importing and
 * Imported to store and restore selections.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Artikelstamm.Models;
using System;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Artikelstamm
{
    public class RechnungsmodulController
    {
        public event EventHandler Loaded;
        public event EventHandler Saved;
        public event EventHandler Saving;
        public event EventHandler Importing;
        public event EventHandler Imported;
        public event EventHandler Deleting;
        public event EventHandler Deleted;

        private readonly GBZugriffsrecht artikelstammRecht;
        private GBZugriffsrecht importRecht;
        private GBZugriffsrecht exportRecht;
        private readonly ArtikelstammController artikelStammController;
        private readonly IResources resources;
        private readonly IUserCommunicator userCommunicator;
        private readonly RechnungsmoduleRepository rechnungsmodule;
        private readonly ArtikelgruppenRepository artikelgruppen;
        /// <summary>
        /// Read once from the license module in the constructor; CanNewLv uses this copy.
        /// </summary>
        private bool lvLizensiert;

        public DefaultCommand<IAdd> NewCommand { get; private set; }
        public DefaultCommand<IRename> RenameCommand { get; private set; }
        public DefaultCommand<IDelete> DeleteCommand { get; private set; }
        public DefaultCommand<IImport> ImportCommand { get; private set; }
        public DefaultCommand<IExport> ExportCommand { get; private set; }

        /// <summary>
        /// Set from outside after construction. Delete reads it to choose between detaching and
        /// deleting the articles, so it must be assigned before that command runs.
        /// </summary>
        public TreeController TreeController { get; set; }

        public RechnungsmodulController(ArtikelstammController artikelStammController, IUserCommunicator userCommunicator, RechnungsmoduleRepository rechnungsmodule, GBZugriffsrecht artikelstammRecht, GBZugriffsrecht importRecht, GBZugriffsrecht exportRecht, ArtikelgruppenRepository artikelgruppenRepository, IResources resources, ILizenzModul lv)
        {
            this.resources = resources;
            this.artikelStammController = artikelStammController;
            this.userCommunicator = userCommunicator;
            this.rechnungsmodule = rechnungsmodule;
            this.artikelstammRecht = artikelstammRecht;
            this.importRecht = importRecht;
            this.exportRecht = exportRecht;
            this.artikelgruppen = artikelgruppenRepository;
            lvLizensiert = lv.IsLizensiert;
            InitCommands();
        }

        private void InitCommands()
        {
            NewCommand = new DefaultCommand<IAdd>(
                o => { Add(o); },
                o => CanNewArtikelgruppe(o)
            );
            // The command parameter is cast to ITreeItem to read its current name, so every
            // IRename or IDelete passed in must also be an ITreeItem.
            RenameCommand = new DefaultCommand<IRename>(
                o => { Rename(o, ((ITreeItem)o).Name); },
                o => CanRename(o));

            DeleteCommand = new DefaultCommand<IDelete>(
                o => { Delete(o, ((ITreeItem)o).Name); },
                o => CanDelete(o));

            ImportCommand = new DefaultCommand<IImport>(
                o => { Import(o); },
                o => CanImport(o)
            );

            ExportCommand = new DefaultCommand<IExport>(
                o => { Export(o); },
                o => CanExport(o)
            );
        }

        /// <summary>
        /// A null parameter disables each command whatever the rights. Deleting needs both Löschen
        /// and Speichern.
        /// </summary>
        private bool CanNewArtikelgruppe(IAdd add) => !(add is null) && CanNewArtikelgruppe();
        private bool CanRename(IRename rename) => !(rename is null) && artikelstammRecht.Speichern.Erlaubt;
        private bool CanDelete(IDelete delete) => !(delete is null) && artikelstammRecht.Löschen.Erlaubt && artikelstammRecht.Speichern.Erlaubt;

        private bool CanImport(IImport import) => !(import is null) && CanImport();
        private bool CanExport(IExport export) => !(export is null) && CanExport();
        /// <summary>
        /// Applies the same Löschen-and-Speichern rule as CanDelete to any right that is passed in.
        /// </summary>
        public bool IsLöschenErlaubt(GBZugriffsrecht recht) => recht.Löschen.Erlaubt && recht.Speichern.Erlaubt;

        public bool CanNewLv()
        {
            return lvLizensiert && CanNewArtikelgruppe();
        }

        public bool CanNewArtikelgruppe()
        {
            return artikelstammRecht.Neu.Erlaubt && artikelstammRecht.Speichern.Erlaubt;
        }

        /// <summary>
        /// Importing needs the import right's Aufrufen plus Speichern and Neu on the Artikelstamm
        /// right.
        /// </summary>
        public bool CanImport()
        {
            return importRecht.Aufrufen.Erlaubt && artikelstammRecht.Speichern.Erlaubt && artikelstammRecht.Neu.Erlaubt;
        }

        public bool CanExport()
        {
            return exportRecht.Aufrufen.Erlaubt;
        }

        /// <summary>
        /// Saves both repositories without the reload that Save performs by default.
        /// </summary>
        public void SaveWithoutReload()
        {
            Save(false);
        }

        private void Save(bool reload = true)
        {
            // Without Speichern the method returns silently and raises neither Saving nor Saved.
            if (!artikelstammRecht.Speichern.Erlaubt)
                return;

            OnSaving();

            rechnungsmodule.Save();
            artikelgruppen.Save();
            OnSaved();

            // The default reload refreshes both repositories and raises Loaded after Saved.
            if (reload)
                Load();
        }

        private void Add(IAdd add)
        {
            // Only a null answer skips the add; add.Add receives any other text, including an
            // empty one.
            string text = userCommunicator.Input(resources.AddInputTitle, resources.AddInput);
            if (!(text is null))
            {
                try
                {
                    add.Add(text);
                    Save();
                }
                catch (Exception ex)
                {
                    // Failures from the node or from the save are shown with their message and are
                    // not rethrown.
                    userCommunicator.Info(ml.ml_string(5473, "Hinzufügen fehlgeschlagen"), ex.Message);
                }
            }
        }

        private void Rename(IRename rename, string name)
        {
            string text = string.Format(resources.RenameInput, name);
            string from = userCommunicator.Input(resources.RenameInputTitle, text, name, false, false);
            // The prompt is prefilled with the current name; an unchanged or empty answer does
            // nothing.
            if (from != name && !string.IsNullOrEmpty(from))
            {
                try
                {
                    rename.Rename(from);
                    Save();
                }
                catch (Exception ex)
                {
                    userCommunicator.Info(ml.ml_string(5474, "Umbenennen fehlgeschlagen"), ex.Message);
                }
            }
        }

        private void Delete(IDelete delete, string name)
        {
            // Deleting is raised before the confirmation and Deleted after it, so both fire even
            // when the user declines.
            OnDeleting();

            string message = string.Format(ml.ml_string(5475, "Wollen sie \"{0}\" wirklich löschen?"), name);
            if (userCommunicator.Question(ml.ml_string(5476, "Löschvorgang"), message))
            {
                try
                {
                    // Checked before anything changes, so no node is removed when its articles
                    // cannot be saved.
                    if (!artikelStammController.SaveCommand.CanExecute(null))
                        throw new Exception(ml.ml_string(5477, "Die Artikel des Moduls können nicht gelöscht werden. Möglicherweise besitzen Sie nicht die Berechtigung für diese Aktion."));

                    // Load raises Loading first, so MainController saves pending article edits
                    // before the list is refreshed for the selected node.
                    artikelStammController.Load();
                    // For an Artikelgruppe the articles are kept and only lose their ErlöskontoId;
                    // for a Rechnungsmodul all of its loaded articles are deleted.
                    if (this.TreeController.IsArtikelgruppeSelected())
                        artikelStammController.ResetArtikelKontoAllRows();
                    else
                        artikelStammController.DeleteAllRows();

                    artikelStammController.SaveCommand.Execute(null);

                    delete.Delete();
                    Save();
                }
                catch (Exception ex)
                {
                    userCommunicator.Info(resources.DeleteCaption, ex.Message);
                    // Reloads both repositories after any failure in the delete sequence.
                    Load();
                }
            }

            OnDeleted();
        }

        /// <summary>
        /// OnImporting lets MainController record the selections. After the import, Load refreshes
        /// the tree before Imported lets them be restored. If the import throws, Imported is not
        /// raised and the error is shown instead.
        /// </summary>
        private void Import(IImport import)
        {
            try
            {
                OnImporting();
                import.Import();
                Load();
                OnImported();
            }
            catch (Exception ex)
            {
                userCommunicator.Info(ml.ml_string(5478, "Importvorgang"), string.Format(ml.ml_string(5479, "Beim Import ist ein Fehler aufgetreten.\n\n{0}"), ex.Message));
            }
        }

        /// <summary>
        /// Export changes no state, so no reload or events follow it; errors are only reported.
        /// </summary>
        private void Export(IExport export)
        {
            try
            {
                export.Export();
            }
            catch (Exception ex)
            {
                userCommunicator.Info(ml.ml_string(5480, "Exportvorgang"), string.Format(ml.ml_string(5481, "Beim Export ist ein Fehler aufgetreten.\n\n{0}"), ex.Message));
            }
        }

        /// <summary>
        /// Rechnungsmodule load before Artikelgruppen, then Loaded fires; no access right is
        /// checked here.
        /// </summary>
        public void Load()
        {
            rechnungsmodule.Load();
            artikelgruppen.Load();
            OnLoaded();
        }

        public int GetModulByArtikel(int artikelId)
        {
            return rechnungsmodule.GetRechnungsModulIdBy(artikelId);
        }

        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnSaving()
        {
            Saving?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnLoaded()
        {
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnImporting()
        {
            Importing?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnImported()
        {
            Imported?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDeleting()
        {
            Deleting?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDeleted()
        {
            Deleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
