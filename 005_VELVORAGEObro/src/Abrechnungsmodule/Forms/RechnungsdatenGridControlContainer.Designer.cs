namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    partial class RechnungsdatenGridControlContainer
    {
        private System.ComponentModel.IContainer? components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RechnungsdatenGridControlContainer));
            this.gridControl = new VELVORA.GEObüro.Windows.Forms.Controls.CustomGridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.autoGridColumnManager = new VELVORA.Core.Forms.AutoGridColumnManager();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.Ident = null;
            this.gridControl.MainView = this.gridView3;
            this.gridControl.Name = "gridControl";
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.ShowToolTip = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            this.gridControl.RowUpdating += new System.EventHandler(this.gridControl_RowUpdating);
            this.gridControl.RowUpdated += new System.EventHandler(this.gridControl_RowUpdated);
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridControl;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.OptionsView.RowAutoHeight = true;
            this.gridView3.OptionsView.ShowAutoFilterRow = true;
            // 
            // autoGridColumnManager
            // 
            this.autoGridColumnManager.GridControl = this.gridControl;
            // 
            // RechnungsdatenGridControlContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Name = "RechnungsdatenGridControlContainer";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.ResumeLayout(false);
        }

        private VELVORA.GEObüro.Windows.Forms.Controls.CustomGridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private VELVORA.Core.Forms.AutoGridColumnManager autoGridColumnManager;
    }
}
