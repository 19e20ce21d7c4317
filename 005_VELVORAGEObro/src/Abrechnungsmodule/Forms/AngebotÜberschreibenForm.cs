/*
 * Runs a dialog where the user decides whether a new document overwrites an existing offer and
 * picks which one. The controller holds the state: its Überschreiben flag is bound to the
 * checkbox, and its SelectedAngebot is set from the radio column and shown back as the focused
 * grid row. The constructor builds the columns, attaches the handlers and binding, and only then
 * sets the grid's data source. When the dialog closes with OK, the controller's Accept runs, and a
 * failure there keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core;
using VELVORA.Core.Components;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Dialog that decides whether the new document overwrites an existing offer and, if so, which
    /// one; the radio column and the checkbox are both backed by the controller.
    /// </summary>
    public class AngebotÜberschreibenForm : XtraForm
    {
        /// <summary>
        /// Owns all of the dialog's state; the form only reads and writes its properties and calls
        /// Accept, and Dispose below does not dispose it.
        /// </summary>
        private readonly AngebotÜberschreibenController controller;
        /// <summary>
        /// Compared with PropertyChanged.PropertyName to detect selection changes.
        /// </summary>
        private readonly string propertyNameSelectedAngebot;
        /// <summary>
        /// Used as the data member of the checkbox binding.
        /// </summary>
        private readonly string propertyNameÜberschreiben;

        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonOk;
        private GridControl gridControlAngebote;
        private GridView gridView1;
        private CheckEdit checkEditAngebotÜberschreiben;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private GridColumn colAngebotId;
        private GridColumn gridColumnAuswahl;
        /// <summary>
        /// Builds the grid columns when InitColumns is called; InitializeComponent attaches it to
        /// gridControlAngebote.
        /// </summary>
        private AutoGridColumnInitializer autoGridColumnInitializer1;
        /// <summary>
        /// Radio-style editor for the unbound Auswahl column; a click on it drives SelectedAngebot.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEditAuswahl;
        private GridColumn colRechnungsdatenId;

        public AngebotÜberschreibenForm(AngebotÜberschreibenController controller, IDbConnector connector, IGEObüroParameter parameter)
        {
            this.controller = controller;
            // Must run first, because every later step uses controls it creates.
            InitializeComponent();
            Icon = Icons16.Book_currency_red_16x16.ConvertToIcon(16);
            // Property names come from expressions, so the binding and the PropertyChanged filter
            // below follow a rename of the controller properties.
            propertyNameSelectedAngebot = controller.GetPropertyName(() => controller.SelectedAngebot);
            propertyNameÜberschreiben = controller.GetPropertyName(() => controller.Überschreiben);
            // Foreign-key captions must be registered before InitColumns, which builds the columns
            // from them.
            autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("AngebotId", "#Angebot");
            autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("RechnungsdatenId", "#Rechnungsdaten");
            autoGridColumnInitializer1.InitColumns();
            // Handlers are attached before the binding is added, so a value the binding writes to
            // the checkbox already reaches the CheckedChanged handler.
            InitEvents();
            InitDataBinding();
            // Registers the grid with the form's settings controller under a fixed key and name,
            // tied to the current user ID.
            new FormSettingsInitializer(this, Text, "B0523BB9-BD24-4BA7-AC87-0C7BCEFDB845", connector, parameter.UserID)
                .SettingsController.SettingItemProvider.Add(gridControlAngebote, "905489B4-D812-4062-90D5-969B4CECF88F", "AngeboteGrid");
            // Set last, once columns and handlers exist; SetFocusRow relies on this list's
            // IndexOf.
            gridControlAngebote.DataSource = this.controller.DataSource;
        }

        /// <summary>
        /// A selection set before the form is shown is not seen by the PropertyChanged handler, so
        /// the focused row is set once more here.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SetFocusRow();
        }

        private void InitDataBinding()
        {
            checkEditAngebotÜberschreiben.DataBindings.Add(nameof(checkEditAngebotÜberschreiben.EditValue), controller, propertyNameÜberschreiben);
            repositoryItemCheckEditAuswahl.EditValueChanged += repositoryItemCheckEdit1_EditValueChanged;
            controller.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == propertyNameSelectedAngebot)
                {
                    SetFocusRow();
                }
            };
        }

        /// <summary>
        /// Does nothing while no offer is selected, so the grid keeps its current focus.
        /// </summary>
        private void SetFocusRow()
        {
            if (controller.SelectedAngebot != null)
            {
                // Maps the list position to the row handle of the current sort and filter.
                gridView1.FocusedRowHandle = gridView1.GetRowHandle(controller.DataSource.IndexOf(controller.SelectedAngebot));
            }
        }

        private void InitEvents()
        {
            checkEditAngebotÜberschreiben.CheckedChanged += (_, __) =>
            {
                // The offer list can only be used while overwriting is checked.
                gridControlAngebote.Enabled = (bool)checkEditAngebotÜberschreiben.EditValue;
            };
            // Accept runs only when the dialog closes with OK; any exception from it cancels the
            // close and keeps the dialog open, with no message shown here.
            FormClosing += (sender, e) =>
            {
                // Cancel, Escape and any other close skip Accept, so nothing is confirmed to the
                // controller.
                if (DialogResult == DialogResult.OK)
                {
                    try
                    {
                        controller.Accept();
                    }
                    catch
                    {
                        e.Cancel = true;
                    }
                }
            };
        }

        /// <summary>
        /// The chain runs as follows: the radio click posts its value, the focused row becomes
        /// SelectedAngebot, and if the controller raises PropertyChanged, SetFocusRow refocuses
        /// that same row.
        /// </summary>
        private void repositoryItemCheckEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // The handler is detached while the edit is posted and the grid refreshed, so that it
            // cannot run again on its own changes.
            repositoryItemCheckEditAuswahl.EditValueChanged -= repositoryItemCheckEdit1_EditValueChanged;
            // Closing the editor posts the clicked radio value before the focused row is read.
            gridView1.CloseEditor();
            // The row that was clicked holds focus at this point, so the focused row is the one
            // the user chose.
            controller.SelectedAngebot = (IAngebot)gridView1.GetRow(gridView1.FocusedRowHandle);
            // The refresh redraws every row, so the previously chosen radio clears.
            gridView1.RefreshData();
            repositoryItemCheckEditAuswahl.EditValueChanged += repositoryItemCheckEdit1_EditValueChanged;
        }

        /// <summary>
        /// Releases only designer components; the controller and its PropertyChanged subscription
        /// are left untouched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the three declared columns appear because AutoPopulateColumns is off: the unbound
        /// radio column and two read-only id columns. OK is labelled Weiter and returns
        /// DialogResult.OK, which is what makes FormClosing call Accept; Enter and Escape map to OK
        /// and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            simpleButtonCancel = new SimpleButton();
            simpleButtonOk = new SimpleButton();
            gridControlAngebote = new GridControl();
            gridView1 = new GridView();
            gridColumnAuswahl = new GridColumn();
            repositoryItemCheckEditAuswahl = new RepositoryItemCheckEdit();
            colAngebotId = new GridColumn();
            checkEditAngebotÜberschreiben = new CheckEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            colRechnungsdatenId = new GridColumn();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)gridControlAngebote).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEditAuswahl).BeginInit();
            ((ISupportInitialize)checkEditAngebotÜberschreiben.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(simpleButtonCancel);
            layoutControl1.Controls.Add(simpleButtonOk);
            layoutControl1.Controls.Add(gridControlAngebote);
            layoutControl1.Controls.Add(checkEditAngebotÜberschreiben);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(552, 403);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Location = new System.Drawing.Point(462, 369);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(78, 22);
            simpleButtonCancel.StyleController = layoutControl1;
            simpleButtonCancel.TabIndex = 7;
            simpleButtonCancel.Text = "Abbrechen";
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonOk.Location = new System.Drawing.Point(380, 369);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(78, 22);
            simpleButtonOk.StyleController = layoutControl1;
            simpleButtonOk.TabIndex = 6;
            simpleButtonOk.Text = "Weiter";
            // 
            // gridControlAngebote
            // 
            gridControlAngebote.Location = new System.Drawing.Point(24, 81);
            gridControlAngebote.MainView = gridView1;
            gridControlAngebote.Name = "gridControlAngebote";
            gridControlAngebote.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemCheckEditAuswahl });
            gridControlAngebote.Size = new System.Drawing.Size(504, 272);
            gridControlAngebote.TabIndex = 5;
            gridControlAngebote.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new GridColumn[] { gridColumnAuswahl, colAngebotId, colRechnungsdatenId });
            gridView1.GridControl = gridControlAngebote;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AutoPopulateColumns = false;
            gridView1.OptionsView.ColumnAutoWidth = false;
            // 
            // gridColumnAuswahl
            // 
            gridColumnAuswahl.Caption = "Auswahl";
            gridColumnAuswahl.ColumnEdit = repositoryItemCheckEditAuswahl;
            gridColumnAuswahl.FieldName = "Auswahl";
            gridColumnAuswahl.Name = "gridColumnAuswahl";
            gridColumnAuswahl.UnboundDataType = typeof(bool);
            gridColumnAuswahl.Visible = true;
            gridColumnAuswahl.VisibleIndex = 0;
            gridColumnAuswahl.Width = 50;
            // 
            // repositoryItemCheckEditAuswahl
            // 
            repositoryItemCheckEditAuswahl.AutoHeight = false;
            repositoryItemCheckEditAuswahl.CheckStyle = CheckStyles.Radio;
            repositoryItemCheckEditAuswahl.Name = "repositoryItemCheckEditAuswahl";
            repositoryItemCheckEditAuswahl.NullStyle = StyleIndeterminate.Grayed;
            repositoryItemCheckEditAuswahl.RadioGroupIndex = 0;
            // 
            // colAngebotId
            // 
            colAngebotId.Caption = "Angebot";
            colAngebotId.FieldName = "AngebotId";
            colAngebotId.Name = "colAngebotId";
            colAngebotId.OptionsColumn.AllowEdit = false;
            colAngebotId.OptionsColumn.ReadOnly = true;
            colAngebotId.Visible = true;
            colAngebotId.VisibleIndex = 1;
            colAngebotId.Width = 120;
            // 
            // checkEditAngebotÜberschreiben
            // 
            checkEditAngebotÜberschreiben.Location = new System.Drawing.Point(24, 42);
            checkEditAngebotÜberschreiben.Name = "checkEditAngebotÜberschreiben";
            checkEditAngebotÜberschreiben.Properties.Caption = "Angebot überschreiben";
            checkEditAngebotÜberschreiben.Size = new System.Drawing.Size(504, 19);
            checkEditAngebotÜberschreiben.StyleController = layoutControl1;
            checkEditAngebotÜberschreiben.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { emptySpaceItem1, layoutControlItem3, layoutControlItem4, layoutControlGroup2 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(552, 403);
            layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 357);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(368, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = simpleButtonOk;
            layoutControlItem3.Location = new System.Drawing.Point(368, 357);
            layoutControlItem3.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlItem3.MinSize = new System.Drawing.Size(82, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(82, 26);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = simpleButtonCancel;
            layoutControlItem4.Location = new System.Drawing.Point(450, 357);
            layoutControlItem4.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlItem4.MinSize = new System.Drawing.Size(82, 26);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(82, 26);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(532, 357);
            layoutControlGroup2.Text = "Angebot überschreiben";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = checkEditAngebotÜberschreiben;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(508, 23);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = gridControlAngebote;
            layoutControlItem2.Location = new System.Drawing.Point(0, 23);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(508, 292);
            layoutControlItem2.Text = "zu überschreibendes Angebot:";
            layoutControlItem2.TextLocation = Locations.Top;
            layoutControlItem2.TextSize = new System.Drawing.Size(147, 13);
            // 
            // autoGridColumnInitializer1
            // 
            autoGridColumnInitializer1.GridControl = gridControlAngebote;
            // 
            // colRechnungsdatenId
            // 
            colRechnungsdatenId.Caption = "Ansatz";
            colRechnungsdatenId.FieldName = "RechnungsdatenId";
            colRechnungsdatenId.Name = "colRechnungsdatenId";
            colRechnungsdatenId.OptionsColumn.AllowEdit = false;
            colRechnungsdatenId.OptionsColumn.ReadOnly = true;
            colRechnungsdatenId.Visible = true;
            colRechnungsdatenId.VisibleIndex = 2;
            colRechnungsdatenId.Width = 120;
            // 
            // AngebotÜberschreibenForm
            // 
            AcceptButton = simpleButtonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButtonCancel;
            ClientSize = new System.Drawing.Size(552, 403);
            Controls.Add(layoutControl1);
            Name = "AngebotÜberschreibenForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dokument erzeugen";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)gridControlAngebote).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)repositoryItemCheckEditAuswahl).EndInit();
            ((ISupportInitialize)checkEditAngebotÜberschreiben.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ResumeLayout(false);
        }
    }
}
