namespace VELVORA.GEObüro.Windows.Forms {
    public partial class GEObüroMain :
        GEObüroIconForm,
        global::VELVORA.Core.Contracts.IExecutor,
        global::VELVORA.GEObüro.IO.IExecutable,
        global::VELVORA.GEObüro.Contracts.Data.IFirmaSelection,
        global::VELVORA.GEObüro.Contracts.IApplicationUIController,
        global::VELVORA.GEObüro.Contracts.ISettingsUI {

        private void InitializeComponentPart8() {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(GEObüroMain));

            this.imageCollection32_32.Images.SetKeyName(208, "Navigation-Pane_32x32.png");
            this.imageCollection32_32.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources._32x32Card_Add_32x32, "Card-Add_32x32.png", "VELVORA.Ressource.Icons._32x32.Card-Add_32x32.png", 209);
            this.imageCollection32_32.Images.SetKeyName(209, "Card-Add_32x32.png");
            resources.ApplyResources(this.repositoryItemImageComboBox2, "repositoryItemImageComboBox2");
            this.repositoryItemImageComboBox2.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemImageComboBox2.Buttons"))});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.toolTipController1.ToolTipType = global::DevExpress.Utils.ToolTipType.SuperTip;
            this.dockingController.PropertiesBar.AllowLinkLighting = false;
            this.dockingController.PropertiesDocking.ViewStyle = global::DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;

            this.popupControlContainer1.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer1.Controls.Add(this.layoutControl1);
            resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
            this.popupControlContainer1.Manager = this.barManager1;
            this.popupControlContainer1.Name = "popupControlContainer1";
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.spinEditBookmarkPriorität);
            this.layoutControl1.Controls.Add(this.simpleButtonBookmarkDelete);
            this.layoutControl1.Controls.Add(this.memoEdit1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;

            resources.ApplyResources(this.spinEditBookmarkPriorität, "spinEditBookmarkPriorität");
            this.spinEditBookmarkPriorität.MenuManager = this.barManager1;
            this.spinEditBookmarkPriorität.Name = "spinEditBookmarkPriorität";
            this.spinEditBookmarkPriorität.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("spinEditBookmarkPriorität.Properties.Buttons"))});
            this.spinEditBookmarkPriorität.StyleController = this.layoutControl1;
            resources.ApplyResources(this.simpleButtonBookmarkDelete, "simpleButtonBookmarkDelete");
            this.simpleButtonBookmarkDelete.Name = "simpleButtonBookmarkDelete";
            this.simpleButtonBookmarkDelete.StyleController = this.layoutControl1;
            resources.ApplyResources(this.memoEdit1, "memoEdit1");
            this.memoEdit1.MenuManager = this.barManager1;
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.StyleController = this.layoutControl1;
            this.layoutControlGroup1.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutControlItem1, this.layoutControlItem2, this.emptySpaceItem1, this.layoutControlItem3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new global::System.Drawing.Size(250, 153);
            this.layoutControlGroup1.TextVisible = false;
            this.layoutControlItem1.Control = this.memoEdit1;
            this.layoutControlItem1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new global::System.Drawing.Size(230, 107);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new global::System.Drawing.Size(42, 13);
            this.layoutControlItem2.Control = this.simpleButtonBookmarkDelete;
            this.layoutControlItem2.Location = new global::System.Drawing.Point(118, 107);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new global::System.Drawing.Size(112, 26);
            this.layoutControlItem2.TextVisible = false;
            this.emptySpaceItem1.Location = new global::System.Drawing.Point(108, 107);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new global::System.Drawing.Size(10, 26);
            this.layoutControlItem3.Control = this.spinEditBookmarkPriorität;
            this.layoutControlItem3.Location = new global::System.Drawing.Point(0, 107);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new global::System.Drawing.Size(108, 26);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new global::System.Drawing.Size(42, 13);
            this.taskbarAssistant1.JumpListCustomCategories.Add(this.jumpListCategoryAufträge);
            this.taskbarAssistant1.JumpListCustomCategories.Add(this.jumpListCategoryAdressen);
            this.taskbarAssistant1.JumpListTasksCategory.Add(this.jumpListItemTaskNeuerAuftrag);
            this.taskbarAssistant1.JumpListTasksCategory.Add(this.jumpListItemTaskNeueAdresse);
            this.taskbarAssistant1.ParentControl = this;
            this.jumpListCategoryAufträge.Caption = "Letzte Aufträge";
            this.jumpListCategoryAdressen.Caption = "Letzte Adressen";
            this.jumpListItemTaskNeuerAuftrag.Caption = "Neuer Auftrag";
            this.jumpListItemTaskNeuerAuftrag.IconPath = null;
            this.jumpListItemTaskNeueAdresse.Caption = "Neue Adresse";
            this.jumpListItemTaskNeueAdresse.IconPath = null;
            this.backgroundWorkerDokumentMonitor.WorkerSupportsCancellation = true;
            this.backgroundWorkerDokumentMonitor.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerDokumentMonitor_DoWork);
            this.alertControlForMessage.AutoHeight = true;
            this.alertControlForMessage.AlertClick += new global::DevExpress.XtraBars.Alerter.AlertClickEventHandler(this.AlertControlForMessage_AlertClick);
            this.alertControlForMessage.ButtonClick += new global::DevExpress.XtraBars.Alerter.AlertButtonClickEventHandler(this.alertControlForMessage_ButtonClick);
            this.alertControlForMessage.FormLoad += new global::DevExpress.XtraBars.Alerter.AlertFormLoadEventHandler(this.AlertControlForMessage_FormLoad);
            this.adornerUIManager1.Owner = this;
            this.documentManager1.BarAndDockingController = this.barAndDockingController1;
            this.documentManager1.MdiParent = this;
            this.documentManager1.MenuManager = this.barManager1;
            this.documentManager1.ToolTipController = this.toolTipController1;
            this.documentManager1.View = this.tabbedView1;
            this.documentManager1.ViewCollection.AddRange(new global::DevExpress.XtraBars.Docking2010.Views.BaseView[] {this.tabbedView1});
            this.tabbedView1.DocumentProperties.UseFormIconAsDocumentImage = true;
            this.tabbedView1.FloatDocumentsAlwaysOnTop = global::DevExpress.Utils.DefaultBoolean.False;
            this.dockManager1.DockingOptions.AllowRestoreToAutoHideContainer = true;
            this.dockManager1.DockingOptions.FloatPanelsAlwaysOnTop = global::DevExpress.Utils.DefaultBoolean.False;
            this.dockManager1.DockingOptions.ShowCaptionImage = true;
            this.dockManager1.DockingOptions.SnapMode = ((global::DevExpress.Utils.Controls.SnapMode)((((global::DevExpress.Utils.Controls.SnapMode.InContainer | global::DevExpress.Utils.Controls.SnapMode.InControl) | global::DevExpress.Utils.Controls.SnapMode.InViewPort) | global::DevExpress.Utils.Controls.SnapMode.Border)));
            this.dockManager1.Form = this;
            this.dockManager1.ToolTipController = this.toolTipController1;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
                "DevExpress.XtraBars.BarDockControl",
                "DevExpress.XtraBars.StandaloneBarDockControl",
                "System.Windows.Forms.MenuStrip",
                "System.Windows.Forms.StatusStrip",
                "System.Windows.Forms.StatusBar",
                "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
                "DevExpress.XtraBars.Ribbon.RibbonControl",
                "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
                "DevExpress.XtraBars.Navigation.TileNavPane",
                "DevExpress.XtraBars.TabFormControl",
                "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
                "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.popupControlContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((global::System.Drawing.Icon)(resources.GetObject("GEObüroMain.IconOptions.Icon")));
            this.IsMdiContainer = true;
            this.IsShown = true;
            this.Name = "GEObüroMain";

            ((global::System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.imageCollection16_16)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.popupMenuAktiveErinnerung)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditLogo)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.imageCollection32_32)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.dockingController)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
            this.popupControlContainer1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.spinEditBookmarkPriorität.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.adornerUIManager1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
