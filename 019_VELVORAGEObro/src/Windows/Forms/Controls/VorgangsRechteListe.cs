/*
 * Lists every Vorgangsart with a Zugriff checkbox for one rights group, and reads and writes the
 * group's comma-separated Vorgangszugriff id list. Selecting an element sets RechteID and builds
 * the table, which is then bound to the grid. HasChanges and SaveChanges work on that bound table,
 * so a load has to happen before either is called. After loading and after saving, the table's
 * changes are accepted, so only user edits register as changes.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.ML;
using System.Drawing;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class VorgangsRechteListe : GBBasisListe
    {
        /// <summary>
        /// SaveChanges writes nothing while this is -1.
        /// </summary>
        public int RechteID;
        /// <summary>
        /// Table bound to the grid. It is replaced on every load and read by the change, save and
        /// reject members.
        /// </summary>
        private DataTable t;

        public VorgangsRechteListe()
        {
            makeGridStyle();
            ds = new DataSet();
            this.Grid.AllowNew = false;
            this.Grid.AllowDelete = false;
        }

        public override void SetSelect(SelectEventArgs e)
        {
            RechteID = Convert.ToInt32(e.ElementId);
            LoadVorgangsrechteFrom(RechteID);
        }

        public void LoadVorgangsrechteFrom(int rechtegruppeId)
        {
            t = GetTable(rechtegruppeId);
            Grid.DataSource = t;
        }

        protected override void rejectChanges()
        {
            t.RejectChanges();
            base.rejectChanges();
        }

        private DataTable GetTable(int ID)
        {
            // A null result, from a NULL column or no matching group, means access to every
            // Vorgangsart.
            string s = GBDB.Instance.CreateCommand("Select Vorgangszugriff from GBRechtegruppe where GBRechtegruppe.ID = " +
                ID.ToString()).ExecuteScalar() as string;
            DataTable tree = new DataTable();
            // The id is aliased to _ID so it can be the primary key that Rows.Find uses below.
            using (var dadapter = GBDB.Instance.CreateDataAdapter("select ID as _ID, Name,Kurzname from gbvorgangsart"))
            {
                dadapter.Fill(tree);
            }
            tree.Columns.Add("Zugriff", typeof(bool));
            tree.PrimaryKey = new DataColumn[] { tree.Columns["_ID"] };
            // For example, s = "3,7" checks only rows 3 and 7, s = "" leaves all rows unchecked,
            // and null checks all of them.
            if (s == null)
            {
                foreach (DataRow r in tree.Rows)
                {
                    r["Zugriff"] = true;
                }
            }
            else
            {
                foreach (DataRow r in tree.Rows)
                {
                    r["Zugriff"] = false;
                }
                string[] ar = s.Split(',');
                foreach (string ss in ar)
                {
                    // Empty pieces, such as those from doubled or trailing commas, are skipped,
                    // and ids with no matching row are ignored.
                    if (ss != "")
                    {
                        DataRow r = tree.Rows.Find(ss);
                        if (r != null)
                        {
                            r["Zugriff"] = true;
                        }
                    }
                }


            }
            // Accepting here keeps the initial marking from counting as a user change in
            // HasChanges.
            tree.AcceptChanges();
            return tree;
        }

        /// <summary>
        /// Builds three columns. Name and Kurzname are read-only with a beige background, and only
        /// the Zugriff checkbox can be edited.
        /// </summary>
        private void makeGridStyle()
        {
            GBDataGridTableStyle ts = new GBDataGridTableStyle();
            DataGridVorgangNameColumn tb = new DataGridVorgangNameColumn();
            ts.GridColumnStyles.Add(tb);
            tb.MappingName = "Name";
            tb.HeaderText = ml.ml_string(1118,"Name");
            tb.ReadOnly = true;
            tb.Width = 150;
            DataGridVorgangNameColumn tb1 = new DataGridVorgangNameColumn();
            ts.GridColumnStyles.Add(tb1);
            tb1.MappingName = "Kurzname";
            tb1.HeaderText = ml.ml_string(626, "Kurzname");
            tb1.ReadOnly = true;
            tb1.Width = 60;
            VELVORA.Core.Forms.Components.DataGridBoolColumn tb2 = new VELVORA.Core.Forms.Components.DataGridBoolColumn();
            ts.GridColumnStyles.Add(tb2);
            tb2.MappingName = "Zugriff";
            tb2.HeaderText = ml.ml_string(2065, "Zugriff");
            tb2.ReadOnly = false;
            tb2.Width = 60;
            Grid.TableStyles.Add(ts);
        }

        public override bool HasChanges()
        {
            // Commits a checkbox edit still in progress so its row state is updated before the
            // scan.
            Grid.CurrencyManager.EndCurrentEdit();
            foreach (DataRow r in t.Rows)
            {
                if (r.RowState != DataRowState.Unchanged) return true;
            }
            return false;
        }

        public override void SaveChanges()
        {
            // If rows 3 and 7 are checked, this stores "3,7". If none are checked, it stores an
            // empty string, which on reload means no access rather than the all-access that null
            // gives.
            if (RechteID != -1)
            {
                string Zugriff = "";
                foreach (DataRow r in t.Rows)
                {
                    if ((bool)r["Zugriff"])
                    {
                        Zugriff += r["_ID"] + ",";
                    }
                }
                if (Zugriff.EndsWith(","))
                {
                    Zugriff = Zugriff.Substring(0, Zugriff.Length - 1);
                }
                GBDB.Instance.CreateCommand("Update GBRechtegruppe set Vorgangszugriff = '" + Zugriff + "' where GBRechtegruppe.ID = " + RechteID.ToString()).ExecuteNonQuery();
                // Resets the row states so HasChanges reports false until the next edit.
                t.AcceptChanges();
            }
        }

        /// <summary>
        /// Flags every row as modified so HasChanges reports true even without user edits.
        /// </summary>
        public void SetRowsAsModified()
        {
            foreach (DataRow r in t.Rows)
            {
                r.SetModified();
            }
        }



        /// <summary>
        /// Text column for the name fields that paints its cells beige through the BeforePaint
        /// event.
        /// </summary>
        private class DataGridVorgangNameColumn : VELVORA.Core.Forms.Components.DataGridTextBoxColumn
        {
            public DataGridVorgangNameColumn()
                : base()
            {
                this.BeforePaint += new DataGridBeforePaintEventHandler(DataGridDialogNameColumn_BeforePaint);
            }

            private void DataGridDialogNameColumn_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
            {
                e.BackBrush = Brushes.Beige;
            }
        }


    }
}
