/*
 * Shows the cost bearers of one order in an editable grid and writes the edits back into the
 * caller's item list. SetKostenträgerListe keeps a reference to that list and rebuilds a DataTable
 * from it. It also adds an inactive row for each address linked to the order or its main order
 * that no item uses yet. It then accepts all changes, so later Added and Deleted row states come
 * only from the user. Deletion, column styles and per-cell read-only rules block changes to items
 * that carry an invoice number or a locked invoice. AcceptToArrayList copies the active rows back
 * into that same list and marks all items invalid when rows were added or deleted or the count
 * changed; KurznameNameCheckedCombobox is a separate base for checked combo boxes filled from a
 * table's ID, Kurzname and Name columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Control zur Darstellung und Bearbeitung einer Kostenträgerliste
    /// </summary>
    public class KostenträgerListe : GBBasisListe
    {
        #region Felder
        
        #region designer

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        /// <summary>
        /// Caller-owned list: the same instance is read by InitDataSource and is cleared and
        /// refilled by AcceptToArrayList, so the caller sees the edits without a return value.
        /// </summary>
        private List<GBComboBoxKostenträger.KostenträgerItem> kostenträgerListe;

        /// <summary>
        /// One style instance serves every call of CreateColumnStyle for the Adresstypen column;
        /// its Control is also the AdressTypenCheckComboBox handed to each Adresstyp built in
        /// AddAdressAuftragInfosTo.
        /// </summary>
        private GBAuftrag.GBAuftragAdresseListe.AdressTypGruppeColumn adressTypGruppeColumnStyle = new GBAuftrag.GBAuftragAdresseListe.AdressTypGruppeColumn();
        #endregion

        #region Einstellungen

        /// <summary>
        /// Auftrag dessen Kostenträger bearbeitet werden sollen.
        /// </summary>
        public int AuftragsID { get; set; }

        #endregion

        #region Konstruktoren

        public KostenträgerListe()
        {
            // The handler hooked below keeps rows tied to an invoice number from being deleted.
            InitializeComponent();

            ((DeletingRowDataGrid)DataGrid).DeletingRow += new RowHandler(DataGrid_DeletingRow);
        }
        #endregion

        #region Hilfsfuntionen
        /// <summary>
        /// Liefert einen Select der Adressen, Adresstypen und Aufträge zu den Aufträgen
        /// aus dem Auftragsselect
        /// </summary>
        /// <returns>Select der Auftragsadressen</returns>
        private string GetAdresseAuftragSelect()
        {
            // Returns one row per address, address type and linked order, for this order and its
            // main order; AddAdressAuftragInfosTo groups these rows per address.
            return string.Format("\r\nSELECT DISTINCT #Adresse, #Adresstyp, #Auftrag\r\nFROM GBAuftragAdresse \r\nWHERE #auftrag IN ({0})", GetAuftragsSelect());
        }

        private string GetAdressenSelect()
        {
            // Name1 comes from the SQL expression in AdressDataManager.FirmaOderPerson; DISTINCT
            // keeps one row per address even when it is linked to both orders or with several
            // types.
            return String.Format("\r\nSELECT DISTINCT GBAdresse.ID #Adresse, {0} as Name1\r\nFROM GBAdresse \r\nINNER JOIN GBAuftragAdresse ON GBAuftragAdresse.#adresse=GBadresse.id \r\nWHERE #auftrag IN ({1})", new AdressDataManager().FirmaOderPerson, GetAuftragsSelect());
        }

        /// <summary>
        /// Liefert einen Select, der sowohl den Auftrag als auch dessen
        /// Hauptauftrag liefert
        /// </summary>
        /// <returns>Select einer Auftragstabelle</returns>
        private string GetAuftragsSelect()
        {
            // For AuftragsID 42 this yields 42 itself plus the #Auftrag#Hauptauftrag value of
            // order 42 when its Abschnitt is set; UNION drops a duplicate, and an order without
            // Abschnitt yields just 42. Every other query here nests this subselect in an IN
            // clause.
            return string.Format("\r\n\tSELECT {0} ID \r\n\tUNION \r\n\tSELECT #Auftrag#Hauptauftrag \r\n\tfrom GBAuftrag \r\n\tWHERE ID={0} AND Abschnitt IS NOT NULL", AuftragsID);
        }

        private void DataGrid_DeletingRow(object sender, RowEventArg args)
        {
            // Rows created by AddRowsToTable or appended by the user hold DBNull in _Item, so the
            // as cast yields null and such rows can always be deleted.
            GBComboBoxKostenträger.KostenträgerItem item = args.Row["_Item"] as GBComboBoxKostenträger.KostenträgerItem;
            if (item != null)
            {
                // Cancelling keeps the row, so only items without an invoice number can be
                // removed.
                args.Cancel = (item.RechnungsnummerID != null);
            }
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion        
        #region Vom Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            this.EnableAnsichten = false;
            this.Name = "KostenträgerListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Methoden

        /// <summary>
        /// Einstellen der List mit den Kostenträgern des Auftrags
        /// </summary>
        /// <param name="kostenträgerListe"></param>
        public void SetKostenträgerListe(List<GBComboBoxKostenträger.KostenträgerItem> kostenträgerListe)
        {
            this.kostenträgerListe = kostenträgerListe;
            InitDataSource();
        }
        #endregion

        #region Überschriebene Methoden

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            if (c.ColumnName == "Adresstypen")
            {
                // The Adresstypen column gets the shared style before the base call, so the base
                // configures that instance instead of the incoming cs.
                cs = adressTypGruppeColumnStyle;
                adressTypGruppeColumnStyle.Width = 100;
                adressTypGruppeColumnStyle.ReadOnly = true;
            }
            cs = base.CreateColumnStyle(c, cs);

            switch (c.ColumnName)
            {
                case "#Adresse":
                    {
                        // The cast expects the base to have built a GBComboBoxAdresse for
                        // #Adresse; the filter limits the choices to addresses already linked to
                        // this order or its main order, the same set GetAdressenSelect loads.
                        GBComboBoxAdresse adressComboBox = (GBComboBoxAdresse)cs.Control;
                        adressComboBox.HideContextMenuHistory = true;
                        adressComboBox.HideContextMenuAuchArchivierte = true;

                        adressComboBox.Filter =
                            string.Format("\r\nID IN (\r\n\tSELECT #Adresse \r\n\tFROM GBAuftragAdresse\r\n\tWHERE #auftrag IN ({0})\r\n)", GetAuftragsSelect());
                        cs.HeaderText = "Name";
                        // After an address is picked, cs_AfterCommit refreshes the stored name and
                        // the remark.
                        cs.AfterCommit +=
                          new DataGridAfterCommitEventHandler(cs_AfterCommit);
                    }
                    break;
                // Numbering, invoice and order are filled by code, so the user cannot edit them.
                case "Nr":
                case "#Rechnung":
                case "#Auftrag":
                    cs.ReadOnly = true;
                    break;
            }

            return cs;
        }

        void cs_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            DataRowView row = (DataRowView)e.Row;

            // Reads the name of the newly chosen address with the same FirmaOderPerson expression
            // as GetAdressenSelect; Bemerkung is then overwritten with it, so any text typed there
            // for this row is replaced.
            string sql = String.Format("SELECT {0} as Name1 FROM GBAdresse WHERE ID={1};",new AdressDataManager().FirmaOderPerson,row["#Adresse"]);
            row["_Name1"] = GBDB.Instance.CreateCommand(sql).ExecuteScalar().ToString();
            row["Bemerkung"] = row["_Name1"];
        }

        protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            //Wenn die Kostenträgerrechnung nicht mehr verändert werden darf, dann ist eine
            //Kostenträgeradresse nicht mehr veränderbar.
            GBComboBoxKostenträger.KostenträgerItem item = row["_Item"] as GBComboBoxKostenträger.KostenträgerItem;

            if (item != null)
            {
                // A locked invoice makes every cell of the row read-only; an invoice number alone
                // freezes only Aktiv, so an invoiced cost bearer cannot be deactivated while the
                // other columns follow the base rules.
                if (item.RechnungGesperrt ||
                    (cs.MappingName == "Aktiv" && item.RechnungsnummerID != null))
                {
                    return true;
                }
            }

            return base.isReadOnly(cs, row);
        }
        #endregion

        #region Dateimanipulation
        /// <summary>
        /// Erzeugt die Tabelle der anzuzeigenden Kostenträger.
        /// </summary>
        /// <returns>neue Tabelle der Kostenträger</returns>
        private DataTable CreateTable()
        {
            DataTable table = new DataTable();

            // Rows the user appends start inactive because of this default, and AcceptToArrayList
            // returns only rows with Aktiv true.
            DataColumn col0 = table.Columns.Add("Aktiv", typeof(bool));
            col0.DefaultValue = false;
            col0.AllowDBNull = false;
            DataColumn col1 = table.Columns.Add("Nr", typeof(int));
            // Nr is unique, so two items with the same KostenträgerID make Rows.Add in
            // InitDataSource throw a ConstraintException; rows given no explicit Nr take one from
            // AutoIncrement.
            col1.AutoIncrement = true;
            col1.AllowDBNull = false;
            col1.Unique = true;
            table.Columns.Add("#Adresse", typeof(int)).AllowDBNull = false;
            table.Columns.Add("Adresstypen", typeof(GBAuftrag.GBAuftragAdresseListe.Adresstyp));
            table.Columns.Add("Bemerkung", typeof(string));
            // _Name1 keeps the address name apart from the editable Bemerkung; _Item links a row
            // to its KostenträgerItem and stays DBNull for rows that have none.
            table.Columns.Add("_Name1", typeof(string));
            table.Columns.Add("#Rechnung", typeof(int)).ReadOnly = true;
            table.Columns.Add("#Auftrag", typeof(int));
            table.Columns.Add("_Item", typeof(GBComboBoxKostenträger.KostenträgerItem));

            // Every deletion triggers a renumbering of Nr in table_RowDeleted.
            table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

            return table;
        }

        /// <summary>
        /// liefert eine neue Zeile für die Tabelle der Kostenträger.
        /// </summary>
        /// <param name="table">Tabelle der Kostenträger</param>
        /// <returns>neue Zeile</returns>
        private DataRow CreateRow(DataTable table, GBComboBoxKostenträger.KostenträgerItem item)
        {
            DataRow row = table.NewRow();
            row["Aktiv"] = true;
            row["Nr"] = item.KostenträgerID;
            row["#Adresse"] = item.KostenträgerAdressID;
            row["_Name1"] = item.Name1;
            row["Bemerkung"] = item.KostenträgerName;
            // The cast to object lets both branches of the conditional share one type, and DBNull
            // marks a missing id in the int column.
            row["#Rechnung"] = (item.RechnungsnummerID == null) ? DBNull.Value : (object)item.RechnungsnummerID.Value;
            row["#Auftrag"] = (item.AuftragId == null) ? DBNull.Value : (object)item.AuftragId.Value;
            row["_Item"] = item;
            return row;
        }

        /// <summary>
        /// Füllt die DataGrid
        /// </summary>
        private void InitDataSource()
        {
            DataTable table = CreateTable();
            bool allowChanges = true;
            foreach (GBComboBoxKostenträger.KostenträgerItem item in kostenträgerListe)
            {
                DataRow row = CreateRow(table, item);
                table.Rows.Add(row);

                // One item with a locked invoice turns allowChanges false, and that locks the
                // whole grid, not just that row; an empty list leaves it true.
                allowChanges &= !item.RechnungGesperrt;
            }
            AllowChanges(table, allowChanges);
            // Adds an inactive row for each order address that no item uses yet.
            AddAuftragsAdressen(table);
            AddAdressAuftragInfosTo(table);

            // Marks every row Unchanged, so later Added and Deleted states reflect only user
            // edits, which AcceptToArrayList reads to find new and removed cost bearers.
            table.AcceptChanges();
            setDataSource(table);
        }

        private void AddAdressAuftragInfosTo(DataTable table)
        {
            DataTable addressAuftragTable = new DataTable();
            using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(GetAdresseAuftragSelect()))
            {
                da.Fill(addressAuftragTable);
            }
            Dictionary<int, GBAuftrag.GBAuftragAdresseListe.Adresstyp> adressen = new Dictionary<int, GBAuftrag.GBAuftragAdresseListe.Adresstyp>();
            foreach (DataRow row in addressAuftragTable.Rows)
            {
                int adresseId = (int)row["#Adresse"];
                int adresstypId = (int)row["#Adresstyp"];
                GBAuftrag.GBAuftragAdresseListe.Adresstyp adressTyp;
                if (!adressen.TryGetValue(adresseId, out adressTyp))
                {
                    // The first type seen for an address creates its Adresstyp, and later rows for
                    // the same address add their type to it. Example: address 7 linked with types
                    // 1 and 3 gives one Adresstyp holding 1 and 3.
                    adressTyp = new GBAuftrag.GBAuftragAdresseListe.Adresstyp(adresstypId, (AdressTypenCheckComboBox)adressTypGruppeColumnStyle.Control);
                    adressen.Add(adresseId, adressTyp);
                }
                else
                {
                    adressTyp.Add(adresstypId);
                }
            }

            foreach (DataRow row in table.Rows)
            {
                int adresseId = (int)row["#Adresse"];
                GBAuftrag.GBAuftragAdresseListe.Adresstyp adressTyp;
                if (adressen.TryGetValue(adresseId, out adressTyp))
                {
                    row["Adresstypen"] = adressTyp;
                }

                DataRow[] auftragsNr = addressAuftragTable.Select(String.Format("[#Adresse] = {0}", row["#Adresse"]));
                
                //es soll nur eine vorhandene Zeile für die eine Adresse gewählt werden.
                if (auftragsNr.Length > 0)
                {
                    // The link to the current AuftragsID wins, otherwise the first linked order is
                    // taken. Example: address 7 linked to main order 10 and to order 42, with
                    // AuftragsID 42, gives 42; linked only to 10, it gives 10. This overwrites the
                    // AuftragId copied in CreateRow.
                    DataRow firstRow = auftragsNr.FirstOrDefault(r => (int)r["#Auftrag"] == AuftragsID) ?? auftragsNr[0];
                    row["#Auftrag"] = firstRow["#Auftrag"];
                }
            }
        }

        private void AddAuftragsAdressen(DataTable itemTable)
        {
            DataTable table = new DataTable();
            // Loads every address linked to the order or its main order, with its name.
            using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(GetAdressenSelect()))
            {
                da.Fill(table);
            }

            List<DataRow> addressRowList = CreateAdressRowList(itemTable, table);
            AddRowsToTable(addressRowList, itemTable);

            AddAdressAuftragInfosTo(itemTable);
        }

        private void AddRowsToTable(List<DataRow> list, DataTable table)
        {
            foreach (DataRow row in list)
            {
                DataRow newRow = table.NewRow();
                // These rows get Nr from AutoIncrement and have no _Item and no invoice; Aktiv
                // false keeps them out of the item list until the user checks them.
                newRow["Aktiv"] = false;
                newRow["#Adresse"] = row["#Adresse"];
                newRow["_Name1"] = row["Name1"];
                newRow["Bemerkung"] = row["Name1"];
                table.Rows.Add(newRow);
            }
        }

        private List<DataRow> CreateAdressRowList(DataTable itemTable, DataTable table)
        {
            List<DataRow> rowList = new List<DataRow>();
            foreach (DataRow row in table.Rows)
            {
                int adressId = (int)row["#Adresse"];
                bool hasRow = false;

                foreach (DataRow itemRow in itemTable.Rows)
                {
                    // int.Equals(object) is true only for a boxed int of the same value, which
                    // matches the int #Adresse column; every loaded address is compared with every
                    // item row.
                    if (adressId.Equals(itemRow["#adresse"]))
                    {
                        hasRow = true;
                        break;
                    }
                }
                if (!hasRow)
                {
                    rowList.Add(row);
                }
            }
            return rowList;
        }

        /// <summary>
        /// Setzt die Änderbarkeit des DataGrid
        /// </summary>
        /// <param name="table">sichtbare Tabelle</param>
        /// <param name="allowChanges">true änderbar / false gesperrt</param>
        private void AllowChanges(DataTable table, bool allowChanges)
        {
            // The lock covers the whole grid: no row can be added or removed, and Aktiv cannot be
            // toggled in any row.
            DataGrid.AllowDelete = allowChanges;
            DataGrid.AllowNew = allowChanges;
            table.Columns["Aktiv"].ReadOnly = !allowChanges;
        }

        /// <summary>
        /// Passt die Nummer der Kostenträger entsprechend der neuen Anordnung an, nachdem eine Zeile gelöscht
        /// wurde.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataTable table = (DataTable)sender;
            // Deleted rows stay in Rows until AcceptChanges, so they are skipped, and the rest are
            // numbered 1, 2, ... in table order. Example: Nr 1, 2, 3 with row 2 deleted become 1
            // and 2.
            int newID = 1;

            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    row["Nr"] = newID;
                    newID++;
                }
            }
        }


        /// <summary>
        /// Übernimmt die Daten der Tabelle in der DataGrid in die Kostenträgerliste des Auftrages.
        /// </summary>
        public void AcceptToArrayList()
        {
            DataTable table = Grid.DataSource as DataTable;

            if (table != null)
            {
                // The old count catches a removal made only by unchecking Aktiv: 3 items before
                // and 2 active rows after invalidates all items.
                int counter = kostenträgerListe.Count;
                kostenträgerListe.Clear();
                bool isInvalid = false;

                foreach (DataRow row in table.Rows)
                {
                    // A deleted row adds no item but still invalidates the list.
                    if (row.RowState == DataRowState.Deleted)
                    {
                        isInvalid = true;
                    }
                    else
                    {
                        if (((bool)row["Aktiv"]) == true)
                        {
                            GBComboBoxKostenträger.KostenträgerItem item;
                            // Appended rows, and order-address rows that the user checked, have no
                            // stored item, so a new one is created and the list is invalidated.
                            if (row.RowState == DataRowState.Added || (row["_Item"] is DBNull))
                            {
                                item = new GBComboBoxKostenträger.KostenträgerItem();
                                isInvalid = true;
                            }
                            else
                            {
                                item = (GBComboBoxKostenträger.KostenträgerItem)row["_Item"];
                            }
                            // An item with a locked invoice goes back into the list unchanged.
                            if (!item.RechnungGesperrt)
                            {
                                item.KostenträgerName = row["Bemerkung"].ToString();
                                // Valid can only turn from true to false here. It drops when the
                                // row is new or its address differs from the item's previous
                                // address, which is read before the next line overwrites it.
                                item.Valid &= (row.RowState != DataRowState.Added) && row["#Adresse"].Equals(item.KostenträgerAdressID);
                                item.KostenträgerAdressID = (int)row["#Adresse"];
                                item.Name1 = row["_Name1"].ToString();
                                item.KostenträgerID = (int)row["Nr"];
                                // The as cast turns DBNull into null.
                                item.AuftragId = row["#Auftrag"] as int?;

                            }
                            kostenträgerListe.Add(item);
                        }
                    }
                }
                // Commits the pending deletes and clears Added states only after the loop has
                // checked them.
                table.AcceptChanges();
                if (isInvalid || (counter != kostenträgerListe.Count))
                {
                    // All items are marked, not only the changed ones.
                    invalidateItems();
                }
            }
        }

        private void invalidateItems()
        {
            foreach (GBComboBoxKostenträger.KostenträgerItem item in kostenträgerListe)
            {
                item.Valid = false;
            }
        }
        #endregion
    }


    /// <summary>
    /// CheckCombobox anzeige Kurzname - Name
    /// </summary>
    public abstract class KurznameNameCheckedCombobox : IDCheckedComboBox
    {
        /// <summary>
        /// Column for the ORDER BY clause; when it is null, select() adds no ordering.
        /// </summary>
        protected string order;
        /// <summary>
        /// initComboList calls this from the base constructor, before any subclass constructor body
        /// runs, so an override must not depend on subclass instance fields.
        /// </summary>
        protected abstract string table();

        public KurznameNameCheckedCombobox()
        {
            initComboList();
            order = "Kurzname";
        }

        protected string select()
        {
            // Example: table() returning gbmitarbeitergruppe with order Kurzname gives "select
            // ID,Kurzname,Name from gbmitarbeitergruppe order by Kurzname".
            string s = "select ID,Kurzname,Name from " + table();
            if (order != null)
                s += " order by " + order;
            return s;
        }

        protected override void rebuildTextBox()
        {
            base.rebuildTextBox();
            Text = Text; // to refresh the txTextBox (needed when editing the combobox)
        }

        private void initComboList()
        {
            using (OleDbDataReader rd = GBDB.Instance.CreateCommand(select()).ExecuteReader())
            {
                while (rd.Read())
                {
                    // The as cast turns DBNull into null, which is then replaced by an empty
                    // string, so every item gets non-null texts.
                    string kurz = rd["kurzname"] as string;
                    string name = rd["name"] as string;
                    if (kurz == null) kurz = "";
                    if (name == null) name = "";

                    KurznameNameItem value = new KurznameNameItem((int)rd["id"], name, kurz);
                    // Every entry is added already checked.
                    listBox.Items.Add(value, true);
                }
            }
            Text = Text; // to trigger ItemChecked and update Text
        }

        protected class KurznameNameItem : IDCheckedComboBox.IDNameItem
        {
            public readonly string KurzName;

            public KurznameNameItem(int ID, object wert, string kurzName)
                : base(ID, wert)
            {
                KurzName = kurzName;
            }

            /// <summary>
            /// The combobox text shows only the short names; ToString joins the short name and
            /// base.ToString() with a tab.
            /// </summary>
            public override string TextBoxValue
            {
                get { return KurzName; }
            }

            public override string ToString()
            {
                return KurzName + "\t" + base.ToString();
            }
        }
    }
}
