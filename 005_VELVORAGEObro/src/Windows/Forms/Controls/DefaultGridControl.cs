using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The grid of a table view: one grid that fills the control, its columns set up by an
    /// AutoGridColumnInitializer.
    /// </summary>
    public class DefaultGridControl : XtraUserControl, IGridControlProvider
    {
        public DefaultGridControl() : this(null)
        {
        }

        /// <summary>
        /// The table name names the table whose write protection (GBSchreibschutz) the view
        /// applies; null for none.
        /// </summary>
        public DefaultGridControl(string schreibschutzTabellenName)
        {
            Name = "DefaultGridControl";
            SchreibschutzTabellenName = schreibschutzTabellenName;
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
        }

        public string SchreibschutzTabellenName { get; }

        public GridControl GridControl { get; }

        public GridView GridView { get; }

        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }

        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;

        /// <summary>
        /// Whether the grid only shows its rows; its cells take no input then.
        /// </summary>
        public bool GridViewReadOnly
        {
            get => GridView.OptionsBehavior.ReadOnly;
            set => GridView.OptionsBehavior.ReadOnly = value;
        }

        /// <summary>
        /// Whether the grid offers a row for new entries.
        /// </summary>
        public bool NewItemAllowed
        {
            get => GridView.OptionsBehavior.AllowAddRows == DefaultBoolean.True;
            set => GridView.OptionsBehavior.AllowAddRows = value ? DefaultBoolean.True : DefaultBoolean.False;
        }

        /// <summary>
        /// Names the foreign key behind a grid field, so the field gets the lookup editor of that key.
        /// </summary>
        public void AddForeignKey(string fieldName, string foreignKeyColumnName)
        {
            AutoGridColumnManager.ForeignKeyColumnNames.Add(fieldName, foreignKeyColumnName);
        }
    }
}
