/*
 * Reorders the "Auftrag" history so that the current company's orders come last. It asks the
 * database which of the history's integer IDs belong to the selected company. It then clears the
 * history and re-adds the other entries first, followed by the company's own entries. When none of
 * the entries belong to the company, one of the company's orders is added so the history is not
 * left without a company entry.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;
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
            var allAuftraege = historyManager.GetAll("Auftrag");

            if (allAuftraege == null || allAuftraege.Length == 0)
            {
                return;
            }

            var ids = new StringBuilder();

            // The join with gbauftragsart keeps only orders whose type row exists.
            ids.Append($@"
select GBAuftrag.ID 
from gbauftrag 
join gbauftragsart on gbauftragsart.id=#auftragsart 
where gbauftrag.#Firma={firmaSelection.FirmaId} and GBAuftrag.ID in ("
            );

            foreach (ComboItem item in allAuftraege)
            {
                // Only integer values are put into the IN list. Other entries are still re-added
                // below, because they never match a returned row.
                if (item.Wert is int)
                {
                    ids.Append(item.Wert);
                    ids.Append(',');
                }
            }

            // If no integer ID was appended, the text ends with "(" and the method returns with
            // the history untouched.
            if (ids[ids.Length - 1] != ',')
            {
                return;
            }

            ids.Length--;

            ids.Append(")");

            using (DataTable table = dbConnector.CreateTableAndFill(ids.ToString()))
            {
                historyManager.Clear("Auftrag");

                for (int i = 0; i < allAuftraege.Length; i++)
                {
                    var auftrag = allAuftraege[i] as ComboItem;

                    bool isContained = false;
                    foreach (DataRow row in table.Rows)
                    {
                        // Equals on the boxed values matches only when the column value has the
                        // same type as Wert, for example int against int.
                        if (row[0].Equals(auftrag.Wert))
                        {
                            isContained = true;
                            break;
                        }
                    }

                    if (!isContained)
                    {
                        historyManager.Add("Auftrag", auftrag);
                        // Clearing the slot marks the entry as already re-added, so the next loop
                        // adds only the company's entries. For example, with entries 5, 7 and 9
                        // where only 7 belongs to the company, the order of adding is 5, 9, 7.
                        allAuftraege[i] = null;
                    }
                }

                bool needSetValue = false;

                foreach (ComboItem item in allAuftraege)
                {
                    if (item != null)
                    {
                        needSetValue = true;
                        historyManager.Add("Auftrag", item);
                    }
                }

                if (!needSetValue)
                {
                    // There is no ORDER BY, so which of the company's orders is returned is up to
                    // the database. Null means the company has no order.
                    var newAuftragId = dbConnector.ExecuteScalar<int?>($@"select GBAuftrag.ID from gbauftrag join gbauftragsart on gbauftragsart.id=#auftragsart where #Firma={firmaSelection.FirmaId}");
                    if (newAuftragId != null)
                    {
                        //need setting, because when restoring to new firma, the history is clear and no firstindex is set then
                        historyManager.Add("Auftrag", new ComboItem("Auftrag", newAuftragId.Value));
                    }
                }
            }
        }
    }
}
