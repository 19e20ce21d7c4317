/*
 * Modal dialog that edits a price and a remark on an injected controller. On Load the controller
 * is loaded first, and only then are the two boxes bound to its Preis and VorgangsBemerkung
 * properties, so the bindings show the loaded values. The OK and Cancel buttons set DialogResult,
 * and the controller is saved on close only when that result is OK. When the form is shown, the
 * price box takes focus with its text selected, so typing replaces it.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using VELVORA.Core.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AutomatischeNebenkostenErfassungsForm : ModalForm
    {
        private VELVORA.GEObüro.Controller.IAutoNebenkostenErfassungsController controller;
        private IContainer components;
        private VELVORA.Core.Forms.Controls.GBCurrencyTextBox gbCurrencyTextBox1;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox gbMultiLineTextBox1;
        private LayoutControl layoutControl1;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem1;

        public AutomatischeNebenkostenErfassungsForm(VELVORA.GEObüro.Controller.IAutoNebenkostenErfassungsController controller)
        {
            this.controller = controller;
            this.InitializeComponent();
            base.Shown += (sender, e) =>
            {
                this.gbCurrencyTextBox1.Focus();
                this.gbCurrencyTextBox1.SelectAll();
            };
            base.Load += delegate (object sender, EventArgs e)
            {
                controller.Load();
                this.gbCurrencyTextBox1.DataBindings.Add("Value", controller, "Preis");
                this.gbMultiLineTextBox1.DataBindings.Add("Text", controller, "VorgangsBemerkung");
            };
            // Edits that the bindings have already pushed into the controller are not saved unless
            // the result is OK.
            base.FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                if (base.DialogResult == DialogResult.OK)
                {
                    controller.Save();
                }
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer gives the buttons DialogResult values; clicking one closes the modal form,
        /// and that result decides the save in FormClosed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(AutomatischeNebenkostenErfassungsForm));
            this.gbCurrencyTextBox1 = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.gbMultiLineTextBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
            this.layoutControl1 = new LayoutControl();
            this.simpleButtonOk = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutControl1.BeginInit();
            this.layoutControl1.SuspendLayout();
            this.layoutControlGroup1.BeginInit();
            this.layoutControlItem1.BeginInit();
            this.layoutControlItem2.BeginInit();
            this.layoutControlItem3.BeginInit();
            this.layoutControlItem4.BeginInit();
            this.emptySpaceItem1.BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.gbCurrencyTextBox1, "gbCurrencyTextBox1");
            this.gbCurrencyTextBox1.Name = "gbCurrencyTextBox1";
            this.gbCurrencyTextBox1.PromptForeColor = SystemColors.ControlDark;
            resources.ApplyResources(this.gbMultiLineTextBox1, "gbMultiLineTextBox1");
            this.gbMultiLineTextBox1.Name = "gbMultiLineTextBox1";
            this.gbMultiLineTextBox1.PromptForeColor = SystemColors.ControlDark;
            this.layoutControl1.Controls.Add(this.simpleButtonOk);
            this.layoutControl1.Controls.Add(this.gbCurrencyTextBox1);
            this.layoutControl1.Controls.Add(this.gbMultiLineTextBox1);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(0x8ea, 8, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.simpleButtonOk, "simpleButtonOk");
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.StyleController = this.layoutControl1;
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.StyleController = this.layoutControl1;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem3, this.layoutControlItem4, this.emptySpaceItem1 });
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new Size(0x11c, 0xa6);
            this.layoutControlGroup1.TextVisible = false;
            this.layoutControlItem1.Control = this.gbCurrencyTextBox1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(0x108, 0x18);
            this.layoutControlItem1.TextSize = new Size(0x24, 13);
            this.layoutControlItem2.Control = this.gbMultiLineTextBox1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.ImageAlignment = ContentAlignment.MiddleCenter;
            this.layoutControlItem2.Location = new Point(0, 0x18);
            this.layoutControlItem2.MinSize = new Size(0x40, 0x18);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(0x108, 0x60);
            this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new Size(0x24, 13);
            this.layoutControlItem3.Control = this.simpleButtonOk;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new Point(0x30, 120);
            this.layoutControlItem3.MaxSize = new Size(0x6c, 0x1a);
            this.layoutControlItem3.MinSize = new Size(0x6c, 0x1a);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(0x6c, 0x1a);
            this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem4.Control = this.simpleButtonCancel;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new Point(0x9c, 120);
            this.layoutControlItem4.MaxSize = new Size(0x6c, 0x1a);
            this.layoutControlItem4.MinSize = new Size(0x6c, 0x1a);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(0x6c, 0x1a);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new Point(0, 120);
            this.emptySpaceItem1.MinSize = new Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(0x30, 0x1a);
            this.emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.layoutControl1);
            base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            base.Name = "AutomatischeNebenkostenErfassungsForm";
            this.layoutControl1.EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.layoutControlGroup1.EndInit();
            this.layoutControlItem1.EndInit();
            this.layoutControlItem2.EndInit();
            this.layoutControlItem3.EndInit();
            this.layoutControlItem4.EndInit();
            this.emptySpaceItem1.EndInit();
            base.ResumeLayout(false);
        }
    }
}
