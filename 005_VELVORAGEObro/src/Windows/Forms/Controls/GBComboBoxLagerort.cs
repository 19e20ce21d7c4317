/*
 * A storage-location combo box with dynamic search. All locations are loaded into a static
 * DataTable, and each gets a slash-separated path from its root down. That path is used as the
 * item's display name and as the text that searches match. Matches become an ID IN filter. The
 * <undefiniert> entry (-2) is mapped to and from DBNull in SelectedValue.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;

using static VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxLagerort : DynamicSearchComboBox
    {
        [DefaultValue((string)null)]
        public override object SelectedValue
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }

                object selvalue = base.SelectedValue;
                // With the transform on, -2 is reported as DBNull. AllID (-3) passes through
                // unchanged.
                if (TransformUndefinedIDToDBNull)
                {
                    if (selvalue is int && (int)selvalue == UndefiniertID)
                    {
                        selvalue = DBNull.Value;
                    }
                }

                return selvalue;
            }
            set
            {
                if (DesignMode)
                {
                    return;
                }

                object selvalue = value;
                // DBNull selects the <undefiniert> entry, which mirrors the getter.
                if (selvalue is DBNull)
                {
                    selvalue = UndefiniertID;
                }
                base.SelectedValue = selvalue;
            }
        }

        [DefaultValue(true)]
        public bool TransformUndefinedIDToDBNull { get; set; } = true;

        /// <summary>
        /// Static so that the nested LagerortComboItem can look up paths. Each new control replaces
        /// it with a fresh table.
        /// </summary>
        private static DataTable lagerortTable;

        public GBComboBoxLagerort()
        {
            if (DesignMode)
            {
                return;
            }
            DynamicSearchActive = true;
            // The table must exist before fillLagerortTable runs and before any item is built.
            lagerortTable = new DataTable();
            comboItemClass = typeof(LagerortComboItem);
            defaultItems = new ComboItem[] { new ComboItem(ml_string(2824, "<undefiniert>"), UndefiniertID) };
            fillLagerortTable();
            Sorted = true;
        }

        /// <summary>
        /// Zeigt Item Alle im ComboBoxEdit, somit kann Lagerort bei der Suche auf Alle gesetzt werden. 
        /// </summary>
        public void AddAllLagerorte()
        {
            // Replaces the default items, so <Alle Lagerorte> (-3) comes before <undefiniert>
            // (-2).
            defaultItems = new ComboItem[] { new ComboItem(ml_string(2824, "<Alle Lagerorte>"), AllID), new ComboItem(ml_string(2824, "<undefiniert>"), UndefiniertID) };
        }

        public const int AllID = -3;
        public const int UndefiniertID = -2;

        protected override void GetNextItems()
        {
            base.GetNextItems();
            // The locations are reloaded after each batch so that the paths reflect current data.
            fillLagerortTable();
        }

        private void fillLagerortTable()
        {
            // Clear removes rows but keeps columns, so the Pfad column survives repeated fills.
            // That is why it is added only when missing.
            lagerortTable.Clear();
            string sql = "SELECT ID,#Lagerort#übergeordnet, Name FROM gblagerort";
            using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.Fill(lagerortTable);
            }
            if (!lagerortTable.Columns.Contains("Pfad"))
            {
                lagerortTable.Columns.Add("Pfad", typeof(string));
            }

            // Starts at root locations, which have no parent. Each root's path is its name, and
            // descendants are then walked recursively.
            foreach (DataRow row in lagerortTable.Select("[#Lagerort#übergeordnet] IS NULL"))
            {
                row["Pfad"] = row["Name"];
                setLagerOrtPfad((int)row["ID"], (string)row["Pfad"]);
            }
        }

        private void setLagerOrtPfad(int parentID, string parentPfad)
        {
            foreach (DataRow row in lagerortTable.Select("[#Lagerort#übergeordnet] = " + parentID.ToString()))
            {
                // For example, root "Halle" (ID 1), child "Regal" with parent 1, and its child
                // "Fach" get "Halle", "Halle/Regal" and "Halle/Regal/Fach".
                row["Pfad"] = parentPfad + "/" + row["Name"];
                setLagerOrtPfad((int)row["ID"], (string)row["Pfad"]);

            }
        }

        protected override string ProcessSearch(string search)
        {
            // The search is escaped for LIKE and matched anywhere in the path. "Regal" finds both
            // "Halle/Regal" and "Halle/Regal/Fach", and a null search matches every path.
            var result = lagerortTable.Select("Pfad like '%" + SchnellStartUnschärfeFilter.EscapeLikeValue(search ?? string.Empty) + "%'");
            // The leading 0 keeps the IN list non-empty. No match yields "ID IN (0)", and matches
            // 4 and 7 yield "ID IN (0,4,7)" once the trailing comma is cut.
            StringBuilder idstring = new StringBuilder("0,");
            foreach (DataRow item in result)
            {
                idstring.Append(item["ID"]);
                idstring.Append(",");
            }

            if (idstring.Length > 0)
            {
                idstring.Length--;
                search = $"ID IN ({idstring.ToString()})";
            }

            return search;
        }

        public class LagerortComboItem : SQLComboItem
        {
            public LagerortComboItem(OleDbDataReader dr) : base(dr)
            {
                // When the ID is found in the shared table, the database name is replaced by the
                // full path.
                DataRow[] filteredRows = lagerortTable.Select("ID = " + Wert?.ToString());
                if (filteredRows.Length > 0)
                {
                    name = (string)filteredRows[0]["Pfad"];
                }
            }

            public LagerortComboItem(string name, object wert) : base(name, wert)
            {
            }
        }
    }
}
