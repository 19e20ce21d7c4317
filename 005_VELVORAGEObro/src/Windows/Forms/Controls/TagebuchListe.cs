/*
 * Grid list that adds to the base list's validation. Pending edits in the grid are committed
 * before the base check runs. A NoNullAllowedException raised during that commit is turned into an
 * error message with a readable column name instead of propagating. Reset empties the rows of the
 * first table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using ML=VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class TagebuchListe:CellEventBasisliste
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TagebuchListe():base()
		{
            InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null) )
            {
                components.Dispose();
            }
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ((ISupportInitialize)(this.Grid)).BeginInit();
            ((ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // TagebuchListe
            // 
            this.Name = "TagebuchListe";
            ((ISupportInitialize)(this.Grid)).EndInit();
            ((ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Prüft ob die eingegebenen Werte der Tagebucheinträge gültig sind.
        /// </summary>
        public override bool CheckAll()
        {
            // With no bound data source there is nothing to commit, so validation goes straight to
            // the base check.
            if (DataGrid.DataSource == null)
                return base.CheckAll();
            bool ret;
            try
            {
                // Commits the cell being edited and the current row first, so the base check sees
                // the latest input rather than missing the value still in the editor.
                EndEditGrid();
                ret = base.CheckAll();
            }
            catch (NoNullAllowedException ex) //nachträglich einen <nicht null> Wert gesetzt
            {
                ErrorMessage(this.checkAllExceptionMeldung(ex));
                // A missing required value counts as a failed check; true is the result
                // TagestammListe treats as invalid input.
                ret = true;
            }
            return ret;
        }

        protected override string checkAllExceptionMeldung(Exception ex)
        {
            string meldung = base.checkAllExceptionMeldung(ex);
            // Example: a message naming column _Soll#Dauer is shown with Stunden in its place; any
            // other exception keeps the base text.
            if (ex is NoNullAllowedException)
            {
                //sonderbehandlung für Stundenerfassung: Das interne Feld (read only) enthält die berechnete Stunde und nicht den eingegebenen Wert (ist bislang einmalig dieses Sonderverhalten)
                meldung = meldung.Replace("_Soll#Dauer", "Stunden");
            }
            return meldung;
        }

        /// <summary>
        /// fehlerhafte Eingaben löschen.
        /// </summary>
        public override void Reset()
        {
            // Only the rows of the first table are removed and its columns stay; with no DataSet,
            // or one without tables, nothing happens.
            if (this.DataSet != null && this.DataSet.Tables.Count > 0)
                this.DataSet.Tables[0].Clear();
        }

        protected void EndEditGrid()
        {
            // Passing false as the abort flag makes the grid keep the value in the current cell's
            // editor rather than discard it.
            this.Grid.EndEdit(this.Grid.TableStyles[0].GridColumnStyles[this.Grid.CurrentCell.ColumnNumber],
                this.Grid.CurrentCell.RowNumber, false);
            // The currency manager then ends the pending edit on the current row so the value
            // reaches the DataTable, and Refresh redraws the grid.
            CurrencyManager cmGrid = this.Grid.BindingContext[this.Grid.DataSource] as CurrencyManager;
            cmGrid.EndCurrentEdit();
            cmGrid.Refresh();
        }
	}
}
