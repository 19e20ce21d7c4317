/*
 * Shows an editable grid of employee groups, one row per group, with a duration and an hourly
 * rate, for either the inside or the outside variant chosen by Innen. SetBerechnung loads fresh
 * rows from the database for the calculation's rate id and swaps them into the calculation's
 * InnenTable or AussenTable. It then copies durations and rates over from the table it replaced
 * and binds the grid. Users may drag rows into a new order. When the hosting form closes with OK,
 * the Settings getter records that order as a list of group ids, and the Settings setter later
 * puts the bound table back in that order.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public partial class MitarbeitergruppenZeitListe : GBBasisListe, IBerechnungControl
    {

        /// <summary>
        /// Wraps the base settings in a MitarbeitergruppenZeitListeSettings so the row order is
        /// kept with them. The getter refreshes the stored order only when the form's result is OK,
        /// so after a cancelled dialog it returns the order saved earlier.
        /// </summary>
        public override object Settings
        {
            get
            {
                if (FindForm().DialogResult == DialogResult.OK)
                {
                    SaveOrderToSettings();
                }
                settings.Settings = base.Settings;
                return settings;
            }
            set
            {
                if (value is MitarbeitergruppenZeitListeSettings)
                {
                    settings = (MitarbeitergruppenZeitListeSettings)value;
                    if (settings.MitarbeiterGruppenIdOrder != null)
                    {
                        // Reorders, in place, the rows of the table currently bound to the grid,
                        // before the base settings are applied.
                        ReOrderTable(DataGrid.DataView.Table);
                    }
                    base.Settings = settings.Settings;
                }
                else
                {
                    // Any other settings object goes straight to the base class and leaves the
                    // stored order as it was.
                    base.Settings = value;
                }
            }
        }

        /// <summary>
        /// Decides which table of the calculation SetBerechnung replaces, which rate column the
        /// query reads, and the _aussen value of every row.
        /// </summary>
        [DefaultValue(false)]
        public bool Innen { get; set; }

        private MitarbeitergruppenZeitListeSettings settings = new MitarbeitergruppenZeitListeSettings();
		
        public MitarbeitergruppenZeitListe()
		{
			InitializeComponent();
            // The group id column stays in the table for matching and ordering but is hidden from
            // the user.
            HiddenColumns = new string[] { "#Mitarbeitergruppe" };
            DataGrid.AllowDelete = false;
            DataGrid.AllowNew = false;
            DataGrid.AllowSorting = false;
            // Rows come from the query, so adding, deleting and sorting are turned off. Moving
            // stays on so the user can set the order that SaveOrderToSettings records.
            DataGrid.AllowRowMoving = true;
        }

        /// <summary>
        /// Replaces any earlier list with the ids in current view order. For example, rows shown as
        /// groups 7, 3, 5 give [7, 3, 5]. The cast expects an int in every row's
        /// #Mitarbeitergruppe.
        /// </summary>
        public void SaveOrderToSettings()
        {
            settings.MitarbeiterGruppenIdOrder = new List<int>();
            foreach (var row in DataGrid.DataView)
            {
                int id = (int)((DataRowView)row)["#Mitarbeitergruppe"];
                settings.MitarbeiterGruppenIdOrder.Add(id);
            }
        }

        protected override VELVORA.Core.Forms.Components.CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);
            // The group name comes from the database, so only that column is read-only; Dauer and
            // Stundensatz stay editable.
            if (c.ColumnName == "Mitarbeitergruppe")
            {
                cs.ReadOnly = true;
            }
            return cs;
        }
		
		private MitarbeitergruppenZeitabrechnung berechnung;

        /// <summary>
        /// The argument must be a MitarbeitergruppenZeitabrechnung, or the cast throws
        /// InvalidCastException. The previous table is read before it is replaced so its values can
        /// be carried into the new one.
        /// </summary>
        public void SetBerechnung(AbrechnungsartBerechnung berechnung)
        {
            this.berechnung = (MitarbeitergruppenZeitabrechnung)berechnung;
            var newTable = CreateStundensatzTableFor(this.berechnung.StundensatzId);
            var tableInBerechnung = Innen ? this.berechnung.InnenTable : this.berechnung.AussenTable;
            if (Innen)
            {
                this.berechnung.InnenTable = newTable;
            }
            else
            {
                this.berechnung.AussenTable = newTable;
            }
            // On first use the calculation has no table yet, and the new table keeps the query's
            // zero durations.
            if (tableInBerechnung != null)
            {
                TransferData(tableInBerechnung, newTable);
            }
            setDataSource(newTable);
        }

        /// <summary>
        /// Merges rows by group id. A group present in both tables gets the source Dauer and
        /// Stundensatz, overwriting the query's values. A group present only in the source is
        /// appended, so groups the query no longer returns are kept. Only the first matching
        /// destination row is updated.
        /// </summary>
        private void TransferData(DataTable srcTable, DataTable destTable)
        {
            foreach (DataRow srcRow in srcTable.Rows)
            {
                int idGruppe = (int)srcRow["#Mitarbeitergruppe"];
                var destRows = destTable.Select("[#Mitarbeitergruppe]=" + idGruppe.ToString());
                if (destRows.Length > 0)
                {
                    destRows[0]["Dauer"] = srcRow["Dauer"];
                    destRows[0]["Stundensatz"] = srcRow["Stundensatz"];
                }
                else
                {
                    var row = destTable.NewRow();
                    // The source table may name this column MitarbeitergruppeName or, when built
                    // by this class, Mitarbeitergruppe as the new table does.
                    row["Mitarbeitergruppe"] = srcTable.Columns.Contains("MitarbeitergruppeName") ? srcRow["MitarbeitergruppeName"] : srcRow["Mitarbeitergruppe"];
                    row["Dauer"] = srcRow["Dauer"];
                    row["#Mitarbeitergruppe"] = srcRow["#Mitarbeitergruppe"];
                    row["Stundensatz"] = srcRow["Stundensatz"];
                    destTable.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Rebuilds the table in place from a copy. Rows whose ids appear in the saved order come
        /// first, in that order, followed by the remaining rows in their current order. For
        /// example, order [5, 2] over rows 2, 3, 5 gives 5, 2, 3. Ids with no row are skipped, and
        /// each row is imported once because it is removed from the copy when used.
        /// </summary>
        private void ReOrderTable(DataTable table)
        {
            var tableCopy = table.Copy();
            table.Rows.Clear();
            foreach (var id in settings.MitarbeiterGruppenIdOrder)
            {
                DataRow[] rows = tableCopy.Select($"[#Mitarbeitergruppe]={id}");
                if (rows != null && rows.Length > 0)
                {
                    var row = rows[0];
                    table.ImportRow(row);
                    tableCopy.Rows.Remove(row);
                }
            }
            foreach (DataRow row in tableCopy.Rows)
            {
                table.ImportRow(row);
            }
        }


        /// <summary>
        /// Builds one row per group returned by the rate query for the given id. Dauer starts at 0,
        /// Stundensatz comes from the inside or outside rate column, and _aussen is 0 for inside
        /// and 1 for outside.
        /// </summary>
        private DataTable CreateStundensatzTableFor(int stundensatzId)
        {
            var stundensatz = Innen ? "StundensatzInnen" : "StundensatzAussen";
            var aussen = Innen ? 0 : 1;
            var stundensatzSql = new MitarbeitergruppeStundensatzQuery() { Id = stundensatzId };

            // Uses the rate query as a subselect and joins it to GBMitarbeitergruppe to get each
            // group's name.
            var sql = $@"
SELECT GBMitarbeitergruppe.Name as 'Mitarbeitergruppe', cast(0 as float) as Dauer, {stundensatz} Stundensatz, {aussen} as _aussen, #Mitarbeitergruppe 
FROM ({stundensatzSql.Select}) a inner join GBMitarbeitergruppe on a.#Mitarbeitergruppe = GBMitarbeitergruppe.ID
";
            var tbl = new DataTable
            {
                TableName = "Gruppen"
            };
            using (var da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.Fill(tbl);
            }
            return tbl;
        }
    }

    [Serializable]
    public class MitarbeitergruppenZeitListeSettings : GEObüro.BaseSettings
    {
        /// <summary>
        /// Group ids in display order. Null means no order was saved, and the setter then leaves
        /// the rows as loaded.
        /// </summary>
        public List<int> MitarbeiterGruppenIdOrder { get; set;}
    }
}
