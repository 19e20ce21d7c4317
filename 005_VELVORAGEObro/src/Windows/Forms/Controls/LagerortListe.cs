/*
 * Shows a storage-location list whose only column kept editable is Bemerkung, governed by
 * BemerkungenReadonly, and lets rows be dragged out of the grid. CreateColumnStyle and isReadOnly
 * both read the flag, so it takes full effect only when set before the column styles are created.
 * SaveChanges saves through the base with a select reduced to ID and Bemerkung, then restores the
 * previous select text.
 */
using VELVORA.Core.Forms.Components;
using System.Windows.Forms;
using System.Data;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class LagerortListe : GBBasisListe
    {
        #region Einstellungen
        bool bemerkungenReadonly = false;
        public bool BemerkungenReadonly
        {
            get
            {
                return bemerkungenReadonly;
            }
            set
            {
                bemerkungenReadonly = value;
            }
        }
        #endregion

        #region Konstruktoren und Initialisierung(en)

        /// <summary>
        /// Der Standardkontruktor der Klasse "LagerortListe"
        /// </summary>
        public LagerortListe()
        {
            // Users cannot append rows in this list.
            Grid.AllowNew = false;
            Grid.MouseMove += new MouseEventHandler(Grid_MouseMove);
        }

        #endregion

        #region Methoden (Public)
        public override void SaveChanges()
        {

            string sel = da.SelectCommand.CommandText;
            // While the base saves, the adapter's select covers only ID and Bemerkung of
            // GBLagerortHistorie; restoring sel afterwards keeps later requeries on the previous
            // select.
            da.SelectCommand.CommandText = "select ID,Bemerkung from GBLagerortHistorie;";

            base.SaveChanges();

            da.SelectCommand.CommandText = sel;
        }

        #endregion

        #region Overrides
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);
            if (c.ColumnName == "Bemerkung")
            {
                // When remarks are read-only, the column gets a null style instead of a read-only
                // one.
                if (!BemerkungenReadonly)
                    cs.ReadOnly = false;
                else cs = null;
            }
            return cs;
        }

        protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            if (cs.MappingName != "Bemerkung")
            {
                return base.isReadOnly(cs, row);
            }

            return BemerkungenReadonly;
        }

        #endregion

        #region Drag&Drop
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // simple drag & drop out implementation
                if (e.X < 0 || e.X > Width)
                {
                    // A drag starts only while the left button is held and the pointer has left
                    // the control horizontally. Without a selection, the current row is dragged
                    // unless it is detached, and a Move result triggers a requery so the moved
                    // rows disappear.
                    System.Data.DataRow[] selection = Grid.SelectedRows;
                    if (selection.Length == 0 && Grid.CurrencyManager.Position >= 0)
                    {
                        DataRow row = ((DataRowView)Grid.CurrencyManager.Current).Row;
                        if (row.RowState != DataRowState.Detached)
                            selection = new DataRow[] { row };
                    }
                    if (selection.Length > 0 && DragDropEffects.Move == Grid.DoDragDrop(selection, DragDropEffects.Move))
                        Requery(); // moved out
                }
            }
        }
        #endregion    

        #region Vom Designer generierter Code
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
            this.Name = "LagerortListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
