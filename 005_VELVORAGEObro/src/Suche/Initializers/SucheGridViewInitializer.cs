/*
 * Configures a DevExpress GridView for search results and colors the row text by archive state and
 * parent link. The grid is read-only but allows row deletion, and it turns on multiselect, the
 * visual and text filter editor, footer and menu options. For each cell, RowCellStyle leaves
 * reference columns for addresses, orders, employees and users alone and colors other cells from
 * the row's _archiviert and _übergeordneteID fields. The colors come from ItemTextColor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Initializer;
using static VELVORA.GEObüro.Windows.Forms.Controls.ItemTextColorComboBox;

namespace VELVORA.GEObüro.Suche.Initializers
{
    internal class SucheGridViewInitializer
    {
        private readonly ItemTextColor itemTextColor = new ItemTextColor();
        /// <summary>
        /// Upper-case base names of the columns that keep their own color. IsColoredColumn compares
        /// each column against them after removing its last # suffix.
        /// </summary>
        private List<string> coloredColumns;

        public SucheGridViewInitializer(GridView gridView)
        {
            gridView.OptionsBehavior.ReadOnly = true;
            // Cells cannot be edited, but whole rows can still be deleted.
            gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsFilter.AllowFilterEditor = true;
            gridView.OptionsFilter.DefaultFilterEditorView = DevExpress.XtraEditors.FilterEditorViewMode.VisualAndText;
            gridView.OptionsFilter.ShowCustomFunctions = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsFilter.UseNewCustomFilterDialog = true;
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsMenu.ShowConditionalFormattingItem = true;
            gridView.OptionsMenu.ShowFooterItem = true;
            gridView.OptionsMenu.ShowGroupSortSummaryItems = true;
            gridView.OptionsMenu.ShowGroupSummaryEditorItem = true;
            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsView.RowAutoHeight = true;
            gridView.OptionsView.ShowFooter = true;
            gridView.RowCellStyle += GridView_RowCellStyle;

            coloredColumns = new List<string>
            {
                "#ADRESSE",
                "#AUFTRAG",
                "#MITARBEITER",
                "#BENUTZER"
            };

            new GridControlDeleteRowsByKeyInitializer(gridView.GridControl, null, null);
        }

        private void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Reference columns return early, so the row color is never applied to them.
            if (IsColoredColumn(e))
            {
                return;
            }

            // GetColor returns no color for a null row, so rows with no DataRow keep the default
            // color.
            DataRow row = ((GridView) sender).GetDataRow(e.RowHandle);
            var color = GetColor(row);
            if (color.HasValue)
            {
                e.Appearance.ForeColor = color.Value;
            }
        }

        private bool IsColoredColumn(RowCellStyleEventArgs e)
        {
            var fieldName = GetFieldName(e.Column.FieldName).ToUpper();

            return coloredColumns.Contains(fieldName);
        }

        private string GetFieldName(string fieldName)
        {
            // Example: "#Adresse#Name" cuts at index 8 to "#Adresse". "#Adresse" has its # at
            // index 0 and stays whole, and "Name" returns -1 and also stays whole.
            var index = fieldName.LastIndexOf("#");
            if (index <= 0)
            {
                return fieldName;
            }

            return fieldName.Substring(0, index);
        }

        private Color? GetColor(DataRow row)
        {
            if (row == null)
            {
                return null;
            }

            // IndexOf > 0 treats a column at position 0 as absent. true.Equals is false for
            // DBNull, and the is int test is false for DBNull, so empty fields count as not set.
            var isArchived = row.Table.Columns.IndexOf("_archiviert") > 0 && true.Equals(row["_archiviert"]);
            var hasParent = row.Table.Columns.IndexOf("_übergeordneteID") > 0 && row["_übergeordneteID"] is int;

            // The checks run in precedence order: archived child first, then archived, then child.
            if (isArchived && hasParent)
            {
                return itemTextColor.ArchivierteUnterItemColor;
            }

            if (isArchived)
            {
                return itemTextColor.ArchiviertColor;
            }

            if (hasParent)
            {
                return itemTextColor.UnterItemColor;
            }

            return null;
        }
    }
}
