/*
 * Reorders the "Auftrag" history against the current firm. It collects the int IDs from the
 * history and queries which of them are Aufträge of the firm with an Auftragsart. It then clears
 * the history and re-adds it in two passes: first the items not found by the query, including any
 * with a non-int value, then the found ones. If none were found, one Auftrag ID of the firm is
 * added as a new entry.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using ComboItem = VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;

namespace VELVORA.GEObüro.Data
{
	public class HistoryManagerSorter
	{
		private readonly HistoryManager historyManager;
		private readonly IFirmaSelection firmaSelection;
		private readonly IDbConnector dbConnector;

		public HistoryManagerSorter(IDbConnector dbConnector, HistoryManager historyManager, IFirmaSelection firmaSelection)
		{
			this.historyManager = historyManager;
			this.dbConnector = dbConnector;
			this.firmaSelection = firmaSelection;
		}

		public void SortHistory()
		{
			var history = historyManager.GetAll("Auftrag");
			if (history == null || history.Length == 0)
			{
				return;
			}
			
			var idsHistory = new StringBuilder();
			idsHistory.Append(@"
select GBAuftrag.ID 
from gbauftrag 
join gbauftragsart on gbauftragsart.id=#auftragsart 
where gbauftrag.#Firma=" + firmaSelection.FirmaId + " and GBAuftrag.ID in (");

			foreach (ComboItem auftrag in history)
			{
				if (auftrag.Wert is int)
				{
					idsHistory.Append(auftrag.Wert);
					idsHistory.Append(',');
				}
			}

			// When no history item had an int value, the builder still ends with "(" and the
			// method returns with the history unchanged and no query sent.
			if (idsHistory[idsHistory.Length - 1] != ',')
			{
				return;
			}

			// Drops the trailing comma, so IDs 4 and 9 give "in (4,9)".
			idsHistory.Length--;
			idsHistory.Append(")");
			DataTable result = new DataTable();

			using (OleDbDataAdapter da = dbConnector.CreateDataAdapter(idsHistory.ToString()))
			{
				da.Fill(result);
			}

			historyManager.Clear("Auftrag");
			for (int i = 0; i < history.Length; i++)
			{
				var item = history[i] as ComboItem;
				bool isInAuftragsartHistory = false;

				foreach (DataRow row in result.Rows)
				{
					if (row[0].Equals(item.Wert))
					{
						isInAuftragsartHistory = true;
						break;
					}
				}

				if (!isInAuftragsartHistory)
				{
					historyManager.Add("Auftrag", item);
					// A null marks the item as already re-added, so the second pass keeps only
					// items found in the query result.
					history[i] = null;
				}
			}

			bool itemAdded = false;
			foreach (ComboItem item in history)
			{
				if (item != null)
				{
					itemAdded = true;
					historyManager.Add("Auftrag", item);
				}
			}

			// No history item belongs to the firm, so the ID from the first row of the firm's
			// Aufträge, if it is an int, becomes the only entry.
			if (!itemAdded)
			{
				object auftragsart = dbConnector.CreateCommand("select GBAuftrag.ID from gbauftrag join gbauftragsart on gbauftragsart.id=#auftragsart where #Firma=" + firmaSelection.FirmaId).ExecuteScalar();
				if (auftragsart is int)
				{
					historyManager.Add("Auftrag", new ComboItem("Auftrag", auftragsart));
				}
			}
		}
	}
}
