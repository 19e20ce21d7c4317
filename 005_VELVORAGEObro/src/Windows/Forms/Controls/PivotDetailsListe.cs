/*
 * A grid list with its own DataSet that reapplies the currently chosen view every time a new data
 * table is assigned.
 */
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Reports;
using System.Data;
using System.Linq.Expressions;
using UnhandledExceptionEventArgs = System.UnhandledExceptionEventArgs;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    internal class PivotDetailsListe : GBBasisListe
    {
        public PivotDetailsListe() : base()
        {
            ds = new DataSet();
        }

        public override void setDataSource(DataTable t)
        {
            base.setDataSource(t);
            // Called after the base assignment so that the view is applied to the new table.
            activateCurrentAnsicht();
        }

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
            this.Name = "PivotDetailsListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
