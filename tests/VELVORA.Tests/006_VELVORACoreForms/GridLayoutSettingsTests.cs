/*
 * Saves a DevExpress grid's layout to XML with XtraSerializationHelper, then changes the column,
 * restores the layout and checks which changes are undone. Width and Printable come back from the
 * XML, while AllowEdit keeps the value set after the save.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Settings;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A grid's stored layout keeps where its columns stand, but of the column options only
    /// whether a column is printed.
    /// </summary>
    public class GridLayoutSettingsTests
    {
        private class Row
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Builds a grid with one view and one visible column named colName, bound to Row.Name with
        /// width 120.
        /// </summary>
        private static (GridControl, GridColumn) Grid()
        {
            var view = new GridView { Name = "gridView1" };
            var column = new GridColumn { Name = "colName", FieldName = "Name", Width = 120, VisibleIndex = 0 };
            view.Columns.Add(column);
            var grid = new GridControl { MainView = view, DataSource = new BindingList<Row>() };
            return (grid, column);
        }

        [Fact]
        public void OfTheColumnOptionsOnlyPrintableComesBack()
        {
            var (grid, column) = Grid();
            column.OptionsColumn.Printable = DefaultBoolean.False;
            var helper = new XtraSerializationHelper();
            var xml = helper.GetXMLFromLayout(grid);

            // Width 40, Printable True and AllowEdit false all differ from the saved state, so
            // each assertion shows whether that option was restored.
            column.Width = 40;
            column.OptionsColumn.Printable = DefaultBoolean.True;
            column.OptionsColumn.AllowEdit = false;
            helper.RestoreLayout(grid, xml);

            Assert.Equal(120, column.Width);
            Assert.Equal(DefaultBoolean.False, column.OptionsColumn.Printable);
            // AllowEdit stays false because, of the column options, only Printable is taken from
            // the stored layout.
            Assert.False(column.OptionsColumn.AllowEdit);
        }
    }
}
