/*
 * Shows a modal dialog that hosts one editor control supplied by an IControlProvider<T> and
 * returns the provider's value when the user confirms. The constructor places the control in the
 * layout and sizes the form. It also keeps the OK button enabled only while the provider reports a
 * valid value, by re-checking on every EditChanged event. The static Show overloads all end in the
 * widest one, which sets the icon, buttons and title, runs the form modally and disposes it
 * afterwards. When force is set, Cancel is hidden and closing by the user is refused until OK is
 * chosen.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Initializer;
using System;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{

    public class XtraControlBox<T> : XtraForm
    {
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlGroup layoutControlGroupButtons;
        private LayoutControlItem layoutControlItemOk;
        private LayoutControlItem layoutControlItemCancel;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem1;
        private PictureEdit pictureEditIcon;
        private LayoutControlItem layoutControlItemIcon;

        public XtraControlBox(string controlText, IControlProvider<T> provider, bool force, bool addEmptySpace = true) {
            InitializeComponent();
            // Inserting above emptySpaceItem3 puts the provider's control in the top area, above
            // the button row and beside the icon column.
            var item = layoutControl1.AddItem(controlText, provider.Control, emptySpaceItem3, InsertType.Top);

            // A check box is auto-sized and centred horizontally rather than stretched across the
            // dialog.
            if (provider.Control is CheckEdit check) {
                check.AutoSizeInLayoutControl = true;
                item.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
                item.ControlAlignment = ContentAlignment.TopCenter;
            }
            // With a null or empty text the caption is hidden, so the item carries only the
            // control.
            item.TextVisible = !String.IsNullOrEmpty(controlText);
            if (!addEmptySpace) {
                emptySpaceItem3.Visibility = LayoutVisibility.Never;
            }
            item.TextLocation = Locations.Top;
            // The initial call sets the OK state before any edit happens; the handler keeps it
            // current afterwards.
            SetOkButtonEnabled(provider);
            provider.EditChanged += (sender, e) => {
                SetOkButtonEnabled(provider);
            };
            CloseBox = false;
            ControlBox = false;
            if (force) {
                layoutControlItemCancel.Visibility = LayoutVisibility.Never;
                // The user closing the window, for example with Alt+F4, gives UserClosing with
                // DialogResult not OK, so the close is cancelled; pressing OK sets DialogResult.OK
                // and lets it through.
                FormClosing += (_, e) => {
                    e.Cancel = e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK;
                };
            }
            new CenterLayoutItemInitializer(this, emptySpaceItem1, emptySpaceItem2);
            layoutControl1.BestFit();
            layoutControl1.AllowCustomization = false;
            // The form is sized to the layout's minimum after BestFit, so it is as small as the
            // content allows.
            ClientSize = layoutControl1.Root.MinSize;
            new FormTopMost(this);
        }

        void SetOkButtonEnabled(IControlProvider<T> provider) {
            simpleButtonOk.Enabled = provider.IsValid();
        }

        public static T Show(string title, string text, IControlProvider<T> provider, bool force = false) {
            return Show(null, title, text, provider, null, force);
        }

        public static T Show(Form owner, string title, string text, IControlProvider<T> provider, bool force = false) {
            // Without an explicit icon the owner's icon is reused, or none when owner is null.
            var icon = owner?.Icon;
            return Show(owner, title, text, provider, icon, force);
        }
        public static T Show(IWin32Window owner, string title, string text, IControlProvider<T> provider, Icon icon = null, bool force = false, MessageBoxButtons buttons = MessageBoxButtons.OKCancel, Image iconImage = null) {
            // Stays default(T) unless the dialog ends with OK.
            T value = default;
            using (var dlg = new XtraControlBox<T>(text, provider, force)) {
                if (icon != null) {
                    dlg.Icon = icon;
                }
                if (iconImage != null) {

                    dlg.layoutControlItemIcon.Visibility = LayoutVisibility.Always;
                    dlg.pictureEditIcon.Image = iconImage;
                    // The width grows by the icon column, because the constructor measured the
                    // layout while that column was hidden.
                    dlg.ClientSize = new Size(dlg.layoutControl1.Root.MinSize.Width + dlg.layoutControlItemIcon.Size.Width, dlg.layoutControl1.Root.MinSize.Height);
                }
                if (buttons == MessageBoxButtons.YesNo) {
                    // Yes keeps the OK dialog result, so choosing it still returns the provider's
                    // value.
                    dlg.simpleButtonOk.Text = "Ja";
                    dlg.simpleButtonCancel.Text = "Nein";
                } else if (buttons == MessageBoxButtons.OK) {
                    dlg.layoutControlItemCancel.Visibility = LayoutVisibility.Never;
                } else if (buttons == MessageBoxButtons.OKCancel) {
                    dlg.layoutControlItemOk.Visibility = LayoutVisibility.Always;
                    // The force flag still wins here and hides Cancel even though OKCancel was
                    // asked for.
                    dlg.layoutControlItemCancel.Visibility = force ? LayoutVisibility.Never : LayoutVisibility.Always;
                }
                dlg.Text = title;
                dlg.StartPosition = FormStartPosition.CenterParent;
                if (dlg.ShowDialog(owner) == DialogResult.OK) {
                    value = provider.Value;
                }
            }
            return value;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(XtraControlBox));
            layoutControl1 = new LayoutControl();
            simpleButtonOk = new SimpleButton();
            simpleButtonCancel = new SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlGroupButtons = new LayoutControlGroup();
            layoutControlItemOk = new LayoutControlItem();
            layoutControlItemCancel = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            emptySpaceItem1 = new EmptySpaceItem();
            pictureEditIcon = new PictureEdit();
            layoutControlItemIcon = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlGroupButtons).BeginInit();
            ((ISupportInitialize)layoutControlItemOk).BeginInit();
            ((ISupportInitialize)layoutControlItemCancel).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)pictureEditIcon.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItemIcon).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(pictureEditIcon);
            layoutControl1.Controls.Add(simpleButtonOk);
            layoutControl1.Controls.Add(simpleButtonCancel);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(550, 542, 250, 350);
            layoutControl1.Root = layoutControlGroup1;
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(simpleButtonOk, "simpleButtonOk");
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.StyleController = layoutControl1;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(simpleButtonCancel, "simpleButtonCancel");
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.StyleController = layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlGroupButtons,
                emptySpaceItem2,
                emptySpaceItem3,
                emptySpaceItem1,
                layoutControlItemIcon});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(330, 120);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroupButtons
            // 
            resources.ApplyResources(layoutControlGroupButtons, "layoutControlGroupButtons");
            layoutControlGroupButtons.GroupBordersVisible = false;
            layoutControlGroupButtons.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItemOk,
                layoutControlItemCancel});
            layoutControlGroupButtons.Location = new Point(77, 74);
            layoutControlGroupButtons.Name = "layoutControlGroupButtons";
            layoutControlGroupButtons.Size = new Size(156, 26);
            layoutControlGroupButtons.TextVisible = false;
            // 
            // layoutControlItemOk
            // 
            layoutControlItemOk.Control = simpleButtonOk;
            layoutControlItemOk.ControlAlignment = ContentAlignment.MiddleCenter;
            resources.ApplyResources(layoutControlItemOk, "layoutControlItemOk");
            layoutControlItemOk.Location = new Point(0, 0);
            layoutControlItemOk.MaxSize = new Size(78, 26);
            layoutControlItemOk.MinSize = new Size(78, 26);
            layoutControlItemOk.Name = "layoutControlItemOk";
            layoutControlItemOk.Size = new Size(78, 26);
            layoutControlItemOk.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItemOk.TextSize = new Size(0, 0);
            layoutControlItemOk.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            layoutControlItemCancel.Control = simpleButtonCancel;
            layoutControlItemCancel.ControlAlignment = ContentAlignment.MiddleCenter;
            resources.ApplyResources(layoutControlItemCancel, "layoutControlItemCancel");
            layoutControlItemCancel.Location = new Point(78, 0);
            layoutControlItemCancel.MaxSize = new Size(78, 26);
            layoutControlItemCancel.MinSize = new Size(78, 26);
            layoutControlItemCancel.Name = "layoutControlItemCancel";
            layoutControlItemCancel.Size = new Size(78, 26);
            layoutControlItemCancel.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItemCancel.TextSize = new Size(0, 0);
            layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem2, "emptySpaceItem2");
            emptySpaceItem2.Location = new Point(233, 74);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(77, 26);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem3, "emptySpaceItem3");
            emptySpaceItem3.Location = new Point(74, 0);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(236, 74);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new Point(0, 74);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(77, 26);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // pictureEditIcon
            // 
            resources.ApplyResources(pictureEditIcon, "pictureEditIcon");
            pictureEditIcon.Name = "pictureEditIcon";
            pictureEditIcon.Properties.Appearance.BackColor = (Color)resources.GetObject("pictureEdit1.Properties.Appearance.BackColor");
            pictureEditIcon.Properties.Appearance.Options.UseBackColor = true;
            pictureEditIcon.Properties.BorderStyle = BorderStyles.NoBorder;
            pictureEditIcon.Properties.PictureAlignment = ContentAlignment.TopCenter;
            pictureEditIcon.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditIcon.Properties.SizeMode = PictureSizeMode.Squeeze;
            pictureEditIcon.StyleController = layoutControl1;
            // 
            // layoutControlItemIcon
            // 
            layoutControlItemIcon.Control = pictureEditIcon;
            layoutControlItemIcon.ControlAlignment = ContentAlignment.TopCenter;
            layoutControlItemIcon.Location = new Point(0, 0);
            layoutControlItemIcon.MaxSize = new Size(74, 0);
            layoutControlItemIcon.MinSize = new Size(74, 34);
            layoutControlItemIcon.Name = "layoutControlItemIcon";
            layoutControlItemIcon.Size = new Size(74, 74);
            layoutControlItemIcon.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItemIcon.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            layoutControlItemIcon.TextSize = new Size(0, 0);
            layoutControlItemIcon.TextVisible = false;
            layoutControlItemIcon.Visibility = LayoutVisibility.Never;
            // 
            // XtraControlBox
            // 
            AcceptButton = simpleButtonOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButtonCancel;
            Controls.Add(layoutControl1);
            Name = "XtraControlBox";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlGroupButtons).EndInit();
            ((ISupportInitialize)layoutControlItemOk).EndInit();
            ((ISupportInitialize)layoutControlItemCancel).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)pictureEditIcon.Properties).EndInit();
            ((ISupportInitialize)layoutControlItemIcon).EndInit();
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// InitializeComponent passes this non-generic type to ComponentResourceManager, so the form's
    /// resources are looked up under it.
    /// </summary>
    internal class XtraControlBox
    {
    }
}
