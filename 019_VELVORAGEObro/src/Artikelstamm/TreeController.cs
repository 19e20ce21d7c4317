/*
 * Holds the tree selection of the article master and connects it to the RechnungsmodulController.
 * The selection can be set by item, module id, article group Guid, article id or main node type.
 * Each real change raises SelectedItemChanged, which refreshes the five commands' CanExecute state
 * and sets the resource name. Module lookups search the LV, Ko and Standard items of the
 * TreeItemReader, which is rebuilt whenever the controller raises Loaded.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Commands;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Forms;
using VELVORA.GEObüro.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Artikelstamm
{
	public class TreeController
	{
		public event EventHandler SelectedItemChanged;
		private readonly RechnungsmodulController controller;

		private ITreeItem selectedItem;

		private readonly TreeItemReader treeItemReader;

		public TreeItemReader TreeItemReader
		{
			get { return treeItemReader; }
		}

		public RechnungsmodulController RechnungsmodulController
		{
			get
			{
				return controller;
			}
		}

		public int? SelectedModulId
		{
			get
			{
				var modul = GetSelectedModul();
				// This is null when no module item is selected or the module is not readable, and
				// ArtikelPolicyManager then falls back to read-only.
				return (modul != null && modul.IsReadable) ? modul.Id as int? : null;
			}
			set
			{
				// First throws when no module item has this id, and every item is cast to
				// ModulTreeItem. Setting null clears the selection.
				SelectedItem = value is int ?
					GetCurrentModulItems().First(o => ((value as int?) == ((ModulTreeItem)o).Content.Id))
					: null;
			}
		}

		/// <summary>
		/// Representiert die Selektierung im Tree
		/// </summary>
		public ITreeItem SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				// Compares by reference, so selecting the same item again raises no event.
				if (selectedItem != value)
				{
					selectedItem = value;
					OnSelectedItemChanged();
				}
			}
		}

		/// <summary>
		/// These are the main node types. SetModulByType ignores any other type.
		/// </summary>
		private IEnumerable<Type> hauptpunkteTypes = new[] { typeof(MainArtikelgruppenItem),
			typeof(MainLeistungsverzeichnisItem), typeof(MainModulItem), typeof(MainStandardItem) };

		public TreeController(RechnungsmodulController controller, TreeItemReader treeItemReader, IResources resources)
		{
			this.treeItemReader = treeItemReader;
			this.controller = controller;
			// Back-reference so that the controller can reach the selection.
			this.controller.TreeController = this;
			controller.Loaded += (_, __) =>
			{
				treeItemReader.Build();
			};

			SelectedItemChanged += (_, __) =>
			{
				((DefaultCommand<object>)this.controller.NewCommand).RaiseCanExecuteChanged();
				((DefaultCommand<object>)this.controller.RenameCommand).RaiseCanExecuteChanged();
				((DefaultCommand<object>)this.controller.ImportCommand).RaiseCanExecuteChanged();
				((DefaultCommand<object>)this.controller.DeleteCommand).RaiseCanExecuteChanged();
				((DefaultCommand<object>)this.controller.ExportCommand).RaiseCanExecuteChanged();
				// When the selection is cleared, the previous resource name stays.
				if (SelectedItem != null)
					resources.ResourceName = SelectedItem.GetType().Name;
			};
		}

		private IEnumerable<ITreeItem> GetCurrentModulItems()
		{
			var empty = new ITreeItem[0];
			// Null lists count as empty, so lookups still work while some groups are not loaded.
			return (TreeItemReader.LvItems ?? empty).Concat(TreeItemReader.KoItems ?? empty).Concat(TreeItemReader.StandardItems ?? empty);
		}

		private IRechnungsmodul GetSelectedModul()
		{
			// Matches by identity. An article group or main node selection gives null.
			var selectedItem = GetCurrentModulItems()?.FirstOrDefault(o => o == SelectedItem);
			return (selectedItem as ModulTreeItem)?.Content;
		}

		public void SetModulByArtikel(int artikelId)
		{
			this.SelectedModulId = this.RechnungsmodulController.GetModulByArtikel(artikelId);
		}

		public void SetModulByType(Type t)
		{
			if (IsHauptpunktType(t))
			{
				SelectedItem = TreeItemReader.GetMainItemByType(t);
			}
		}

		public bool IsHauptpunktType(Type t)
		{
			return hauptpunkteTypes.Contains(t);
		}

		public bool IsArtikelgruppeSelected()
		{
			return SelectedItem is ArtikelgruppeTreeItem;
		}

		public object GetSelectedId()
		{
			// The module id is returned as an int and the group id as a Guid. SetModulBy accepts
			// these same forms, so a saved id can restore the selection.
			return SelectedItem is ModulTreeItem && ((ModulTreeItem)SelectedItem).Content.IsReadable ?
				((ModulTreeItem)SelectedItem).Content.Id as object
				: SelectedItem is ArtikelgruppeTreeItem && ((ArtikelgruppeTreeItem)SelectedItem).Content.IsReadable ?
				((ArtikelgruppeTreeItem)SelectedItem).Content.Id as object
				: null;
		}

		public void SetModulBy(object id)
		{
			// Ids of any other type, including null, leave the selection unchanged.
			if (id is int)
				SelectedModulId = ((int)id);
			if (id is Guid)
				SetModulByArtikelgruppe((Guid)id);
		}

		private void SetModulByArtikelgruppe(Guid guid)
		{
			// First throws when no article group has this Guid.
			this.SelectedItem = this.TreeItemReader.ArtikelgruppenItems.First(o => ((ArtikelgruppeTreeItem)o).Content.Id == guid);
		}

		/// <summary>
		/// Stellt die Selektierung auf den Hauptpunkt Kostenordnungen.
		/// </summary>
		public void SetSelectedItemToKostenordnungen()
		{
			SetModulByType(typeof(MainModulItem));
		}

		/// <summary>
		/// Stellt die Selektierung auf den Hauptpunkt Leistungsverzeichnisse.
		/// </summary>
		public void SetSelectedItemToLeistungsverzeichnisse()
		{
			SetModulByType(typeof(MainLeistungsverzeichnisItem));
		}

		/// <summary>
		/// Stellt die Selektierung auf den Hauptpunkt Artikelgruppen.
		/// </summary>
		public void SetSelectedItemToArtikelgruppen()
		{
			SetModulByType(typeof(MainArtikelgruppenItem));
		}

		protected virtual void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, EventArgs.Empty);
		}
	}
}
