/*
 * Grid list for Flurstück rows that remembers the last committed Gemarkung and Flur. After a cell
 * in either column is committed, its value becomes that column's default, so rows added next start
 * with those values.
 */
using System.ComponentModel;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Collections;

namespace VELVORA.GEObüro.Wizards
{
    public class FlurstückListe : VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe
    {
        protected override CustomDataGridColumnStyle CreateColumnStyle(System.Data.DataColumn c, CustomDataGridColumnStyle cs)
        {
            CustomDataGridColumnStyle ccs = base.CreateColumnStyle(c, cs);
            // Only these two columns get the handler; every other column style is returned as the
            // base created it.
            switch (c.ColumnName)
            {
                case "#Gemarkung":
                    ccs.AfterCommit += new DataGridAfterCommitEventHandler(cs_AfterCommit);
                    break;
                case "Flur":
                    ccs.AfterCommit += new DataGridAfterCommitEventHandler(cs_AfterCommit);
                    break;
            }
            return ccs;
        }

        void cs_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            System.Data.DataRowView drv = e.Row as System.Data.DataRowView;
            // DefaultValue on the DataColumn affects rows created afterwards, not existing ones;
            // e.Row is expected to be a DataRowView.
            drv.Row.Table.Columns[sender.MappingName].DefaultValue = drv[sender.MappingName];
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
            // 
            // FlurstückListe
            // 
            this.Name = "FlurstückListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
