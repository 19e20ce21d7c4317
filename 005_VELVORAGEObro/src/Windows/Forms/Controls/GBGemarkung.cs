/*
 * Gemarkung page with two tabs, an explorer and an addresses control, above a read-only text
 * field. The constructor builds the layout, requeries whenever the control's ready-for-loading
 * state changes, and registers grids and a tree with a settings manager. On first use outside the
 * designer it creates the repositories and a controller that asks and informs through message
 * boxes. It then hands the controller and the controls to an initializer, which carries change
 * tracking, selection, refresh and saving. Most overrides forward to the controller or the
 * initializer.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Gemarkungen;
using VELVORA.GEObüro.Gemarkungen.Forms;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.ViewModels;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBGemarkung : GBControl
    {
        private ToolTip toolTip1;
        private XtraTabControl xtraTabControl1;
        private GroupControl groupControl2;
        private TextEdit textEdit1;
        private XtraTabPage xtraTabPage1;
        private GemarkungsExplorer gemarkungsExplorer1;
        private XtraTabPage xtraTabPage2;
        private GemarkungAdressenControl gemarkungAdressenControl1;
        private IContainer components;

        /// <summary>
        /// These three are null until InitializeForFirstUsage runs outside design mode. HasChanges,
        /// SetSelect and OnAktualisieren check the initializer for null.
        /// </summary>
        private IGemarkungController controller;
        private GemarkungsAdressenRepository gemarkungsAdressen;
        private GBGemarkungInitializer initializer;

        /// <summary>
        /// These keys are shared by the registration in SettingsControlManager_QueryItems and by
        /// the Restore calls, so each grid is saved and restored under the same key.
        /// </summary>
        private const string SettingsGuid_GemarkungGridControl = "2D246FC1-BC98-4EB3-862E-44859340FDF1";
        private const string SettingsGuid_AdressenGridControl = "4E807E34-E0EE-4070-BC50-2C20B522B665";

        /// <summary>
        /// Set when the settings manager queries its items. The restore handlers pass them back
        /// with their matching key.
        /// </summary>
        private ISettingsItem settingsItemGemarkungGridControl;
        private ISettingsItem settingsItemAdressenGridControl;
        private VELVORA.GEObüro.Forms.Settings.SettingsControlManager settingsControlManager;

        public GBGemarkung()
        {
            InitializeComponent();
            // Every change of ReadyForLoading triggers a requery; the handler does not look at the
            // new value.
            this.ReadyForLoadingChanged += new System.EventHandler((_, __) =>
            {
                this.Requery();
            });
            // Must follow InitializeComponent, because it subscribes to events of the explorer and
            // address controls created there.
            InitSettings();
        }

        private void InitSettings()
        {
            settingsControlManager = new VELVORA.GEObüro.Forms.Settings.SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8", null);
            settingsControlManager.QueryItems += SettingsControlManager_QueryItems;

            // When a grid's column initializer raises SetSettings, that grid's saved settings are
            // restored at that moment.
            gemarkungsExplorer1.autoGridColumnInitializer1.SetSettings += AutoGridColumnInitializer_SetGemarkungSettings;
            gemarkungAdressenControl1.autoGridColumnInitializer1.SetSettings += AutoGridColumnInitializer_SetAdressenSettings;
        }

        private void AutoGridColumnInitializer_SetGemarkungSettings()
        {
            this.settingsControlManager.SettingsController.Restore(SettingsGuid_GemarkungGridControl, settingsItemGemarkungGridControl);
        }

        private void AutoGridColumnInitializer_SetAdressenSettings()
        {
            this.settingsControlManager.SettingsController.Restore(SettingsGuid_AdressenGridControl, settingsItemAdressenGridControl);
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settings)
        {
            settingsItemGemarkungGridControl = settings.Add(gemarkungsExplorer1.gridControl1, SettingsGuid_GemarkungGridControl);
            settingsItemAdressenGridControl = settings.Add(gemarkungAdressenControl1.gridControl1, SettingsGuid_AdressenGridControl);

            // The tree and the second address grid get their own keys, but no item is kept for
            // them, so nothing restores them explicitly.
            settings.Add(gemarkungsExplorer1.gemarkungTree.TreeList, "D5773146-D8E9-46E7-B735-3319749F2AEC");
            settings.Add(gemarkungAdressenControl1.gridControl2, "5BE69C91-6D4F-4B6E-836A-FB6D5B7BB8BA");
        }

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            // In the designer all data setup is skipped, so the controller and the initializer
            // stay null.
            if (!Designer.DesignMode)
            {
                var gemarkungssource = new GemarkungsRepository();
                gemarkungsAdressen = new GemarkungsAdressenRepository(gemarkungssource);

                // The controller answers back through the two delegates below: a Yes/No warning
                // and an information box.
                controller = new GemarkungController(gemarkungssource, gemarkungsAdressen, AskForPersmission, TellInformation);

                // The cast requires the hosting form to be a VELVORAForm; its icon is passed on
                // to the initializer.
                var form = (VELVORAForm)FindForm();
                var icon = form.Icon;

                this.initializer = new GBGemarkungInitializer(this.controller, this.gemarkungAdressenControl1, this.gemarkungsExplorer1, gemarkungsAdressen, xtraTabControl1, xtraTabPage1, xtraTabPage2, textEdit1, icon);

                // The current element starts as type Gemarkung with id -1. Merge and SaveChanges
                // replace it later.
                _currentelem = new SelectEventArgs("Gemarkung", -1);
                form.HelpUri.CustomHelpUri += form_CustomHelpUri;
            }
        }

        private bool AskForPersmission(string topic, string question)
        {
            // Button2 is the default, so pressing Enter answers No. Only an explicit Yes returns
            // true.
            return MessageBox.Show(question, topic, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private void TellInformation(string topic, string information)
        {
            MessageBox.Show(information, topic, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void form_CustomHelpUri(object sender, HelpUriEventArgs e)
        {
            // Both terms in the help address map to the same topic. For example, a path ending in
            // Katastralgemeinden.htm becomes one ending in Gemarkung.htm.
            e.Uri = e.Uri.Replace("Gemarkungen", "Gemarkung");
            e.Uri = e.Uri.Replace("Katastralgemeinden", "Gemarkung");
        }

        protected override void BeforeNeu(Windows.Forms.FormDetail f)
        {
        }

        protected override void Addnew()
        {
            // New records are created through the controller's add command, with a null parameter.
            this.controller.AddNewCommand.Execute(null);
        }

        protected override bool Delete()
        {
            return true;
        }

        protected override void Merge()
        {
            // Only a location of type Gemarkung is merged. Its id becomes the current element
            // before base.Merge runs, and other types do nothing. CurrentLocationId is read with
            // .Value, so it must hold a value in this branch.
            if (controller.CurrentLocationType == (int)Gemarkungen.Data.Models.BaseGemarkungsRepository.Typen.Gemarkung)
            {
                _currentelem = new SelectEventArgs("Gemarkung", controller.CurrentLocationId.Value);
                base.Merge();
            }
        }

        public override bool HasChanges()
        {
            // Reports no changes until the initializer exists.
            return this.initializer?.HasChanges() ?? false;
        }

        public override void SetSelect(SelectEventArgs e)
        {
            this.initializer?.SetSelect(e);
        }

        public override void OnAktualisieren()
        {
            // Anything other than true from RaiseSaveChanges cancels the refresh.
            if (this.RaiseSaveChanges() != true)
            {
                return;
            }
            this.initializer?.OnAktualisieren();
        }

        public override void SaveChanges()
        {
            // The initializer saves and returns the element that becomes current, so later merges
            // and saves start from it.
            _currentelem = this.initializer.SaveChanges(_currentelem);
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip, so disposing it releases that component.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the explorer and the addresses control on two tabs and the read-only text field
        /// in a group. Layout stays suspended while the resources apply texts and positions, then
        /// it is resumed.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GBGemarkung));
            toolTip1 = new ToolTip(components);
            xtraTabControl1 = new XtraTabControl();
            xtraTabPage1 = new XtraTabPage();
            gemarkungsExplorer1 = new GemarkungsExplorer();
            xtraTabPage2 = new XtraTabPage();
            gemarkungAdressenControl1 = new GemarkungAdressenControl();
            groupControl2 = new GroupControl();
            textEdit1 = new TextEdit();
            ((ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            xtraTabPage2.SuspendLayout();
            ((ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((ISupportInitialize)textEdit1.Properties).BeginInit();
            SuspendLayout();
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(xtraTabControl1, "xtraTabControl1");
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { xtraTabPage1, xtraTabPage2 });
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(gemarkungsExplorer1);
            xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(xtraTabPage1, "xtraTabPage1");
            // 
            // gemarkungsExplorer1
            // 
            resources.ApplyResources(gemarkungsExplorer1, "gemarkungsExplorer1");
            gemarkungsExplorer1.Name = "gemarkungsExplorer1";
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(gemarkungAdressenControl1);
            xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(xtraTabPage2, "xtraTabPage2");
            // 
            // gemarkungAdressenControl1
            // 
            resources.ApplyResources(gemarkungAdressenControl1, "gemarkungAdressenControl1");
            gemarkungAdressenControl1.Name = "gemarkungAdressenControl1";
            // 
            // groupControl2
            // 
            resources.ApplyResources(groupControl2, "groupControl2");
            groupControl2.Controls.Add(textEdit1);
            groupControl2.Name = "groupControl2";
            // 
            // textEdit1
            // 
            resources.ApplyResources(textEdit1, "textEdit1");
            textEdit1.Name = "textEdit1";
            textEdit1.Properties.ReadOnly = true;
            // 
            // GBGemarkung
            // 
            Controls.Add(xtraTabControl1);
            Controls.Add(groupControl2);
            Name = "GBGemarkung";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            xtraTabPage2.ResumeLayout(false);
            ((ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((ISupportInitialize)textEdit1.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
