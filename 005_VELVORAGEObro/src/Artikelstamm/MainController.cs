/*
 * Connects the Artikelstamm, tree, Rechnungsmodul and move controllers through their events and
 * offers a reload command. Before the articles reload, pending edits are saved if the user may
 * save; otherwise they are discarded after a notice. A change of tree selection first adjusts the
 * filter condition and then reloads the articles. Around imports and reloads, the tree selection
 * and the focused article are recorded in the stored fields and restored afterwards, and
 * LoadSelections clears those fields each time.
 */
using Autofac;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Artikelstamm
{
    public class MainController
    {
        private readonly ArtikelstammController artikelstammController;
        private readonly TreeController treeController;

        public ArtikelstammController ArtikelstammController { get => artikelstammController; }
        public TreeController TreeController { get => treeController; }
        public RechnungsmodulController RechnungsmodulController { get => TreeController.RechnungsmodulController; }

        public DefaultCommand ReloadCommand { get; private set; }

        /// <summary>
        /// A snapshot written by StoreSelections and used once by LoadSelections; null means there
        /// is nothing to restore.
        /// </summary>
        private object storedModulId;
        private Type storedMainItem;
        private int? storedArtikelstammId;

        public MainController(
            ArtikelstammController artikelstammController,
            ArtikelArchiver artikelArchiver,
            TreeController treeController,
            ArtikelMoveController artikelMoveController,
            IUserCommunicator userCommunicator,
            IComponentContext context)
        {
            this.treeController = treeController;
            this.artikelstammController = artikelstammController;

            artikelstammController.Loading += (a, _) =>
            {
                // Runs at the start of every ArtikelstammController.Load, before the list is
                // replaced, so unsaved edits are either stored or dropped with a message.
                if (artikelstammController.HasChanges())
                {
                    if (artikelstammController.SaveCommand.CanExecute(null))
                    {
                        artikelstammController.SaveCommand.Execute(null);
                    }
                    else
                    {
                        userCommunicator.Info(ML.ml.ml_string(5041, "Artikel laden"), ML.ml.ml_string(5042, "Speichern ist nicht möglich. Änderungen werden verworfen."));
                    }
                }
            };

            RechnungsmodulController.Importing += (a, _) => StoreSelections();
            RechnungsmodulController.Imported += (a, _) => LoadSelections();
            // Archiving happens inside the Saving event, before the repository writes.
            artikelstammController.Saving += (a, _) => artikelArchiver.Archive();

            ReloadCommand = new DefaultCommand(
                o => Reload(),
                (o) => RechnungsmodulController != null
                );

            treeController.SelectedItemChanged += (a, _) =>
            {
                // A condition manager is resolved for each selection, with the selected tree item
                // as its constructor argument. AdjustCondition must run before Load so the new
                // filter applies, and this handler is subscribed before the one below, so it runs
                // first.
                context.Resolve<IConditionManager>(new TypedParameter(typeof(ITreeItem), treeController.SelectedItem)).AdjustCondition();
                artikelstammController.Load();
            };

            artikelMoveController.ItemMoving += (a, e) =>
            {
                // Without the right to save, the move is cancelled instead of going ahead.
                if (artikelstammController.SaveCommand.CanExecute(null))
                {
                    artikelstammController.SaveCommand.Execute(null);
                }
                else
                    e.Cancel = true;
            };
            artikelMoveController.ItemMoved += (a, _) => artikelstammController.Load();
            treeController.SelectedItemChanged += (a, _) => artikelMoveController.SourceItem = treeController.SelectedItem;
        }

        /// <summary>
        /// The order matters: selections are captured before the reloads replace the tree and the
        /// list, and restored after both have finished.
        /// </summary>
        private void Reload()
        {
            StoreSelections();

            RechnungsmodulController.Load();
            artikelstammController.Load();

            LoadSelections();
        }

        private void StoreSelections()
        {
            storedModulId = treeController.GetSelectedId();
            // The item type is recorded only when something is selected; otherwise storedMainItem
            // stays null, as LoadSelections left it.
            if (treeController.SelectedItem != null)
                storedMainItem = treeController.SelectedItem.GetType();

            storedArtikelstammId = artikelstammController.GetFocusedArtikelId();
        }

        private void LoadSelections()
        {
            treeController.SetModulByType(storedMainItem);
            treeController.SetModulBy(storedModulId);

            // The Contains check keeps Select from throwing when the focused article vanished
            // during the reload or import.
            if (storedArtikelstammId is int artikelId && artikelstammController.Contains(artikelId))
                artikelstammController.Select(artikelId);

            // Cleared so that a stale snapshot is never applied a second time.
            storedModulId = null;
            storedMainItem = null;
            storedArtikelstammId = null;
        }
    }
}
