/*
 * Dialog that edits the name addendum of a NamenszusatzViewModel and shows the surname beside it.
 * The constructor builds the layout, attaches the wrapped editor, binds textEdit2 to Nachname and
 * the editor to Zusatz, and calls model.Accept when OK is clicked. The OK and Abbrechen buttons
 * carry DialogResult OK and Cancel, so either one closes the dialog when it is shown modally.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Forms
{
    public class NamenszusatzForm : VELVORAForm
    {
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControl1;
        private TextEdit textEdit2;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private SimpleButton simpleButtonOK;
        private LayoutControlItem layoutControlItem4;
        private SimpleButton simpleButtonAbbrechen;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem1;

        public NamenszusatzForm(NamenszusatzViewModel model)
        {
            InitializeComponent();
            var controller = new Editors.WrapperControlEditorAttacher(this, null);
            controller.AttachEditor(editorWrapperControl1);


            // This overload updates Nachname on validation, while Zusatz below is written on every
            // property change.
            textEdit2.DataBindings.Add("Text", model, nameof(model.Nachname));
            editorWrapperControl1.Edit.DataBindings.Add("EditValue", model, nameof(model.Zusatz), false, DataSourceUpdateMode.OnPropertyChanged);


            // Only OK calls Accept; Abbrechen closes the dialog without calling it.
            simpleButtonOK.Click += (_, __) =>
            {
                model.Accept();
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            editorWrapperControl1 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            textEdit2 = new DevExpress.XtraEditors.TextEdit();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            simpleButtonAbbrechen = new DevExpress.XtraEditors.SimpleButton();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(editorWrapperControl1);
            layoutControl1.Controls.Add(textEdit2);
            layoutControl1.Controls.Add(simpleButtonOK);
            layoutControl1.Controls.Add(simpleButtonAbbrechen);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1385, 0, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(399, 141);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2, layoutControlItem3, layoutControlItem4, emptySpaceItem2 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(399, 141);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem1 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(379, 95);
            layoutControlGroup2.Text = "Details";
            // 
            // editorWrapperControl1
            // 
            editorWrapperControl1.ResolveName = "GBNamenszusatz";
            editorWrapperControl1.Location = new System.Drawing.Point(96, 42);
            editorWrapperControl1.Name = "editorWrapperControl1";
            editorWrapperControl1.Size = new System.Drawing.Size(279, 25);
            editorWrapperControl1.TabIndex = 9;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = editorWrapperControl1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(355, 29);
            layoutControlItem1.Text = "Namenszusatz";
            layoutControlItem1.TextSize = new System.Drawing.Size(69, 13);
            // 
            // textEdit2
            // 
            textEdit2.Location = new System.Drawing.Point(96, 71);
            textEdit2.Name = "textEdit2";
            textEdit2.Size = new System.Drawing.Size(279, 20);
            textEdit2.StyleController = layoutControl1;
            textEdit2.TabIndex = 5;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = textEdit2;
            layoutControlItem2.Location = new System.Drawing.Point(0, 29);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(355, 24);
            layoutControlItem2.Text = "Nachname";
            layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = simpleButtonOK;
            layoutControlItem3.Location = new System.Drawing.Point(215, 95);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(82, 26);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // simpleButtonOK
            // 
            simpleButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButtonOK.Location = new System.Drawing.Point(227, 107);
            simpleButtonOK.MaximumSize = new System.Drawing.Size(78, 22);
            simpleButtonOK.MinimumSize = new System.Drawing.Size(78, 22);
            simpleButtonOK.Name = "simpleButtonOK";
            simpleButtonOK.Size = new System.Drawing.Size(78, 22);
            simpleButtonOK.StyleController = layoutControl1;
            simpleButtonOK.TabIndex = 7;
            simpleButtonOK.Text = "OK";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = simpleButtonAbbrechen;
            layoutControlItem4.Location = new System.Drawing.Point(297, 95);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(82, 26);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // simpleButtonAbbrechen
            // 
            simpleButtonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            simpleButtonAbbrechen.Location = new System.Drawing.Point(309, 107);
            simpleButtonAbbrechen.MaximumSize = new System.Drawing.Size(78, 22);
            simpleButtonAbbrechen.MinimumSize = new System.Drawing.Size(78, 22);
            simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            simpleButtonAbbrechen.Size = new System.Drawing.Size(78, 22);
            simpleButtonAbbrechen.StyleController = layoutControl1;
            simpleButtonAbbrechen.TabIndex = 8;
            simpleButtonAbbrechen.Text = "Abbrechen";
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 95);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(215, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // NamenszusatzForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(399, 141);
            Controls.Add(layoutControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            MaximumSize = new System.Drawing.Size(1920, 180);
            MinimumSize = new System.Drawing.Size(210, 180);
            Name = "NamenszusatzForm";
            Text = "Name";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ResumeLayout(false);
        }
    }
}
