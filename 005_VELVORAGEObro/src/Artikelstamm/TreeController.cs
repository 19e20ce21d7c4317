/*
 * Holds the selection of the article master's module tree and translates between tree items and
 * module or article group ids. It links itself into the RechnungsmodulController and rebuilds the
 * tree items through TreeItemReader whenever that controller raises Loaded. On each selection
 * change it refreshes the controller's command states and passes the selected item's type name to
 * the resources. SetModulBy and SetModulByArtikel select programmatically and set IsUpdating for
 * the duration.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;

using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Artikelstamm {
    public class TreeController {
        RechnungsmodulController controller;

        private ITreeItem selectedItem;
        /// <summary>
        /// The four top-level header item types; SetModulByType acts only on these.
        /// </summary>
        readonly IEnumerable<Type> hauptpunkteTypes = new[] {
            typeof (MainArtikelgruppenItem),
            typeof (MainLeistungsverzeichnisItem),
            typeof (MainModulItem),
            typeof (MainStandardItem)
        };
        public event EventHandler SelectedItemChanged;

        readonly TreeItemReader treeItemReader;
        public TreeItemReader TreeItemReader { get { return treeItemReader; } }

        public RechnungsmodulController RechnungsmodulController { get { return controller; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public TreeController(RechnungsmodulController controller, TreeItemReader treeItemReader, IResources resources)
        {
            this.treeItemReader = treeItemReader;
            this.controller = controller;
            // Back-reference so the RechnungsmodulController can reach this instance.
            this.controller.TreeController = this;
            // Tree items exist only after the controller has loaded, which is why the item lists
            // read below may still be null.
            controller.Loaded += (_, __) => treeItemReader.Build();
            // Subscribed in the constructor, so these refreshes run before any handlers that other
            // code adds later.
            SelectedItemChanged += (_, __) =>
                                       {
                                           this.controller.NewCommand.RaiseCanExecuteChanged();
                                           this.controller.RenameCommand.RaiseCanExecuteChanged();
                                           this.controller.ImportCommand.RaiseCanExecuteChanged();
                                           this.controller.DeleteCommand.RaiseCanExecuteChanged();
                                           this.controller.ExportCommand.RaiseCanExecuteChanged();
                                           // A null selection keeps the last resource name.
                                           if (SelectedItem != null)
                                               resources.ResourceName = SelectedItem.GetType().Name;
                                       };
        }

        private IEnumerable<ITreeItem> GetCurrentModulItems() {
            // Null lists from the reader count as empty. Article group items are not part of this
            // sequence, so selecting an article group yields no module.
            ITreeItem[] empty = new ITreeItem[] {};
            return (TreeItemReader.LvItems ?? empty)
                .Concat(TreeItemReader.KoItems ?? empty)
                .Concat(TreeItemReader.StandardItems ?? empty);
        }

        /// <summary>
        /// Gets the current module associated with the selected item.
        /// </summary>
        /// <returns>The current module associated with the selected item, or null if no module is selected.</returns>
        private IRechnungsmodul GetSelectedModul()
        {
            var moduls = GetCurrentModulItems();
            // The match is by reference, so if a rebuild creates new item instances, a previously
            // selected instance no longer matches any module.
            var selectedModul= moduls?.FirstOrDefault(o => o == SelectedItem);
            return (selectedModul as ModulTreeItem)?.Content;
        }

        public bool IsUpdating { get; private set; }

        /// <summary>
        /// Einstellen der Selektion durch Vorgabe des betreffenden Artikels
        /// </summary>
        public void SetModulByArtikel(int artikelId)
        {
            try
            {
                // The try/finally resets IsUpdating even when the lookup or the selection throws.
                BeginUpdate();
                SelectedModulId = controller.GetModulByArtikel(artikelId);
            }
            finally
            {
                EndUpdate();
            }
        }
        /// <summary>
        /// Unterdrückt die Dispatch-Logik bei der Selektierung (Modulbaum), wenn der Vorgang nicht durch den User ausgelöst wird.
        /// </summary>
        private void BeginUpdate()
        {
            IsUpdating = true;
        }
        /// <summary>
        /// Aktiviert wieder die Dispatch-Logik bei der Selektierung (Modulbaum), wenn der Vorgang nicht durch den User ausgelöst wird.
        /// </summary>
        private void EndUpdate()
        {
            IsUpdating = false;
        }
        /// <see cref="ModulId" />
        public int? SelectedModulId {
            get {
                var modul = GetSelectedModul();
                // Unreadable modules report no id. For example, a selected readable module with Id
                // 7 gives 7, while an unreadable module or a header selection gives null.
                return modul != null && modul.IsReadable ? modul.Id : (int?) null;
            }
          set
          {
            // null clears the selection. An id with no matching module makes First throw
            // InvalidOperationException, and each item checked is cast to ModulTreeItem, so the
            // module lists must hold only those.
            SelectedItem = value is int ? GetCurrentModulItems().First(o => ((ModulTreeItem)o).Content.Id == value) : null;
          }
        }
        
        public void SetModulByType(Type t)
        {
            // Types other than the four header types are ignored, and the selection stays as it
            // is.
            if (IsHauptpunktType(t)) SelectedItem = treeItemReader.GetMainItemByType(t);
        }

        public bool IsHauptpunktType(Type t) {
            return hauptpunkteTypes.Contains(t);
        }

        /// <see cref="SelectedItem" />
        public ITreeItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Reference comparison: setting the same instance again raises no event.
                if (ReferenceEquals(selectedItem, value)) return;
                selectedItem = value;

                // The event fires before SelectedItemId is updated, so handlers still see the
                // previous item's id there.
                OnSelectedItemChanged();

                SelectedItemId = selectedItem?.Id;
            }
        }

        public string SelectedItemId { get; private set; }

        public bool IsArtikelgruppeSelected()
        {
            return SelectedItem is ArtikelgruppeItem;
        }

        /// <see cref="ModulId" />
        /// <see cref="ArtikelgruppeId" />
        public object GetSelectedId() {
            // Returns a boxed int for a readable module, or the group's Content.Id for a readable
            // article group; SetModulBy accepts these same shapes, so the value round-trips.
            if (SelectedItem is ModulTreeItem && ((ModulTreeItem)SelectedItem).Content.IsReadable) {
                return ((ModulTreeItem)SelectedItem).Content.Id;
            }
            else if (SelectedItem is ArtikelgruppeItem && ((ArtikelgruppeItem)SelectedItem).Content.IsReadable) {
                return ((ArtikelgruppeItem)SelectedItem).Content.Id;
            } else {
                return null;
            }
        }

        /// <see cref="ModulId" />
        /// <see cref="ArtikelgruppeId" />
        public void SetModulBy(object id) {
            try {
                BeginUpdate();
                // An int selects a module and a Guid selects an article group; any other value,
                // null included, changes nothing.
                if (id is int)
                    SelectedModulId = (int)id;
                if (id is Guid)
                    SetModulByArtikelgruppe((Guid)id);                    
            }
            finally {
                EndUpdate();
            }
        }
        private void SetModulByArtikelgruppe(Guid guid) {
            // Throws InvalidOperationException when no article group has this id.
            SelectedItem = TreeItemReader.ArtikelgruppenItems.First(o => ((ArtikelgruppeItem)o).Content.Id == guid);
        }

        public void SetSelectedItemToKostenordnungen() {
            SetModulByType(typeof(MainModulItem));
        }
        public void SetSelectedItemToLeistungsverzeichnisse()
        {
            SetModulByType(typeof (MainLeistungsverzeichnisItem));
        }
        public void SetSelectedItemToArtikelgruppen()
        {
            SetModulByType(typeof (MainArtikelgruppenItem));
        }

        protected virtual void OnSelectedItemChanged()
        {
            // Does nothing when there are no subscribers; being virtual, it lets subclasses add
            // their own handling around the event.
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
