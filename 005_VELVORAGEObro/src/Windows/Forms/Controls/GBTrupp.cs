/*
 * Edits a troop by adding, on top of the base object fields, a two-list selector of employees
 * (available and assigned) backed by the GBTruppMitarbeiter link table. SetSelect points the
 * selector at the current troop through fillListBoxen, and HasChanges also checks the selector's
 * data. SaveChanges saves the troop through the base class first, then rewrites all of its link
 * rows in the selector's order.
 */
using System;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTrupp : VELVORA.GEObüro.Windows.Forms.Controls.GBObjekt
    {
        private System.ComponentModel.Container components = null;
        private GBLabel gbLabel1;
        private ListItemSelectorControl listItemSelectorControl1;
        private VELVORA.Core.Forms.Controls.GBTextBox name;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel gbLabel2;
        private ColorButton Farbe;

        public GBTrupp()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region [Designer generated code]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTrupp));
            this.gbLabel1 = new GBLabel();
            this.name = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.listItemSelectorControl1 = new ListItemSelectorControl();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.Farbe = new VELVORA.Core.Forms.Controls.ColorButton();
            this.SuspendLayout();
            // 
            // gbLabel1
            // 
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            this.name.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // listItemSelectorControl1
            // 
            resources.ApplyResources(this.listItemSelectorControl1, "listItemSelectorControl1");
            this.listItemSelectorControl1.Name = "listItemSelectorControl1";
            // 
            // gbLabel2
            // 
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // Farbe
            // 
            this.Farbe.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.Farbe, "Farbe");
            this.Farbe.Name = "Farbe";
            // 
            // GBTrupp
            // 
            this.Controls.Add(this.Farbe);
            this.Controls.Add(this.gbLabel2);
            this.Controls.Add(this.listItemSelectorControl1);
            this.Controls.Add(this.name);
            this.Controls.Add(this.gbLabel1);
            this.Name = "GBTrupp";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        #region [GBObjekt Overrides]
        public override bool HasChanges()
        {
            bool Changed = base.HasChanges();

            // The selector's dataset is checked only when the base fields are unchanged and the
            // selector has a view; a change in either one makes the result true.
            if (!Changed && listItemSelectorControl1.DataView != null)
            {
                Changed = listItemSelectorControl1.DataView.Table.DataSet.HasChanges();
            }

            return Changed;
        }

        private void fillListBoxen(String id)
        {
            // The display name is "Nachname, Vorname". With Vorname null, the SQL concatenation
            // gives null and isnull drops the comma. With Nachname null, the whole name falls back
            // to the FirmaOhneLF expression.
            String adressname = string.Format("isnull (Nachname + isnull(', ' + Vorname, ''), {0})",
                (new AdressDataManager()).FirmaOhneLF);

            // When the settings ask for it, the employee's short name and a tab character go in
            // front of the display name.
            String name_camp = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor(nameof(GBMitarbeiter)) ?
                $"{nameof(GBMitarbeiter)}.{nameof(GBMitarbeiter.Name)} + Char(9) + " 
                : string.Empty;
            

            listItemSelectorControl1.SELECT = name_camp + adressname + " Name, GBMitarbeiter.ID";
            // The left join matches only link rows of this troop, so #Trupp null marks an employee
            // outside it (available list) and not null marks one already assigned.
            listItemSelectorControl1.FROM = "GBMitarbeiter join GBAdresse a on #Adresse=a.ID left join GBTruppMitarbeiter on GBMitarbeiter.ID=#Mitarbeiter and #Trupp=" + id;

            // The available list also leaves out employees whose gesperrt time has passed,
            // compared with the current time in Central European time.
            listItemSelectorControl1.WHEREDaten = "#Trupp is null and " + 
                "(GBMitarbeiter.gesperrt is null or GBMitarbeiter.gesperrt > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))";

            listItemSelectorControl1.WHEREAusgewählt = "#Trupp is not null";
            listItemSelectorControl1.ORDERBYDaten = "Name";
            listItemSelectorControl1.ORDERBYAusgewählt = "_Sortierung,Name";

            listItemSelectorControl1.Active = true;
            listItemSelectorControl1.DisplayMember = "Name";
            listItemSelectorControl1.ValueMember = "ID";
        }

        public override void SetSelect(SelectEventArgs e)
        {
            if (e.ElementId != null)
            {
                base.SetSelect(e);

                // The connection is set before fillListBoxen, which ends by activating the
                // selector.
                listItemSelectorControl1.Connection = GBDB.Connection;

                fillListBoxen(e.ElementId);
            }
            else
            {
                // With no element, the first table of ds is emptied and -1 is passed as the troop
                // ID for the join.
                if (ds != null && ds.Tables.Count > 0)
                {
                    ds.Tables[0].Clear();
                }

                listItemSelectorControl1.Connection = GBDB.Connection;

                fillListBoxen("-1");
            }
        }

        public override void SaveChanges()
        {
            System.Collections.ArrayList am = new System.Collections.ArrayList();	// zu verknüpfende

            // Collects the IDs of the rows still shown in the selector's view, in view order,
            // before the base save runs.
            foreach (System.Data.DataRowView row in listItemSelectorControl1.DataView)
            {
                if (row.Row.RowState != System.Data.DataRowState.Deleted)
                {
                    am.Add(row.Row["ID"]);
                }
            }

            // The troop row is saved first, because the link rows below take their troop ID from
            // ds.Tables[0].Rows[0]["ID"].
            base.SaveChanges();

            System.Data.DataSet dataset = new System.Data.DataSet();

            using (var adapter = GBDB.Instance.CreateDataAdapter("select * from GBTruppMitarbeiter where #Trupp=" + ds.Tables[0].Rows[0]["ID"]?.ToString(), d => new Core.Data.CommandBuilder(d, true, false)))
            {
                adapter.Fill(dataset);

                foreach (System.Data.DataRow row_db in dataset.Tables[0].Rows)		// delete all
                {
                    row_db.Delete();
                }

                int sort = 0;

                foreach (int mitarbeiterid in am)		// insert new values
                {
                    // Each new row's first two columns, in select * order, get the troop ID and
                    // the employee ID, and _Sortierung counts up from 0; for example, IDs 7 then 3
                    // become (troop, 7, 0) and (troop, 3, 1).
                    dataset.Tables[0].Rows.Add(new object[] { ds.Tables[0].Rows[0]["ID"], mitarbeiterid })["_Sortierung"] = sort++;
                }

                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // One Update call sends the deletes and inserts together, and then both lists
                    // are reloaded from the database.
                    adapter.Update(dataset.Tables[0]);
                    fillListBoxen(ds.Tables[0].Rows[0]["ID"].ToString());

                    Cursor.Current = Cursors.Default;
                }

                catch (System.Data.OleDb.OleDbException dbe)
                {
                    Cursor.Current = Cursors.Default;

                    foreach (System.Data.OleDb.OleDbError dberr in dbe.Errors)
                    {
                        // SQLSTATE class 23 is an integrity constraint violation, reported here as
                        // duplicate rows. Other OleDb errors are thrown again as they are.
                        if (dberr.SQLState.StartsWith("23"))
                        {
                            throw new DataBaseException(VELVORA.GEObüro.ML.ml.ml_string(2569, "Gleiche Zeilen existieren in einer Tabelle, die dies nicht erlaubt."), dbe, this);
                        }
                    }
                    throw;
                }
            }
        }

        protected override bool Delete()
        {
            bool deleted = base.Delete();

            // The selector is deactivated whether or not the base delete succeeded.
            listItemSelectorControl1.Active = false;

            return deleted;
        }

        #endregion

        #region [Report Overrides]
        public override bool WriteReport(ReportWriter rp)
        {
            rp.Write(listItemSelectorControl1.queryListBoxAusgewählt);

            return base.WriteReport(rp);
        }
        #endregion
    }
}
