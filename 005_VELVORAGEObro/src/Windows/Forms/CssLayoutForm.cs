/*
 * Shows a modal dialog for editing a table style: font name and size, header background and font
 * colours, and a frame thickness. The CssLayout property is the single bridge to the caller.
 * Setting it fills the editors, and reading it builds a fresh layout from their current values.
 * DefaultCssLayout is read only when the restore button is clicked, and it goes back through the
 * same setter, so it must be assigned before that click. OK and Cancel carry dialog results, so
 * ShowDialog reports which one closed the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class CssLayoutForm : XtraForm
    {
        #region Properties

        #region CssLayout

        /// <summary>
        /// Every read returns a new object. A blank size or thickness box yields 0, because
        /// Convert.ToSingle turns null into 0. With the frame box unchecked the thickness is 0
        /// whatever the text box holds: thickness 3 with the box unchecked gives 0.
        /// </summary>
        public CssLayout CssLayout
        {
            get
            {
                // Colours travel as packed ARGB integers, so alpha survives the round trip through
                // Color.FromArgb in the setter.
                return new CssLayout
                {
                    FontNameAllTables = fontEditAllTables.EditValue as string,
                    FontSizeAllTables = Convert.ToSingle(textEditFontSizeAllTables.EditValue),
                    HeaderBackgroundColor = colorEditBgColorAllTableHeader.Color.ToArgb(),
                    HeaderFontColor = colorEditFontColorAllTableHeader.Color.ToArgb(),
                    BorderThickness = checkEditRahmen.Checked ? Convert.ToSingle(textEditBorderThickness.EditValue) : 0,
                };
            }
            set
            {
                // Fills the editors from a layout; null (no layout given) leaves them as they are.
                // The frame box is set before the thickness, because toggling it resets the
                // thickness.
                if (value == null)
                {
                    return;
                }

                fontEditAllTables.EditValue = value.FontNameAllTables;
                textEditFontSizeAllTables.EditValue = value.FontSizeAllTables;
                colorEditBgColorAllTableHeader.Color = System.Drawing.Color.FromArgb(value.HeaderBackgroundColor);
                colorEditFontColorAllTableHeader.Color = System.Drawing.Color.FromArgb(value.HeaderFontColor);
                checkEditRahmen.Checked = value.BorderThickness > 0;
                textEditBorderThickness.EditValue = value.BorderThickness;
            }
        }

        #endregion

        #region DefaultCssLayout

        /// <summary>
        /// This is the restore target for the defaults button. While it is null, that button
        /// changes nothing, because the setter ignores null.
        /// </summary>
        public CssLayout DefaultCssLayout { get; set; }

        #endregion

        #endregion

        #region Constructors

        public CssLayoutForm()
        {
            InitializeComponent();

            // In the designer the runtime wiring below is skipped, since it reaches the main
            // application form and attaches handlers.
            if (Designer.DesignMode)
            {
                return;
            }

            new FormSizeInitializer(this, layoutControl1, FormResizeMode.Vertical);
            Icon = GEObüroMain.gbform.Icon;

            // Lets the numeric boxes be cleared to null; the getter then reads such a box as 0.
            textEditFontSizeAllTables.Properties.AllowNullInput = DefaultBoolean.True;
            textEditBorderThickness.Properties.AllowNullInput = DefaultBoolean.True;

            // Keeps the thickness box in step with the frame box: checking it enables the box with
            // 1, and unchecking it disables the box and writes 0.
            checkEditRahmen.EditValueChanged += (_, __) =>
            {
                textEditBorderThickness.Enabled = checkEditRahmen.Checked;
                textEditBorderThickness.EditValue = checkEditRahmen.Checked ? 1 : 0;
            };

            simpleButton1.Click += (_, __) => { CssLayout = DefaultCssLayout; };

            new TextEditPointFormatInitializer(textEditFontSizeAllTables);
            new TextEditPixelFormatInitializer(textEditBorderThickness);

            // Enter and Escape press OK and Cancel, whose DialogResult values then close the
            // dialog.
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;
        }

        #endregion

        /// <summary>
        /// Frees the designer's component container, if one exists, together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer

        private IContainer components;
        private LayoutControl layoutControl1;
        private TextEdit textEditBorderThickness;
        private TextEdit textEditFontSizeAllTables;
        private ColorEdit colorEditBgColorAllTableHeader;
        private FontEdit fontEditAllTables;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonOk;
        private EmptySpaceItem emptySpaceItemLeft;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlGroup layoutControlGroup3;
        private EmptySpaceItem emptySpaceItem6;
        private LayoutControlGroup layoutControlGroup4;
        private CheckEdit checkEditRahmen;
        private LayoutControlItem layoutControlItem7;
        private ColorEdit colorEditFontColorAllTableHeader;
        private LayoutControlItem layoutControlItem8;
        private SimpleButton simpleButton1;
        private LayoutControlItem layoutControlItem9;
        private EmptySpaceItem emptySpaceItem2;


        /// <summary>
        /// Designer-built layout in which each editor sits in a layout item inside titled groups.
        /// BeginInit/EndInit and SuspendLayout bracket the setup so the layout is worked out once,
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            simpleButton1 = new SimpleButton();
            colorEditFontColorAllTableHeader = new ColorEdit();
            checkEditRahmen = new CheckEdit();
            simpleButtonCancel = new SimpleButton();
            simpleButtonOk = new SimpleButton();
            textEditBorderThickness = new TextEdit();
            textEditFontSizeAllTables = new TextEdit();
            colorEditBgColorAllTableHeader = new ColorEdit();
            fontEditAllTables = new FontEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            emptySpaceItemLeft = new EmptySpaceItem();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            emptySpaceItem6 = new EmptySpaceItem();
            layoutControlGroup3 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlGroup4 = new LayoutControlGroup();
            layoutControlItem5 = new LayoutControlItem();
            layoutControlItem6 = new LayoutControlItem();
            layoutControlItem9 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)colorEditFontColorAllTableHeader.Properties).BeginInit();
            ((ISupportInitialize)checkEditRahmen.Properties).BeginInit();
            ((ISupportInitialize)textEditBorderThickness.Properties).BeginInit();
            ((ISupportInitialize)textEditFontSizeAllTables.Properties).BeginInit();
            ((ISupportInitialize)colorEditBgColorAllTableHeader.Properties).BeginInit();
            ((ISupportInitialize)fontEditAllTables.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)emptySpaceItemLeft).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem6).BeginInit();
            ((ISupportInitialize)layoutControlGroup3).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlGroup4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)layoutControlItem6).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AutoScroll = false;
            layoutControl1.Controls.Add(simpleButton1);
            layoutControl1.Controls.Add(colorEditFontColorAllTableHeader);
            layoutControl1.Controls.Add(checkEditRahmen);
            layoutControl1.Controls.Add(simpleButtonCancel);
            layoutControl1.Controls.Add(simpleButtonOk);
            layoutControl1.Controls.Add(textEditBorderThickness);
            layoutControl1.Controls.Add(textEditFontSizeAllTables);
            layoutControl1.Controls.Add(colorEditBgColorAllTableHeader);
            layoutControl1.Controls.Add(fontEditAllTables);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.LayoutVersion = "1";
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(146, 457, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(434, 280);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // simpleButton1
            // 
            simpleButton1.Location = new Point(12, 256);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(163, 22);
            simpleButton1.StyleController = layoutControl1;
            simpleButton1.TabIndex = 12;
            simpleButton1.Text = "Standardwerte wiederherstellen";
            // 
            // colorEditFontColorAllTableHeader
            // 
            colorEditFontColorAllTableHeader.EditValue = Color.Empty;
            colorEditFontColorAllTableHeader.Location = new Point(156, 138);
            colorEditFontColorAllTableHeader.MaximumSize = new Size(250, 0);
            colorEditFontColorAllTableHeader.MinimumSize = new Size(250, 0);
            colorEditFontColorAllTableHeader.Name = "colorEditFontColorAllTableHeader";
            colorEditFontColorAllTableHeader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            colorEditFontColorAllTableHeader.Size = new Size(250, 20);
            colorEditFontColorAllTableHeader.StyleController = layoutControl1;
            colorEditFontColorAllTableHeader.TabIndex = 11;
            // 
            // checkEditRahmen
            // 
            checkEditRahmen.AutoSizeInLayoutControl = true;
            checkEditRahmen.Location = new Point(156, 186);
            checkEditRahmen.Name = "checkEditRahmen";
            checkEditRahmen.Properties.AutoWidth = true;
            checkEditRahmen.Properties.Caption = "";
            checkEditRahmen.RightToLeft = RightToLeft.Yes;
            checkEditRahmen.Size = new Size(20, 20);
            checkEditRahmen.StyleController = layoutControl1;
            checkEditRahmen.TabIndex = 10;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Location = new Point(336, 256);
            simpleButtonCancel.MaximumSize = new Size(86, 0);
            simpleButtonCancel.MinimumSize = new Size(86, 0);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new Size(86, 22);
            simpleButtonCancel.StyleController = layoutControl1;
            simpleButtonCancel.TabIndex = 9;
            simpleButtonCancel.Text = "&Abbrechen";
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonOk.Location = new Point(246, 256);
            simpleButtonOk.MaximumSize = new Size(86, 0);
            simpleButtonOk.MinimumSize = new Size(86, 0);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new Size(86, 22);
            simpleButtonOk.StyleController = layoutControl1;
            simpleButtonOk.TabIndex = 8;
            simpleButtonOk.Text = "&OK";
            // 
            // textEditBorderThickness
            // 
            textEditBorderThickness.Location = new Point(156, 210);
            textEditBorderThickness.MaximumSize = new Size(60, 0);
            textEditBorderThickness.MinimumSize = new Size(60, 0);
            textEditBorderThickness.Name = "textEditBorderThickness";
            textEditBorderThickness.Size = new Size(60, 20);
            textEditBorderThickness.StyleController = layoutControl1;
            textEditBorderThickness.TabIndex = 7;
            // 
            // textEditFontSizeAllTables
            // 
            textEditFontSizeAllTables.Location = new Point(156, 69);
            textEditFontSizeAllTables.MaximumSize = new Size(60, 0);
            textEditFontSizeAllTables.MinimumSize = new Size(60, 0);
            textEditFontSizeAllTables.Name = "textEditFontSizeAllTables";
            textEditFontSizeAllTables.Size = new Size(60, 20);
            textEditFontSizeAllTables.StyleController = layoutControl1;
            textEditFontSizeAllTables.TabIndex = 6;
            // 
            // colorEditBgColorAllTableHeader
            // 
            colorEditBgColorAllTableHeader.EditValue = Color.Empty;
            colorEditBgColorAllTableHeader.Location = new Point(156, 162);
            colorEditBgColorAllTableHeader.MaximumSize = new Size(250, 0);
            colorEditBgColorAllTableHeader.MinimumSize = new Size(250, 0);
            colorEditBgColorAllTableHeader.Name = "colorEditBgColorAllTableHeader";
            colorEditBgColorAllTableHeader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            colorEditBgColorAllTableHeader.Size = new Size(250, 20);
            colorEditBgColorAllTableHeader.StyleController = layoutControl1;
            colorEditBgColorAllTableHeader.TabIndex = 5;
            // 
            // fontEditAllTables
            // 
            fontEditAllTables.Location = new Point(156, 45);
            fontEditAllTables.MaximumSize = new Size(250, 0);
            fontEditAllTables.MinimumSize = new Size(250, 0);
            fontEditAllTables.Name = "fontEditAllTables";
            fontEditAllTables.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            fontEditAllTables.Size = new Size(250, 20);
            fontEditAllTables.StyleController = layoutControl1;
            fontEditAllTables.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { emptySpaceItemLeft, layoutControlGroup2, layoutControlGroup3, layoutControlGroup4, layoutControlItem9, emptySpaceItem2 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(434, 290);
            layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItemLeft
            // 
            emptySpaceItemLeft.AllowHotTrack = false;
            emptySpaceItemLeft.Location = new Point(167, 244);
            emptySpaceItemLeft.Name = "emptySpaceItemLeft";
            emptySpaceItemLeft.Size = new Size(67, 26);
            emptySpaceItemLeft.TextSize = new Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem3, emptySpaceItem6 });
            layoutControlGroup2.Location = new Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new Size(414, 93);
            layoutControlGroup2.Text = "Allgemein";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = fontEditAllTables;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(390, 24);
            layoutControlItem1.Text = "Schriftart:";
            layoutControlItem1.TextSize = new Size(120, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = textEditFontSizeAllTables;
            layoutControlItem3.Location = new Point(0, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(196, 24);
            layoutControlItem3.Text = "Schriftgröße:";
            layoutControlItem3.TextSize = new Size(120, 13);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(196, 24);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(194, 24);
            emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2, layoutControlItem4, layoutControlItem7, layoutControlItem8 });
            layoutControlGroup3.Location = new Point(0, 93);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new Size(414, 141);
            layoutControlGroup3.Text = "Tabellen";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = colorEditBgColorAllTableHeader;
            layoutControlItem2.Location = new Point(0, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(390, 24);
            layoutControlItem2.Text = "Hintergrundfarbe (Kopf):";
            layoutControlItem2.TextSize = new Size(120, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = textEditBorderThickness;
            layoutControlItem4.Location = new Point(0, 72);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(390, 24);
            layoutControlItem4.Text = "Rahmendicke:";
            layoutControlItem4.TextSize = new Size(120, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = checkEditRahmen;
            layoutControlItem7.Location = new Point(0, 48);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new Size(390, 24);
            layoutControlItem7.Text = "Rahmen anzeigen:";
            layoutControlItem7.TextSize = new Size(120, 13);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = colorEditFontColorAllTableHeader;
            layoutControlItem8.Location = new Point(0, 0);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(390, 24);
            layoutControlItem8.Text = "Schriftfarbe (Kopf):";
            layoutControlItem8.TextSize = new Size(120, 13);
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.GroupBordersVisible = false;
            layoutControlGroup4.Items.AddRange(new BaseLayoutItem[] { layoutControlItem5, layoutControlItem6 });
            layoutControlGroup4.Location = new Point(234, 244);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Size = new Size(180, 26);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = simpleButtonOk;
            layoutControlItem5.Location = new Point(0, 0);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new Size(90, 26);
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = simpleButtonCancel;
            layoutControlItem6.Location = new Point(90, 0);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new Size(90, 26);
            layoutControlItem6.TextSize = new Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = simpleButton1;
            layoutControlItem9.Location = new Point(0, 244);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(167, 26);
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 234);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(414, 10);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // CssLayoutForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new Size(434, 280);
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CssLayoutForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tabellendesign bearbeiten";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)colorEditFontColorAllTableHeader.Properties).EndInit();
            ((ISupportInitialize)checkEditRahmen.Properties).EndInit();
            ((ISupportInitialize)textEditBorderThickness.Properties).EndInit();
            ((ISupportInitialize)textEditFontSizeAllTables.Properties).EndInit();
            ((ISupportInitialize)colorEditBgColorAllTableHeader.Properties).EndInit();
            ((ISupportInitialize)fontEditAllTables.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)emptySpaceItemLeft).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem6).EndInit();
            ((ISupportInitialize)layoutControlGroup3).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlGroup4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
