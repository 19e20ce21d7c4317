/*
 * Shows an address's communication entries (phone, mobile, fax, e-mail, web) from
 * GBAdresseKommunikation in a grid, where a context menu changes a row's type, deletes rows or
 * makes the current types the default. SetSelect loads the rows. For a new element (id "-1") it
 * adds one empty row per type in stdKommunikationstyp, and the Settings property persists that
 * array. Phone and fax values typed starting with "-" get the prefix of the first phone number.
 * SaveChanges(int) stamps each remaining row with the address id and its position, formats numbers
 * and calls the base save. SaveToSubAdresses replays the grid's added, deleted and modified rows
 * onto other addresses, matching by type and original value, then records user and time on the
 * addresses it changed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;

using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using System.Collections;
    using System.Collections.Generic;

    using VELVORA.GEObüro.Adresse.Data;

    public class GBAdresseKommunikationListe : GBBasisListe
    {
        private ContextMenuStrip contextMenuStrip;

        /// <summary>
        /// Each type item carries its Kommunikationstyp in Tag, set in the constructor;
        /// contextMenuStrip_Opening hides the item matching the current row and
        /// kommunikationstypItem_Click writes the Tag into that row.
        /// </summary>
        private ToolStripMenuItem menuItemDelete, telefonToolStripMenuItem, mobilToolStripMenuItem, faxToolStripMenuItem, eMailToolStripMenuItem, webToolStripMenuItem;

        private ToolStripSeparator toolStripMenuItem1;

        private ToolStripSeparator toolStripMenuItem2;

        private ToolStripMenuItem alsStandardDefinierenToolStripMenuItem;

        /// <summary>
        /// Formats phone numbers into _Wert during both save paths; created only outside design
        /// mode and disposed in Dispose.
        /// </summary>
        private AdressDataManager adressManager;

        /// <summary>
        ///     Gibt die erforderlichen Designervariablen an.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Wraps the base settings in an array of the type name, the default types and the base
        /// value, so the default types persist along with the rest.
        /// </summary>
        public override object Settings
        {
            get
            {
                return new object[] { this.GetType().Name, this.stdKommunikationstyp, base.Settings };
            }

            set
            {
                // Only an array whose first element equals this type's name is unpacked; any other
                // value, such as settings stored by the base class alone, goes to the base
                // unchanged.
                var sa = value as object[];
                if (sa != null && this.GetType().Name.Equals(sa.GetValue(0)))
                {
                    this.stdKommunikationstyp = (Kommunikationstyp[])sa.GetValue(1);
                    base.Settings = sa.GetValue(2);
                    return;
                }

                base.Settings = value;
            }
        }

        /// <summary>
        /// Types seeded as empty rows, in this order, for a new address; replaced by the Settings
        /// setter and by the set-as-default menu item.
        /// </summary>
        private Kommunikationstyp[] stdKommunikationstyp = new[]
            {
				Kommunikationstyp.Telefon,
				Kommunikationstyp.Telefax,
				Kommunikationstyp.Mobil,
				Kommunikationstyp.eMail
			};

        public GBAdresseKommunikationListe()
        {
            // Data manager, header texts, mouse handler and order are set up only at run time and
            // before InitializeComponent, so the designer never creates the data manager.
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                // los geht's
                this.adressManager = new AdressDataManager();
                this.MappingHeaderTextHash.Add("TYP", " ");
                this.MappingHeaderTextHash.Add("NAME", ml.ml_string(2028, "Hinweis"));
                Grid.MouseDown += this.Grid_MouseDown;
                // Sortierung is the column SaveChanges(int) fills with each row's position in the
                // grid.
                this.Order = "Sortierung";
            }

            this.InitializeComponent();
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                // The editors are created only to take their images for the matching menu items.
                var emailEdit = new EmailEdit();
                var faxEdit = new FaxEdit();
                var telefonEdit = new TelefonEdit();
                var webEdit = new WebEdit();
                var handyEdit = new HandyEdit();

                this.telefonToolStripMenuItem.Image = telefonEdit.Image;
                this.mobilToolStripMenuItem.Image = handyEdit.Image;
                this.faxToolStripMenuItem.Image = faxEdit.Image;
                this.eMailToolStripMenuItem.Image = emailEdit.Image;
                this.webToolStripMenuItem.Image = webEdit.Image;

                // The Opening handler changes only items with a Tag, so the separators and the
                // delete and default items, which keep a null Tag, are never hidden.
                this.telefonToolStripMenuItem.Tag = Kommunikationstyp.Telefon;
                this.mobilToolStripMenuItem.Tag = Kommunikationstyp.Mobil;
                this.faxToolStripMenuItem.Tag = Kommunikationstyp.Telefax;
                this.eMailToolStripMenuItem.Tag = Kommunikationstyp.eMail;
                this.webToolStripMenuItem.Tag = Kommunikationstyp.Web;
                // The grid's own delete and ContextMenu are switched off, leaving deletes and type
                // changes to contextMenuStrip, which InitializeComponent assigns as the grid's
                // ContextMenuStrip.
                Grid.AcceptDelete = false;
                Grid.ContextMenu = null;
            }
        }

        /// <summary>
        ///     Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // The field is set to null after disposing, so a second call does not dispose the data
            // manager again.
            base.Dispose(disposing);
            if (disposing && this.adressManager != null)
            {
                this.adressManager.Dispose();
                this.adressManager = null;
            }
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        ///     Erforderliche Methode für die Designerunterstützung.
        ///     Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(GBAdresseKommunikationListe));
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.telefonToolStripMenuItem = new ToolStripMenuItem();
            this.mobilToolStripMenuItem = new ToolStripMenuItem();
            this.faxToolStripMenuItem = new ToolStripMenuItem();
            this.eMailToolStripMenuItem = new ToolStripMenuItem();
            this.webToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.menuItemDelete = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.alsStandardDefinierenToolStripMenuItem = new ToolStripMenuItem();
            ((ISupportInitialize)(Grid)).BeginInit();
            ((ISupportInitialize)(GBControlConvertedLayout)).BeginInit();
            GBControlConvertedLayout.SuspendLayout();
            ((ISupportInitialize)(layoutControlGroupAnsicht)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grid
            // 
            Grid.AllowRowMoving = true;
            Grid.ContextMenuStrip = this.contextMenuStrip;
            // 
            // GBControlConvertedLayout
            // 
            GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            GBControlConvertedLayout.Controls.SetChildIndex(ansicht, 0);
            GBControlConvertedLayout.Controls.SetChildIndex(Grid, 0);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.telefonToolStripMenuItem,
            this.mobilToolStripMenuItem,
            this.faxToolStripMenuItem,
            this.eMailToolStripMenuItem,
            this.webToolStripMenuItem,
            this.toolStripMenuItem1,
            this.menuItemDelete,
            this.toolStripMenuItem2,
            this.alsStandardDefinierenToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // telefonToolStripMenuItem
            // 
            this.telefonToolStripMenuItem.Name = "telefonToolStripMenuItem";
            resources.ApplyResources(this.telefonToolStripMenuItem, "telefonToolStripMenuItem");
            this.telefonToolStripMenuItem.Click += new System.EventHandler(this.kommunikationstypItem_Click);
            // 
            // mobilToolStripMenuItem
            // 
            this.mobilToolStripMenuItem.Name = "mobilToolStripMenuItem";
            resources.ApplyResources(this.mobilToolStripMenuItem, "mobilToolStripMenuItem");
            this.mobilToolStripMenuItem.Click += new System.EventHandler(this.kommunikationstypItem_Click);
            // 
            // faxToolStripMenuItem
            // 
            this.faxToolStripMenuItem.Name = "faxToolStripMenuItem";
            resources.ApplyResources(this.faxToolStripMenuItem, "faxToolStripMenuItem");
            this.faxToolStripMenuItem.Click += new System.EventHandler(this.kommunikationstypItem_Click);
            // 
            // eMailToolStripMenuItem
            // 
            this.eMailToolStripMenuItem.Name = "eMailToolStripMenuItem";
            resources.ApplyResources(this.eMailToolStripMenuItem, "eMailToolStripMenuItem");
            this.eMailToolStripMenuItem.Click += new System.EventHandler(this.kommunikationstypItem_Click);
            // 
            // webToolStripMenuItem
            // 
            this.webToolStripMenuItem.Name = "webToolStripMenuItem";
            resources.ApplyResources(this.webToolStripMenuItem, "webToolStripMenuItem");
            this.webToolStripMenuItem.Click += new System.EventHandler(this.kommunikationstypItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
            this.menuItemDelete.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // alsStandardDefinierenToolStripMenuItem
            // 
            this.alsStandardDefinierenToolStripMenuItem.Name = "alsStandardDefinierenToolStripMenuItem";
            resources.ApplyResources(this.alsStandardDefinierenToolStripMenuItem, "alsStandardDefinierenToolStripMenuItem");
            this.alsStandardDefinierenToolStripMenuItem.Click += new System.EventHandler(this.alsStandardDefinierenToolStripMenuItem_Click);
            // 
            // GBAdresseKommunikationListe
            // 
            this.EnableAnsichten = false;
            this.Name = "GBAdresseKommunikationListe";
            this.Controls.SetChildIndex(GBControlConvertedLayout, 0);
            ((ISupportInitialize)(Grid)).EndInit();
            ((ISupportInitialize)(GBControlConvertedLayout)).EndInit();
            GBControlConvertedLayout.ResumeLayout(false);
            ((ISupportInitialize)(layoutControlGroupAnsicht)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Makes the cell under the pointer current, so the context menu and type change act on the
        /// row that was clicked, not on the previously current one.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            if (Grid.Hti.Type == DataGrid.HitTestType.Cell)
            {
                Grid.CurrentCell = new DataGridCell(Grid.Hti.Row, Grid.Hti.Column);
            }
        }

        /// <summary>
        /// Only Typ, Wert and Name are set up; any other column returns the passed style untouched.
        /// Typ gets a button column whose new rows default to 0, and committing a Wert cell runs
        /// csWert_AfterCommit.
        /// </summary>
        protected override CustomDataGridColumnStyle CreateColumnStyle(
            DataColumn c,
            CustomDataGridColumnStyle cs)
        {
            switch (c.ColumnName)
            {
                case "Typ":
                    cs = new KommunikationstypButtonColumn(this);
                    cs = base.CreateColumnStyle(c, cs);
                    c.DefaultValue = 0;
                    cs.Width = 26;
                    break;

                case "Wert":
                    cs = new DataGridTextBoxColumn();
                    cs = base.CreateColumnStyle(c, cs);
                    (cs).AfterCommit += this.csWert_AfterCommit;
                    cs.Width = 120;
                    break;

                case "Name":
                    cs = base.CreateColumnStyle(c, cs);
                    cs.Width = 90;
                    break;
            }

            return cs;
        }

        /// <summary>
        /// Returns the Wert of the first non-deleted row of the given type in table order, or null
        /// if there is none; deleted rows are skipped because their current values cannot be read.
        /// </summary>
        public string FindFirstWert(Kommunikationstyp typ)
        {
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                if ((Kommunikationstyp)row["typ"] == typ)
                {
                    return row["Wert"].ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Completes a phone or fax value typed as an extension: the first phone number up to its
        /// last "-" is put in front. With a first number "0711-1234-0" and input "-25", di is 9 and
        /// the value becomes "0711-1234-25". If the edited row is itself the first phone row, its
        /// own "-25" is found, di is 0 and nothing changes, as when no phone row exists.
        /// </summary>
        private void csWert_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            var rowView = e.Row as DataRowView;
            var typ = (Kommunikationstyp)rowView["typ"];
            var wert = rowView["Wert"].ToString();

            // Telefon oder Fax
            if ((typ == Kommunikationstyp.Telefax) || (typ == Kommunikationstyp.Telefon))
            {
                if (wert.StartsWith("-"))
                {
                    // erste Telefonnummer suchen
                    var d = this.FindFirstWert(Kommunikationstyp.Telefon);
                    if (d != null)
                    {
                        var di = d.LastIndexOf("-");
                        if (di > 1)
                        {
                            var s = wert;
                            rowView["Wert"] = d.Substring(0, di) + s;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports no changes for a missing element or the id "-1", including the empty rows seeded
        /// for it.
        /// </summary>
        public override bool HasChanges()
        {
            return this.CurrentElem != null
                   && this.CurrentElem.ElementId != "-1"
                   && base.HasChanges();
        }

        /// <summary>
        /// For id "-1" the query is filtered to address -1 and the table then gets one new row per
        /// default type; any other id passes the unfiltered statement to the base.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            var sql = "SELECT * from GBAdresseKommunikation";
            if (e.ElementId == "-1")
            {
                sql += " WHERE #adresse=-1";
            }

            e = new SelectEventArgs(e, sql);
            base.SetSelect(e);

            var tb = ds.Tables[0];

            // These defaults give seeded and later added rows an empty value and position 0
            // instead of null, so they must be set before the rows below are created.
            tb.Columns["Wert"].DefaultValue = "";
            tb.Columns["Sortierung"].DefaultValue = 0;
            if (e.ElementId == "-1")
            {
                foreach (var typ in this.stdKommunikationstyp)
                {
                    var row = tb.NewRow();
                    row["Typ"] = typ;
                    tb.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Replays the grid's pending changes onto the communication rows of the given addresses,
        /// loaded into tb; ds.Tables[0] is only read here. The grid's rows belong to another
        /// address, so rows are matched by type and original value rather than by key, and
        /// da.Update writes only tb.
        /// </summary>
        public void SaveToSubAdresses(int[] ids)
        {
            var sql = "select * from GBAdresseKommunikation where #Adresse IN ({0}) order by #Adresse";
            sql = string.Format(sql, GBDB.GetIdAuflistung(ids));
            var tb = new DataTable();
            var changedAddressIds = new ArrayList();
            using (var da = GBDB.Instance.CreateDataAdapter(sql, _ => { new CommandBuilder(_, true); }))
            {
                da.Fill(tb);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row.RowState == DataRowState.Added)
                    {
                        foreach (var id in ids)
                        {
                            // Copies all column values of the added row and replaces #Adresse with
                            // each target id, so two ids turn one added row into two new rows.
                            tb.Rows.Add(row.ItemArray)["#Adresse"] = id;
                        }
                    }
                    else if (row.RowState == DataRowState.Deleted)
                    {
                        // Count is read once and deleting only marks a row, so indexes stay valid.
                        // A deleted grid row's values can only be read in its Original version.
                        var count = tb.Rows.Count;
                        for (var i = 0; i < count; i++)
                        {
                            //	wichtig ist hier, mit "if (tb.Rows[i].RowState == DataRowState.Deleted)" die Rows 
                            //	abzuarbeiten, welche gerade gelöscht werden, denn sonst kommt beim nächsten 
                            //	Speichern zur Datenbank wieder eine Exception wegen Constraints
                            var trow = tb.Rows[i];
                            if (trow.RowState != DataRowState.Deleted && trow.RowState != DataRowState.Added
                                && trow["typ"].Equals(row["typ", DataRowVersion.Original])
                                && trow["Wert"].Equals(row["Wert", DataRowVersion.Original]))
                            {
                                trow.Delete();
                            }
                        }
                    }
                    else if (row.RowState == DataRowState.Modified)
                    {
                        // Only a change of type or value is replayed; a change to Name or
                        // Sortierung alone leaves the other addresses as they are.
                        var origin = (Kommunikationstyp)row["typ", DataRowVersion.Original];
                        var current = (Kommunikationstyp)row["typ"];
                        var valueW = row["Wert", DataRowVersion.Original];
                        var valueN = row["Wert"];
                        if (origin != current || !valueW.Equals(valueN))
                        {
                            // Holds the address of the last row changed. Because tb is ordered by
                            // #Adresse, each grid row changes at most one row per address. A row
                            // that ends up unchanged does not set it.
                            object updatedAdresse = null;
                            foreach (DataRow trow in tb.Rows)
                            {
                                // Only rows still Unchanged qualify, so a row already edited for
                                // an earlier grid row, cloned or deleted in this pass is left
                                // alone.
                                if (trow.RowState == DataRowState.Unchanged && (Kommunikationstyp)trow["typ"] == origin
                                    && !trow["#Adresse"].Equals(updatedAdresse))
                                {
                                    // A row holding exactly the old value takes the new value
                                    // whole, along with the grid row's _Wert.
                                    if (trow["Wert"].Equals(valueW))
                                    {
                                        trow["Wert"] = valueN;
                                        trow["_Wert"] = row["_Wert"];
                                    }
                                    else
                                    {
                                        // Otherwise only phone, fax and e-mail get a partial
                                        // update; for other types such a row stays unchanged.
                                        switch (current)
                                        {
                                            case Kommunikationstyp.Telefon:
                                            case Kommunikationstyp.Telefax:

                                                // Carries the edit from the old to the new grid
                                                // value over to this row's own number; _Wert is
                                                // reformatted only when the number really changed.
                                                var changes = new PhoneNumberChanges(valueW.ToString(), valueN.ToString());
                                                var curValue = trow["Wert"].ToString();
                                                var newValue = changes.ApplyChangesTo(curValue);
                                                if (newValue != curValue)
                                                {
                                                    trow["Wert"] = newValue;
                                                    trow["_Wert"] = this.adressManager.GetFormatedNumber(newValue);
                                                }

                                                break;

                                            case Kommunikationstyp.eMail:
                                                var valueWArray = valueW.ToString().Split("@".ToCharArray());
                                                var valueNArray = valueN.ToString().Split("@".ToCharArray());
                                                var trowValArray = trow["Wert"].ToString().Split("@".ToCharArray());
                                                if (valueWArray.Length == trowValArray.Length && valueNArray.Length == trowValArray.Length)
                                                {
                                                    for (var i = 0; i < trowValArray.Length; i++)
                                                    {
                                                        if (valueWArray[i] == trowValArray[i] && valueWArray[i] != valueNArray[i])
                                                        {
                                                            trowValArray[i] = valueNArray[i];
                                                        }
                                                    }

                                                    var newWert = string.Join("@", trowValArray);
                                                    if (newWert != trow["Wert"].ToString())
                                                    {
                                                        trow["Wert"] = newWert;
                                                    }
                                                }

                                                break;
                                        }
                                    }

                                    // Only rows that really changed get the new type and count as
                                    // updated; Name is carried over only where it still equals the
                                    // grid row's original name.
                                    if (trow.RowState == DataRowState.Modified)
                                    {
                                        trow["typ"] = (int)current;
                                        if (trow["Name"].Equals(row["Name", DataRowVersion.Original]))
                                        {
                                            trow["Name"] = row["Name"];
                                        }

                                        if (!changedAddressIds.Contains(trow["#Adresse"]))
                                        {
                                            changedAddressIds.Add(trow["#Adresse"]);
                                        }

                                        updatedAdresse = trow["#Adresse"];
                                    }
                                }
                            }
                        }
                    }
                }

                da.Update(tb);
            }

            // Stamps the current user and the current time in Central European time on every
            // address a modified row changed; added and deleted rows alone do not add an address
            // to this list.
            sql = "update GBAdresse set #Benutzer_#geändert = {0}, "
                  + "Datum_geändert = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') where ID in({1})";
            sql = string.Format(sql, GBForm.UserID, GBDB.GetIdAuflistung((int[])changedAddressIds.ToArray(typeof(int))));
            GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
        }

        /// <summary>
        /// Saving goes through SaveChanges(int), which supplies the address id.
        /// </summary>
        public override void SaveChanges()
        {
        }

        /// <summary>
        /// Does nothing when read-only. Every non-deleted row gets the address id and a position
        /// from 0 in table order, e.g. rows A, deleted B, C get 0 and 1. The Unchanged check below
        /// sees the state after these assignments.
        /// </summary>
        public void SaveChanges(int adressID)
        {
            if (this.ReadOnly)
            {
                return;
            }

            var i = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                row["#Adresse"] = adressID;
                row["Sortierung"] = i++;

                if (row.RowState == DataRowState.Unchanged)
                {
                    continue;
                }

                // Kommunikation geändert. Muss die formatierte Nummer geändert werden?
                var kt = (Kommunikationstyp)row["typ"];
                // Only phone, fax and mobile values are formatted into _Wert; other types keep
                // their _Wert.
                switch (kt)
                {
                    case Kommunikationstyp.Telefon:
                    case Kommunikationstyp.Telefax:
                    case Kommunikationstyp.Mobil:
                        row["_Wert"] = this.adressManager.GetFormatedNumber(row["Wert"].ToString());
                        break;
                }
            }

            this.readOnlyCells = false;
            base.SaveChanges();
        }

        /// <summary>
        /// Cancels the menu when the grid has no current row; otherwise the current row's own type
        /// is hidden, so only the other types are offered.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (DataGrid.CurrencyManager == null || DataGrid.CurrencyManager.Position == -1)
            {
                e.Cancel = true;
                return;
            }

            var rowView = DataGrid.CurrencyManager.Current as DataRowView;
            if (rowView == null)
            {
                return;
            }

            var typ = (Kommunikationstyp)rowView["Typ"];

            foreach (ToolStripItem item in this.contextMenuStrip.Items)
            {
                if (item.Tag != null)
                {
                    item.Visible = !item.Tag.Equals(typ);
                }
            }

            this.menuItemDelete.Enabled = DataGrid.CurrencyManager.Count > 0;
        }

        /// <summary>
        /// Writes the clicked item's type into the current row and ends the edit so the change
        /// reaches the table; Invalidate repaints at once.
        /// </summary>
        private void kommunikationstypItem_Click(object sender, EventArgs e)
        {
            var rowView = DataGrid.CurrencyManager.Current as DataRowView;
            if (rowView == null)
            {
                return;
            }

            var item = sender as ToolStripItem;
            if (item != null)
            {
                rowView["Typ"] = item.Tag;
                rowView.EndEdit();
                DataGrid.Invalidate();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var rows = DataGrid.SelectedRows;
            if (rows == null || rows.Length == 0)
            {
                return;
            }

            foreach (var row in rows)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Reuses the first row of the given type with an empty value, such as a seeded default
        /// row, and adds a new row only when none exists.
        /// </summary>
        public void Add(Kommunikationstyp typ, string name, string wert)
        {
            DataRowView rowView = null;
            foreach (DataRowView selRowView in DataGrid.CurrencyManager.List)
            {
                // found empty value?
                if (selRowView["Typ"].Equals((int)typ) && selRowView["Wert"].ToString().Length == 0)
                {
                    rowView = selRowView;
                    break;
                }
            }

            if (rowView == null)
            {
                DataGrid.CurrencyManager.AddNew();
                rowView = DataGrid.CurrencyManager.Current as DataRowView;
            }

            rowView["Typ"] = (int)typ;
            rowView["Wert"] = wert;
            DataGrid.CurrencyManager.EndCurrentEdit();
        }

        /// <summary>
        /// Makes the types of all non-deleted rows, in table order and with repeats, the defaults
        /// for new addresses; Settings then stores them.
        /// </summary>
        private void alsStandardDefinierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tb = ds.Tables[0];
            var ltyp = new List<Kommunikationstyp>();
            foreach (DataRow row in tb.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    ltyp.Add((Kommunikationstyp)row["Typ"]);
                }
            }

            this.stdKommunikationstyp = ltyp.ToArray();
        }
    }
}
