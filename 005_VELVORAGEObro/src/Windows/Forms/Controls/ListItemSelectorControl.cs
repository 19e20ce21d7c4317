/*
 * Fills two tables of one DataSet from an OleDb connection with the same column list and source,
 * but with separate WHERE and ORDER BY parts. Each list box is bound to its table's DefaultView,
 * and rows move between the tables via the arrow buttons or a double-click. Setting Active to true
 * runs Laden, so Connection, SELECT, FROM and the clauses must be set first. Moves change only the
 * DataSet, after an AcceptChanges, so the row states record what was chosen or dropped; nothing
 * here writes back to the database.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Two lists filled from the database with the same SELECT and FROM: the rows that can still be
    /// chosen (WHEREDaten) and the chosen rows (WHEREAusgewählt). Moving a row between the lists
    /// changes the data set, and DataView gives the chosen rows in list order.
    /// </summary>
    public class ListItemSelectorControl : XtraUserControl
    {
        /// <summary>
        /// Holds the tables Daten and Ausgewählt, which exist only after a load; this is why
        /// DatenTabelle and AusgewähltTabelle can be null.
        /// </summary>
        private readonly DataSet dataSet = new DataSet();
        private readonly SimpleButton buttonHinzufügen;
        private readonly SimpleButton buttonEntfernen;
        private bool active;
        private string displayMember = "";
        private string valueMember = "";

        public ListItemSelectorControl()
        {
            Name = "ListItemSelectorControl";
            queryListBoxDaten = new ListBox { Name = "queryListBoxDaten", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
            queryListBoxAusgewählt = new ListBox { Name = "queryListBoxAusgewählt", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
            buttonHinzufügen = new SimpleButton { Name = "buttonHinzufügen", Text = ">", Dock = DockStyle.Top };
            buttonEntfernen = new SimpleButton { Name = "buttonEntfernen", Text = "<", Dock = DockStyle.Top };
            // Each direction is wired to its button and to a double-click on the source list. Both
            // pass the list whose selection is read, plus the source and target tables.
            buttonHinzufügen.Click += (_, __) => Verschieben(queryListBoxDaten, DatenTabelle, AusgewähltTabelle);
            buttonEntfernen.Click += (_, __) => Verschieben(queryListBoxAusgewählt, AusgewähltTabelle, DatenTabelle);
            queryListBoxDaten.DoubleClick += (_, __) => Verschieben(queryListBoxDaten, DatenTabelle, AusgewähltTabelle);
            queryListBoxAusgewählt.DoubleClick += (_, __) => Verschieben(queryListBoxAusgewählt, AusgewähltTabelle, DatenTabelle);

            var buttons = new Panel { Dock = DockStyle.Fill };
            buttons.Controls.Add(buttonEntfernen);
            buttons.Controls.Add(buttonHinzufügen);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.Controls.Add(queryListBoxDaten, 0, 0);
            layout.Controls.Add(buttons, 1, 0);
            layout.Controls.Add(queryListBoxAusgewählt, 2, 0);
            Controls.Add(layout);
        }

        public ListBox queryListBoxDaten { get; }
        public ListBox queryListBoxAusgewählt { get; }

        public OleDbConnection Connection { get; set; }
        public string SELECT { get; set; }
        public string FROM { get; set; }
        public string WHEREDaten { get; set; }
        public string WHEREAusgewählt { get; set; }
        public string ORDERBYDaten { get; set; }
        public string ORDERBYAusgewählt { get; set; }

        /// <summary>
        /// The chosen rows, in the order of the list; null until the lists are loaded.
        /// </summary>
        public DataView DataView => AusgewähltTabelle?.DefaultView;

        public string DisplayMember
        {
            get => displayMember;
            set
            {
                // Null is stored as an empty member, so the getter never returns null; the field
                // also keeps the value for Laden to re-apply after rebinding.
                displayMember = value ?? "";
                queryListBoxDaten.DisplayMember = displayMember;
                queryListBoxAusgewählt.DisplayMember = displayMember;
            }
        }

        public string ValueMember
        {
            get => valueMember;
            set
            {
                valueMember = value ?? "";
                queryListBoxDaten.ValueMember = valueMember;
                queryListBoxAusgewählt.ValueMember = valueMember;
            }
        }

        /// <summary>
        /// Setting it loads both lists from the database again; switching it off empties them.
        /// </summary>
        public bool Active
        {
            get => active;
            set
            {
                // Setting true reloads every time, even when Active was already true. Setting
                // false unbinds the lists before their tables are dropped.
                active = value;
                if (active)
                {
                    Laden();
                }
                else
                {
                    queryListBoxDaten.DataSource = null;
                    queryListBoxAusgewählt.DataSource = null;
                    dataSet.Tables.Clear();
                }
            }
        }

        private DataTable DatenTabelle => dataSet.Tables.Contains("Daten") ? dataSet.Tables["Daten"] : null;

        private DataTable AusgewähltTabelle => dataSet.Tables.Contains("Ausgewählt") ? dataSet.Tables["Ausgewählt"] : null;

        private void Laden()
        {
            queryListBoxDaten.DataSource = null;
            queryListBoxAusgewählt.DataSource = null;
            dataSet.Tables.Clear();
            // Without a connection no tables exist, so Verschieben returns early and DataView
            // gives null.
            if (Connection == null)
            {
                return;
            }

            Füllen("Daten", WHEREDaten, ORDERBYDaten);
            Füllen("Ausgewählt", WHEREAusgewählt, ORDERBYAusgewählt);
            // Marks every filled row unchanged, so afterwards only moved rows carry Added or
            // Deleted states.
            dataSet.AcceptChanges();

            // DefaultView shows current rows only, so deleted rows drop out of a list and added
            // rows appear at its end.
            queryListBoxDaten.DataSource = DatenTabelle.DefaultView;
            queryListBoxAusgewählt.DataSource = AusgewähltTabelle.DefaultView;
            DisplayMember = displayMember;
            ValueMember = valueMember;
        }

        private void Füllen(string tabelle, string where, string orderBy)
        {
            // For example, SELECT "ID, Name", FROM "T", an empty where and orderBy "Name" give
            // "select ID, Name from T order by Name". A null or empty clause is left out together
            // with its keyword.
            string sql = "select " + SELECT + " from " + FROM
                + (string.IsNullOrEmpty(where) ? "" : " where " + where)
                + (string.IsNullOrEmpty(orderBy) ? "" : " order by " + orderBy);
            using (var adapter = new OleDbDataAdapter(sql, Connection))
            {
                adapter.Fill(dataSet, tabelle);
            }
        }

        /// <summary>
        /// Moves the selected rows of a list to the end of the other list.
        /// </summary>
        private void Verschieben(ListBox von, DataTable quelle, DataTable ziel)
        {
            // Before a load, or after one without a connection, both tables are missing and
            // nothing moves.
            if (quelle == null || ziel == null)
            {
                return;
            }

            // The selection is copied first because deleting a row removes it from the bound view,
            // and so from SelectedItems, while the loop runs.
            var rows = new DataRowView[von.SelectedItems.Count];
            von.SelectedItems.CopyTo(rows, 0);
            foreach (DataRowView row in rows)
            {
                // ItemArray copies the values into a new row of the target, which relies on both
                // tables having the same columns in the same order.
                ziel.Rows.Add(row.Row.ItemArray);
                // Delete marks a loaded row Deleted but removes a row added by an earlier move
                // outright. Moving a row there and back therefore leaves a new Added row in the
                // source and its first copy still marked Deleted.
                row.Delete();
            }
        }
    }
}
