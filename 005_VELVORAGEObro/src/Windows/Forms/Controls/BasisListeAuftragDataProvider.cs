/*
 * Connects a GBBasisListe data grid to an AuftragDataAdapter, so that mapped columns can be loaded
 * from and saved to order master data. Setting BasisListe wires the grid's data-source,
 * table-style and context-menu events. When the data source changes, each mapped column triggers
 * Adapter.Laden in default-setting mode, so the values passed back to SetValueToControl become
 * column defaults. Over a mapped cell, the context menu gets load and save entries. A click stores
 * that cell's hit-test info while the adapter runs, so GetValueFromControl and SetValueToControl
 * read and write that single cell, and the info is cleared afterwards.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class BasisListeAuftragDataProvider : System.ComponentModel.Component, IAuftragDataProvider
    {
        public AuftragDataAdapter Adapter { get; set; }
        private GBBasisListe basisListe;
        public GBBasisListe BasisListe
        {
            get { return basisListe; }
            // The old list is detached before the new one is attached, so swapping lists leaves no
            // handler registered twice.
            set
            {
                if (basisListe != null)
                {
                    RemoveBasislisteEvents();
                }

                basisListe = value;

                if (basisListe != null)
                {
                    AddBasislisteEvents();
                }
            }
        }

        /// <summary>
        /// Maps a grid column name to an adapter field; AddMapping throws on a column name that is
        /// already mapped.
        /// </summary>
        private Dictionary<string, AuftragDataAdapter.ValidFields> mappings = new Dictionary<string, AuftragDataAdapter.ValidFields>();
        /// <summary>
        /// True only while DataGrid_DataSourceChanged runs; it switches SetValueToControl from
        /// writing a cell to setting a column default.
        /// </summary>
        private bool defaultSettingMode = false;

        public void AddMapping(string columnName, AuftragDataAdapter.ValidFields field)
        {
            mappings.Add(columnName, field);
        }

        private void AddBasislisteEvents()
        {
            this.BasisListe.DataGrid.DataSourceChanged += new EventHandler(DataGrid_DataSourceChanged);
            this.BasisListe.DataGrid.TableStyles.CollectionChanged += new CollectionChangeEventHandler(TableStyles_CollectionChanged);
            // The list gets a context menu if it has none, so the popup handler always has
            // something to attach to.
            if (this.BasisListe.ContextMenu == null)
            {
                this.BasisListe.ContextMenu = new ContextMenu();
            }
            this.BasisListe.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
        }

        private void RemoveBasislisteEvents()
        {
            // Unsubscribing with new delegate instances works because delegates compare equal when
            // target and method match.
            this.BasisListe.DataGrid.DataSourceChanged -= new EventHandler(DataGrid_DataSourceChanged);
            this.BasisListe.DataGrid.TableStyles.CollectionChanged -= new CollectionChangeEventHandler(TableStyles_CollectionChanged);
            this.BasisListe.ContextMenu.Popup -= new EventHandler(ContextMenu_Popup);
        }

        private void DataGrid_DataSourceChanged(object sender, EventArgs e)
        {
            // A source that is not a DataTable triggers no loads, but the flag is still set and
            // cleared.
            DataTable dt = this.BasisListe.DataGrid.DataSource as DataTable;
            this.defaultSettingMode = true;
            if (dt != null)
            {
                foreach (DataColumn item in dt.Columns)
                {
                    if (mappings.ContainsKey(item.ColumnName))
                    {
                        Adapter.Laden(this, mappings[item.ColumnName], AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
                    }
                }
            }
            this.defaultSettingMode = false;
        }

        private void TableStyles_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // When a table style is added, the editing controls of mapped custom columns in the
            // first table style get the same popup handler, so right-clicking inside an edit
            // control also offers the entries.
            if (e.Action == CollectionChangeAction.Add)
            {
                foreach (CustomDataGridColumnStyle item in this.BasisListe.DataGrid.TableStyles[0].GridColumnStyles.OfType<CustomDataGridColumnStyle>())
                {
                    if (mappings.ContainsKey(item.MappingName))
                    {
                        if (item.Control.ContextMenu == null)
                        {
                            item.Control.ContextMenu = new ContextMenu();
                        }
                        item.Control.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
                    }
                }
            }
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cMenu = sender as ContextMenu;
            // Entries from an earlier popup, recognized by their HitTestInfo tag, are removed so
            // they don't pile up; ToArray copies them before the collection is changed.
            foreach (var item in cMenu.MenuItems.OfType<MenuItem>()
                .Where(i => i.Tag is DataGrid.HitTestInfo).ToArray())
            {
                cMenu.MenuItems.Remove(item);
            }

            // The cursor is converted to the list's client coordinates for the hit test, and
            // entries are only added over a cell of a mapped column.
            DataGrid.HitTestInfo hti = this.BasisListe.DataGrid.HitTest(this.BasisListe.PointToClient(Cursor.Position));
            if (hti.Type == DataGrid.HitTestType.Cell)
            {
                string columnName = this.BasisListe.DataGrid.DataView.Table.Columns[hti.Column].ColumnName;
                if (mappings.ContainsKey(columnName))
                {
                    cMenu.MenuItems.AddRange(CreateContextMenuItems(hti));
                }
            }
        }

        /// <summary>
        /// Both entries carry the hit-test info in Tag, so each click handler knows which cell it
        /// acts on.
        /// </summary>
        public ContextMenuItem[] CreateContextMenuItems(DataGrid.HitTestInfo hti)
        {
            ContextMenuItem laden = new ContextMenuItem(ml.ml_string(4520, "Aus Auftragsstammdaten laden"), this.laden_Click);
            laden.Tag = hti;
            ContextMenuItem speichern = new ContextMenuItem(ml.ml_string(4521, "In Auftragsstammdaten speichern"), this.speichern_Click);
            speichern.Tag = hti;
            return new ContextMenuItem[] { laden, speichern };
        }

        private DataGrid.HitTestInfo contextMenuHitTestInfo = null;
        /// <summary>
        /// contextMenuHitTestInfo is set only for the duration of Laden, so the provider's value
        /// methods target the clicked cell; resetting it afterwards stops later calls from using a
        /// stale cell.
        /// </summary>
        private void laden_Click(Object sender, EventArgs e)
        {
            MenuItem clickedMenuItem = sender as MenuItem;
            contextMenuHitTestInfo = clickedMenuItem.Tag as DataGrid.HitTestInfo;
            string columnName = this.BasisListe.DataGrid.DataView.Table.Columns[contextMenuHitTestInfo.Column].ColumnName;
            Adapter.Laden(this, mappings[columnName], AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
            contextMenuHitTestInfo = null;
        }

        private void speichern_Click(Object sender, EventArgs e)
        {
            MenuItem clickedMenuItem = sender as MenuItem;
            contextMenuHitTestInfo = clickedMenuItem.Tag as DataGrid.HitTestInfo;
            string columnName = this.BasisListe.DataGrid.DataView.Table.Columns[contextMenuHitTestInfo.Column].ColumnName;
            Adapter.Speichern(this, mappings[columnName], AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
            contextMenuHitTestInfo = null;
        }

        /// <summary>
        /// Throws when called outside a menu click. The row index is taken in the grid's DataView,
        /// so it follows the view's current order.
        /// </summary>
        public object GetValueFromControl()
        {
            if (contextMenuHitTestInfo == null)
            {
                throw new System.ArgumentNullException("contextMenuHitTestInfo");
            }
            return this.BasisListe.DataGrid.DataView[contextMenuHitTestInfo.Row][contextMenuHitTestInfo.Column];
        }

        /// <summary>
        /// In default mode, the value becomes the DefaultValue of the column mapped to the field.
        /// Otherwise it is written to the clicked cell and committed with EndCurrentEdit; with no
        /// clicked cell, nothing happens.
        /// </summary>
        public void SetValueToControl(AuftragDataAdapter.ValidFields spaltenName, object value)
        {
            if (defaultSettingMode == true)
            {
                DataTable dt = this.BasisListe.DataGrid.DataSource as DataTable;
                if (dt != null)
                {
                    string key = "";
                    if (Dictionary.TryGetKey(mappings, spaltenName, out key))
                    {
                        dt.Columns[key].DefaultValue = value;
                    }
                }
            }
            else
            {
                if (contextMenuHitTestInfo != null)
                {
                    this.BasisListe.DataGrid.DataView[contextMenuHitTestInfo.Row][contextMenuHitTestInfo.Column] = value;
                    this.BasisListe.DataGrid.CurrencyManager.EndCurrentEdit();
                }
            }
        }
    }
}
