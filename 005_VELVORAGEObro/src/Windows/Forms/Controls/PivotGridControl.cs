using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Base of the pivot views: SetSelect loads the rows of the statement and makes a pivot field
    /// of each column (createField builds it, addField adds it to the grid, setFieldProperties
    /// finishes it); a double click on a row lists the data behind it in a detail list.
    /// </summary>
    public class PivotGridControl : GBControl
    {
        protected DevExpress.XtraPivotGrid.PivotGridControl pivotGrid;

        /// <summary>
        /// The panel above the grid that holds the options of a derived view.
        /// </summary>
        protected DevExpress.XtraEditors.PanelControl panel1;

        public PivotGridControl()
        {
            pivotGrid = new DevExpress.XtraPivotGrid.PivotGridControl { Name = "pivotGrid", Dock = DockStyle.Fill };
            panel1 = new DevExpress.XtraEditors.PanelControl { Name = "panel1", Dock = DockStyle.Top };
            Controls.Add(pivotGrid);
            Controls.Add(panel1);
            pivotGrid.CellDoubleClick += PivotGrid_CellDoubleClick;
        }

        /// <summary>
        /// The settings of the base control together with the layout of the pivot fields.
        /// </summary>
        public override object Settings
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }

                using (var stream = new MemoryStream())
                {
                    pivotGrid.SaveLayoutToStream(stream);
                    return new object[] { base.Settings, Encoding.UTF8.GetString(stream.ToArray()) };
                }
            }
            set
            {
                // The base settings are a pair as well, but never with a layout text second.
                if (value is object[] settings && settings.Length == 2 && settings[1] is string layout)
                {
                    base.Settings = settings[0];
                    if (layout.Length > 0)
                    {
                        using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(layout)))
                        {
                            pivotGrid.RestoreLayoutFromStream(stream);
                        }
                    }

                    return;
                }

                base.Settings = value;
            }
        }

        public override void SetSelect(SelectEventArgs e)
        {
            base.SetSelect(e);
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }

            DataTable table = ds.Tables[0];
            pivotGrid.BeginUpdate();
            pivotGrid.DataSource = null;
            pivotGrid.Fields.Clear();
            foreach (DataColumn col in table.Columns)
            {
                addField(col, col.ColumnName);
            }

            pivotGrid.DataSource = table;
            pivotGrid.EndUpdate();
        }

        /// <summary>
        /// Builds the field of a column; a new field starts in the filter area.
        /// </summary>
        protected virtual PivotGridField createField(DataColumn col, string name)
        {
            return new PivotGridField
            {
                Name = name,
                FieldName = col.ColumnName,
                Caption = string.Empty,
                Area = PivotArea.FilterArea
            };
        }

        /// <summary>
        /// Builds the field of a column and adds it to the grid; the returned field is already
        /// added.
        /// </summary>
        protected virtual PivotGridField addField(DataColumn col, string name)
        {
            PivotGridField field = createField(col, name);
            pivotGrid.Fields.Add(field);
            setFieldProperties(field);
            return field;
        }

        /// <summary>
        /// A field without a caption shows its column name.
        /// </summary>
        protected virtual void setFieldProperties(PivotGridField field)
        {
            if (field.Caption == null)
            {
                field.Caption = string.Empty;
            }
        }

        /// <summary>
        /// The list that shows the rows behind a cell; a derived view may hide columns of it.
        /// </summary>
        protected virtual GBBasisListe createDetailListe(GBBasisListe detailListe)
        {
            return detailListe ?? new PivotDetailsListe();
        }

        public override bool WriteReport(ReportWriter rp)
        {
            rp.Write(pivotGrid);
            return true;
        }

        private void PivotGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !(pivotGrid.Rows[e.RowIndex].DataBoundItem is DataRowView rowView))
            {
                return;
            }

            DataTable details = rowView.Row.Table.Clone();
            details.ImportRow(rowView.Row);

            GBBasisListe detailListe = createDetailListe(null);
            detailListe.Dock = DockStyle.Fill;
            detailListe.setDataSource(details);
            using (var form = new Form { Text = getTitel(), Width = 800, Height = 400, StartPosition = FormStartPosition.CenterParent })
            {
                form.Controls.Add(detailListe);
                form.ShowDialog(FindForm());
            }
        }
    }
}
