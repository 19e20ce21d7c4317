/*
 * Turns a flat order-backlog result, one row per order type, order and staff group with positive
 * and negative amounts, into a read-only pivot grid. setDataSource recognises such a raw table by
 * its Mitarbeitergruppe column and first builds a per-order-type pivot into auftragsartTable. It
 * then shows either that table or a per-order pivot grouped by order type. createGroupRow copies
 * the matching auftragsartTable row into each group header, so the type totals must exist before
 * the detail pivot is built. Each cell is an AuftragsBestandZelle that sums positive and negative
 * amounts separately and shows both as two lines.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using MultiLang;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class AuftragsBestandPivotTableListe : PivotTableListe
    {
        public bool ShowAuftrag
        {
            get { return showAuftrag; }
            set { showAuftrag = value; }
        }
        private bool showAuftrag = false;
        private DataTable auftragsartTable = null;

        /// <summary>
        /// True once a raw table has gone through setDataSource and auftragsartTable was built.
        /// </summary>
        public bool IsInitialized { get { return auftragsartTable != null; } }   


        public AuftragsBestandPivotTableListe()
        {
            // Header keys ÖBVI and SUMME get captions from the language table, and the header
            // context menu is switched off for this list.
            MappingHeaderTextHash.Add("ÖBVI", ml.ml_string(92, "ÖBVI"));
            MappingHeaderTextHash.Add("SUMME", ml.ml_string(93, "Summe"));
            ActiveHeaderContextMenu = false;
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) 
        {
            if (c.DataType == typeof(string)) {
                c.MaxLength = 101; // 100 Zeichen für den Text + 1 Zeichen für den Umbruch
            }

            cs = base.CreateColumnStyle(c, cs);

            // Value columns hold two numbers as multi-line text, so they are right-aligned, while
            // the Auftragsart label column keeps its default alignment; a null style from the base
            // is returned unchanged.
            if (/* Konvertierung ok? */ cs != null
                /* Spalte nicht Auftragsart? */ && c.ColumnName.ToLower() != "auftragsart"
                /* GBDataGridMultiLineTextBoxColumn? */ && cs is GBDataGridMultiLineTextBoxColumn)
            {
                // Text rechts schreiben
                cs.TextAlignment = HorizontalAlignment.Right;
            }

            return cs;
        }

        protected override DataRow createGroupRow(Object currentGroupObject, Object newGroupObject, DataTable pivotTable)
        {
            // The base group row is kept unless auftragsartTable has a row whose #Auftragsart
            // equals the current group value. In that case a fresh row takes every value whose
            // column name also exists in auftragsartTable, so the group header shows its order
            // type's totals, and the sum flag is set. Only the first matching row is used.
            // auftragsartTable must already be built, which setDataSource does before the detail
            // pivot.
            DataRow GroupRow = base.createGroupRow(currentGroupObject, newGroupObject, pivotTable);

            // nach passender auftragsartTable-Zeile suchen
            foreach (DataRow dw in auftragsartTable.Rows) {
                // passende auftragsartTable-Zeile gefunden
                if (dw["#Auftragsart"].Equals(currentGroupObject)) {
                    // neue leere GroupRow anlegen
                    GroupRow = pivotTable.NewRow();

                    // für jeden Wert einer gleichnamigen Spalte
                    foreach (DataColumn dgc in pivotTable.Columns) {
                        if (auftragsartTable.Columns.Contains(dgc.ColumnName)) {
                            GroupRow[dgc] = dw[dgc.ColumnName];
                        }
                    }
                    GroupRow[SummenSpaltenName] = true;
                    break;
                }
            }

            return GroupRow;
        }
        public override void setDataSource(System.Data.DataTable t)
        {
            // A table without Mitarbeitergruppe is taken as already pivoted and bound as given;
            // each raw table rebuilds auftragsartTable.
            if (IsUnpivotTable(t))
            {
                CreateAuftragsartPivot(t);
                if (ShowAuftrag) {
                    t = CreatePivotTable(t);
                } else {
                    sortingPivotColumn = true; // Sortierung nach Pivot-Spalte funktioniert nur in pivotTable
                    t = auftragsartTable;
                }
            }

            ResetFilter();
            base.setDataSource(t);

            Grid.Sort(this.Grid.TableStyles[0].GridColumnStyles[0], System.Windows.Forms.SortOrder.Ascending);
        }

        private DataTable CreatePivotTable(DataTable t)
        {
            // Sorting by pivot column is set true only for the order-type-only view.
            sortingPivotColumn = false;
            // Rows are orders, columns staff groups, cells combine Positiv and Negativ, and rows
            // are grouped by #Auftragsart.
            t = createPivotTable("Auftragsbestand"
                , t.Columns["#Auftrag"], t.Columns["Mitarbeitergruppe"]
                , new DataColumn[]{ t.Columns["Positiv"], t.Columns["Negativ"] }
                , true, true, false, t.Columns["#Auftragsart"]);

            return t;
        }
        private void CreateAuftragsartPivot(DataTable t)
        {
            // Same pivot with #Auftragsart as row key and no grouping column, giving one totals
            // row per order type.
            auftragsartTable = createPivotTable("Auftragsbestand"
                , t.Columns["#Auftragsart"], t.Columns["Mitarbeitergruppe"]
                , new DataColumn[] { t.Columns["Positiv"], t.Columns["Negativ"] }
                , true, true, false);
        }


        bool IsUnpivotTable(DataTable t)
        {
            return t.Columns.Contains("Mitarbeitergruppe");
        }

        protected override Type getValueColumnType(DataColumn[] columns)
        {
            // Cells are strings because AuftragsBestandZelle.Value is two-line text.
            return typeof(string);
        }

        protected override Zelle createZelle()
        {
            return new AuftragsBestandZelle();
        }

        protected class AuftragsBestandZelle : Zelle
        {
            public override object Value
            {
                // Two decimals in the current culture, one sum per line: positiv 12.5 and negativ
                // -3 give 12.50 over -3.00.
                get { return positiv.ToString("F2") + "\n" + negativ.ToString("F2"); }
            }

            public override void Add(Zelle zelle)
            {
                AuftragsBestandZelle guzelle = zelle as AuftragsBestandZelle;
                if (zelle is AuftragsBestandZelle)
                {
                    positiv += guzelle.positiv;
                    negativ += guzelle.negativ;
                }
                else base.Add(zelle);
            }
            /// <summary>
            /// A value column named positiv, in any case, feeds positiv; every other value column
            /// feeds negativ. The returned text shows the updated sums.
            /// </summary>
            public override object AddObject(DataColumn valueColumn, object val)
            {
                // The column name is the query's fixed name, so it is compared untranslated.
                if (valueColumn.ColumnName.ToLower() == "positiv") positiv = (double)addObject(valueColumn.DataType, val, positiv);
                else negativ = (double)addObject(valueColumn.DataType, val, negativ);
                return Value;
            }

            double positiv;
            double negativ;
        }
    }
}
