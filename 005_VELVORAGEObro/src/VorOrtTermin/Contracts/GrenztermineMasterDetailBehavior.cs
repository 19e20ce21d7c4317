/*
 * Gives each master row of a DevExpress grid one detail relation, "Beteiligte", whose children are
 * the view model's detail items whose superordinate Vorgang id equals the master row's ID.
 * Filtered child lists are cached per ID in a dictionary. That dictionary is emptied whenever the
 * view model reports a new DetailsDataSource. Around each run of the load command, the IDs of
 * expanded master rows are collected before loading. Those rows are expanded again afterwards,
 * deferred through BeginInvoke on the grid control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.VorOrtTermin.Contracts
{
	public class GrenztermineMasterDetailBehavior
	{
		/// <summary>
		/// Reads the view model's detail source on every access, so it must be an IList of detail
		/// items or null; FilterItems turns null into an empty list.
		/// </summary>
		private IList<IGrenztermineDetailsItem> AllItems => (IList<IGrenztermineDetailsItem>)viewModel.DetailsDataSource;

		/// <summary>
		/// Child lists keyed by master row ID; each ID is filtered once and then served from here
		/// until DetailsDataSource changes.
		/// </summary>
		private Dictionary<int, List<IGrenztermineDetailsItem>> itemsDict = new Dictionary<int, List<IGrenztermineDetailsItem>>();
		private readonly GridView gridViewMain;
		private readonly GrenztermineViewModel viewModel;
		private readonly AutoGridColumnInitializer autoGridColumnInitializer;
		/// <summary>
		/// IDs of master rows that were expanded when loading began; filled by SaveExpandedRows,
		/// consumed and cleared by ExpandStoredRows.
		/// </summary>
		private HashSet<int> expandedRowsVorgangsIds = new HashSet<int>();

		public GrenztermineMasterDetailBehavior(GridView gridViewMain, GrenztermineViewModel viewModel, AutoGridColumnInitializer autoGridColumnInitializer)
		{
			this.autoGridColumnInitializer = autoGridColumnInitializer;
			this.viewModel = viewModel;
			this.gridViewMain = gridViewMain;

			InitEvents();
		}

		private void InitEvents()
		{
			gridViewMain.MasterRowGetRelationCount += GridView_MasterRowGetRelationCount;
			gridViewMain.MasterRowEmpty += GridView_MasterRowEmpty;
			gridViewMain.MasterRowGetRelationName += GridView_MasterRowGetRelationName;
			gridViewMain.MasterRowGetChildList += GridView_MasterRowGetChildList;
			viewModel.LoadCommand.Executing += (_, __) =>
			{
				SaveExpandedRows();
			};
			viewModel.LoadCommand.Executed += (_, __) =>
			{
				// Führen Sie die Methode ExpandStoredRows() im nächsten UI-Zyklus aus
				gridViewMain.GridControl.BeginInvoke(new Action(ExpandStoredRows));
			};

			viewModel.PropertyChanged += Notify_PropertyChanged;
		}

		private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A replaced detail source makes every cached list stale, so the whole cache is
			// dropped and refilled lazily on the next empty check or expand.
			if (e.PropertyName == nameof(viewModel.DetailsDataSource))
			{
				itemsDict.Clear();
			}
		}

		private void GridView_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
		{

			var vorgangsId = ((IGrenztermineItem)gridViewMain.GetRow(e.RowHandle)).ID;
			var itemsVorgang2Details = GetFilteredItems(vorgangsId);

			e.ChildList = itemsVorgang2Details;
		}

		/// <summary>
		/// MasterRowEmpty and MasterRowGetChildList both go through here, so the list built for the
		/// empty check is the same instance later handed to the grid as child list.
		/// </summary>
		private List<IGrenztermineDetailsItem> GetFilteredItems(int vorgangsId)
		{
			if (!itemsDict.TryGetValue(vorgangsId, out var itemsVorgang2Details))
			{
				itemsVorgang2Details = FilterItems(vorgangsId);
				itemsDict.Add(vorgangsId, itemsVorgang2Details);
			}

			return itemsVorgang2Details;
		}

		private List<IGrenztermineDetailsItem> FilterItems(int vorgangsId)
		{
			// With no detail source, an empty list is returned, and GetFilteredItems caches it
			// like any other result until the source changes.
			if (AllItems == null)
			{
				return new List<IGrenztermineDetailsItem>();
			}
			return AllItems.Where(item => item.GetVorgangÜbergeordnetId() == vorgangsId).ToList();
		}

		private void GridView_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
		{
			if (e.RelationIndex == 0)
			{
				e.RelationName = "Beteiligte";
			}
		}

		private void GridView_MasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
		{
			int vorgangsId = ((IGrenztermineItem)gridViewMain.GetRow(e.RowHandle)).ID;
			var itemsVorgang2Details = GetFilteredItems(vorgangsId);

			// Rows without details report empty, so the grid does not offer to expand them.
			e.IsEmpty = !itemsVorgang2Details.Any();
		}

		private void GridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
		{
			// Exactly one relation per master row, which is why only relation index 0 receives a
			// name.
			e.RelationCount = 1;
		}

		private void SaveExpandedRows()
		{
			// Adds to the set without clearing it; clearing happens only after ExpandStoredRows
			// has run.
			foreach (var expandedRow in gridViewMain.GetExpandedRows<IGrenztermineItem>())
			{
				expandedRowsVorgangsIds.Add(expandedRow.ID);
			}
		}

		private void ExpandStoredRows()
		{
			if (!expandedRowsVorgangsIds.Any())
			{
				return;
			}

			try
			{
				// BeginUpdate and EndUpdate batch all expansions into one redraw; the finally
				// block ends the update and empties the set even if an expansion throws.
				gridViewMain.BeginUpdate();
				ExpandRows(expandedRowsVorgangsIds);
			}
			finally
			{
				gridViewMain.EndUpdate();
				expandedRowsVorgangsIds.Clear();
			}
		}

		private void ExpandRows(HashSet<int> expandedRowsVorgangsIds)
		{
			// Walks data row handles 0 to DataRowCount - 1 and expands each row whose ID was
			// saved; saved IDs missing after the reload are simply not matched.
			for (int i = 0; i < gridViewMain.DataRowCount; i++)
			{
				var grenztermin = (IGrenztermineItem)gridViewMain.GetRow(i);
				if (expandedRowsVorgangsIds.Contains(grenztermin.ID))
				{
					gridViewMain.SetMasterRowExpanded(i, true);
				}
			}
		}
	}
}
