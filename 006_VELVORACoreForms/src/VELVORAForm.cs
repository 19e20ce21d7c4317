/*
 * Base form that ties a settings controller, a form settings item and help lookup into the form
 * lifecycle. Settings are read once, in CreateHandle, after the system has started (or when a
 * derived form forces it), and form-level settings may be restored at that point. On Load,
 * ResetSettings restores the rest, with BeforeRestoreSettings suspending layout and
 * RestoreSettings positioning the form and resuming layout; these run directly or through the
 * controller's Restoring and Restored events. Settings are saved on closing only if they were read
 * before, the close was not cancelled and the derived class allows it. Most members return early
 * in design mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.Core.Forms
{
    public class VELVORAForm : BaseForm, ISettings
    {
        /// <summary>
        /// Holds the icon of the first instance, captured before InitializeComponent applies
        /// resources. A form still showing this icon takes its owner's icon in
        /// BeforeRestoreSettings.
        /// </summary>
        private static Icon defaulticon = null;
        /// <summary>
        /// -1 means the designer's font is kept; any other value makes SetFont use Microsoft Sans
        /// Serif at this point size.
        /// </summary>
        public static float FontSize = -1;
        protected static bool HelpDebug { get => HelpUri.HelpDebug; set => HelpUri.HelpDebug = value; }
        [DefaultValue(FormHelpLevel.Form), Browsable(false)]
        public FormHelpLevel HelpLevel
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return FormHelpLevel.Form;
                }

                return HelpUri.HelpLevel;
            }
            set
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return;
                }

                HelpUri.HelpLevel = value;
            }
        }

        [DefaultValue(null), Browsable(false)]
        public virtual ISettingsController SettingsController
        {
            get => this.settingsController;
            set
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return;
                }

                // The old controller is unhooked before the swap, so a replaced controller no
                // longer drives this form. Assigning the same controller again unhooks and rehooks
                // it, leaving one subscription per event.
                if (this.settingsController != null)
                {
                    this.settingsController.Restoring -= SettingsController_Restoring;
                    this.SettingsController.Restored -= SettingsController_Restored;
                }

                this.settingsController = value;

                if (this.settingsController != null)
                {
                    this.settingsController.Restoring += SettingsController_Restoring;
                    this.SettingsController.Restored += SettingsController_Restored;
                }
            }
        }

        private void SettingsController_Restored(object sender, EventArgs e)
        {
            RestoreSettings();
        }

        private void SettingsController_Restoring(object sender, EventArgs e)
        {
            BeforeRestoreSettings();
        }

        [DefaultValue(null)]
        public string OnlineHelpName { get; set; }

        private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();
        private ISettingsController settingsController;

        /// <summary>
        /// Lets a derived form read settings in CreateHandle before
        /// BaseDataRowViewModel.SystemStarted is set.
        /// </summary>
        protected bool forceReadSettingsWhileCreateHandle;
        /// <summary>
        /// Guards CreateHandle against re-entry while the base handle is being created.
        /// </summary>
        private bool isHandleCreating;
        /// <summary>
        /// Set once settings have been read. It makes the first read happen only once and allows
        /// saving on close.
        /// </summary>
        private bool isSettingsReadForFirstTime;
        /// <summary>
        /// True when the form-level settings were restored at read time, so ResetSettings skips
        /// them and does not restore them twice.
        /// </summary>
        private bool formSettingWasSet;
        protected bool setFormSettingsAtReadTime = true;

        [DefaultValue(null)]
        public Control FocusedControl
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }

                return getFocusedControl(this);
            }
            set
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return;
                }

                // The control is focused only when it does not already have focus.
                if (!value.Focused)
                {
                    value.Focus();
                }
            }
        }

        /// <summary>
        /// Depth-first search that returns the first focused control found: the control itself
        /// first, then its children in Controls order.
        /// </summary>
        private Control getFocusedControl(Control parent)
        {
            if (parent.Focused)
            {
                return parent;
            }
            foreach (Control item in parent.Controls)
            {
                Control focussedControl = getFocusedControl(item);
                if (focussedControl != null)
                {
                    return focussedControl;
                }
            }

            if (parent is SplitContainer)
            {
                Control focussedControl = getFocusedControl(((SplitContainer)parent).Panel1);
                if (focussedControl != null)
                {
                    return focussedControl;
                }
                focussedControl = getFocusedControl(((SplitContainer)parent).Panel2);
                if (focussedControl != null)
                {
                    return focussedControl;
                }
            }

            return null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public virtual object Settings
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }
                return FormSettingsItem.SaveSettings();
            }
            set
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return;
                }

                // Accepts a FormSettings, or an object[] that is wrapped in a FormSettings; any
                // other value reaches RestoreSettings as null.
                var normFormSettings = value as FormSettings;
                if (normFormSettings == null)
                {
                    var objectstatusObjects = value as object[];
                    if (objectstatusObjects != null)
                    {
                        normFormSettings = new FormSettings(objectstatusObjects);
                    }
                }
                FormSettingsItem.RestoreSettings(normFormSettings);
            }
        }

        [DefaultValue(null), Browsable(false)]
        public IHelpViewer HelpViewer => this.HelpUri?.HelpViewer;
        public HelpUri HelpUri { get; }

        public FormSettingsItem FormSettingsItem { get; }

        [DefaultValue(true), Browsable(false)]
        public bool SaveSettingsWhileClosingActive { get; set; } = true;

        /// <summary>
        /// True once the form has been shown. Forms that are made visible without their Shown
        /// event (such as documents that float) are marked through SetShown.
        /// </summary>
        [DefaultValue(false), Browsable(false)]
        public bool IsShown { get; set; }

        public void SetShown()
        {
            IsShown = true;
        }

        /// <summary>
        /// True while this form, or the MDI parent whose active child it is, is the active window
        /// of the application.
        /// </summary>
        [Browsable(false)]
        public bool IsActive => ActiveForm == this || (MdiParent != null && MdiParent.ActiveMdiChild == this && ActiveForm == MdiParent);

        protected override void OnShown(EventArgs e)
        {
            SetShown();
            base.OnShown(e);
        }

        public VELVORAForm()
        {
            // Captured before InitializeComponent, so this is the icon the form has before its
            // resources are applied.
            if (defaulticon == null)
            {
                defaulticon = this.Icon;
            }
            InitializeComponent();

            // In design mode HelpUri, FormSettingsItem and the Load hook are never set up and stay
            // null or unhooked.
            if (System.Windows.Forms.Designer.DesignMode)
            {
                return;
            }

            HelpUri = new HelpUri(this);

            SetFont();

            Load += VELVORAForm_Load;

            FormSettingsItem = new FormSettingsItem(this);
        }

        private void VELVORAForm_Load(object sender, EventArgs e)
        {
            // Unsubscribes first so the restore runs only for the first Load.
            this.Load -= VELVORAForm_Load;

            if (this.IsDisposed)
            {
                return;
            }

            new LayoutControlColorizeTabBySelectionInitializer(this);
            RestoreForm();
        }

        protected virtual void RestoreForm()
        {
            ResetSettings();
        }

        public void SetFont()
        {
            if (FontSize == -1)
            {
                return;
            }
            Font = new Font("Microsoft Sans Serif", FontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORAForm));
            this.SuspendLayout();
            // 
            // VELVORAForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.KeyPreview = true;
            this.Name = "VELVORAForm";
            this.ResumeLayout(false);
        }

        public bool ExistSettingsTable()
        {
            if (SettingsController == null)
            {
                return false;
            }

            return SettingsController.ExistData();
        }

        public void ForceRestoreSettings()
        {
            // With stored data, only the form settings item is restored; without it, the whole
            // controller restores and creates default settings.
            if (FormSettingsItem == null || SettingsController == null)
            {
                return;
            }

            if (SettingsController.ExistData())
            {
                RestoreFormSettings();
                return;
            }

            RestoreAllSettings();
        }

        private void RestoreAllSettings()
        {
            SettingsController.Restore(null, createDefaultSettings: true);
        }

        private void RestoreFormSettings()
        {
            var formSettingsItem = GetFormSettingsItemOfForm();
            Restore(formSettingsItem);
        }

        private void Restore(FormSettingsItem formSettingsItem)
        {
            formSettingsItem.ForceRestoreSettings();
        }

        private FormSettingsItem GetFormSettingsItemOfForm()
        {
            // Prefers the first FormSettingsItem registered with the controller's provider and
            // falls back to this form's own item.
            return this.settingsController.SettingItemProvider.GetItems()
                .Where(item => item.Item2 is FormSettingsItem)
                .Select(item => item.Item2)
                .Cast<FormSettingsItem>()
                .FirstOrDefault() ?? FormSettingsItem;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            SaveSettingsWhileClosing(e);
            base.OnFormClosing(e);
        }

        public void SaveSettingsWhileClosing(CancelEventArgs e = null)
        {
            if (System.Windows.Forms.Designer.DesignMode)
            {
                return;
            }

            // Without a first read there is no restored state to save, so saving could overwrite
            // the stored settings.
            if (!this.isSettingsReadForFirstTime)
            { // Es wurden noch nie die SettingsController gelesen.
                return;
            }

            if (e?.Cancel == true)
            { // kann vom Programmierer erzwungen sein oder durch OnFormClosing
                return;
            }
            if (!SaveSettingsWhileClosingActive)
            {
                return;
            }

            if (!IsSaveSettingsWhileClosingAllowed())
            { // In der ableitenden Klasse wurde Schließen vereitelt;
                return;
            }
            // The save runs through ExceptionHandlerForDbConnectionKillStatus.Execute rather than
            // being called directly.
            ExceptionHandlerForDbConnectionKillStatus.Execute(() => SaveSettings());
        }

        protected virtual bool IsSaveSettingsWhileClosingAllowed()
        {
            return true;
        }

        protected override void CreateHandle()
        {
            // A nested call during base.CreateHandle returns at once; the finally block clears the
            // flag even if creation throws.
            if (this.isHandleCreating == true)
            { // Handle wird ohnehin gerade erstellt. -> wir gehen hier raus
                return;
            }

            this.isHandleCreating = true;
            try
            {
                base.CreateHandle();

                // Settings are read here only once the system has started, unless
                // forceReadSettingsWhileCreateHandle is set.
                if (BaseDataRowViewModel.SystemStarted || this.forceReadSettingsWhileCreateHandle)
                {
                    ReadSettingsForFirstTimeAndRestoreFormSettings();
                }
            }
            finally
            {
                this.isHandleCreating = false;
            }
        }

        public void ReadSettingsForFirstTimeAndRestoreFormSettings()
        {
            if (this.isSettingsReadForFirstTime)
            {
                return;
            }

            LogWriter.Debug(Logger, this, this.Text, null, "ReadSettingsForFirstTimeAndRestoreFormSettings");

            // The flag is set before reading, so a re-entrant call returns early. It is also set
            // when ReadSettings returns early for lack of a controller.
            this.isSettingsReadForFirstTime = true;

            ReadSettings();


            if (this.setFormSettingsAtReadTime)
            {
                TrySetFormSettings();
            }
            InitAfterSettingsFirstTime();
        }

        private void TrySetFormSettings()
        {
            // True only when the controller exists and its Restore reports success for the form
            // items; a null controller gives false.
            this.formSettingWasSet = this.SettingsController?.Restore(IsFormSetting) == true;
        }

        private bool IsFormSetting((string Name, ISettingsItem Item) x)
        {
            if (x.Item is FormSettingsItem)
            {
                return true;
            }

            if (x.Item is SettingsWrapperItem wrapperItem &&
                wrapperItem.SettingsControl is VELVORAForm)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// If the form settings were not restored at read time, every item passes; otherwise form
        /// items are filtered out. For example, a FormSettingsItem is skipped on Load after
        /// TrySetFormSettings succeeded.
        /// </summary>
        private bool IsNotFormSetting((string Name, ISettingsItem Item) x)
        {
            return !this.formSettingWasSet || !IsFormSetting(x);
        }

        protected virtual void InitAfterSettingsFirstTime()
        {
            LogWriter.Debug(Logger, this, this.Text, null, "InitAfterSettingsFirstTime");
        }

        private void ReadSettings()
        {
            if (System.Windows.Forms.Designer.DesignMode)
            {
                return;
            }

            if (Name == null)
            {
                return; // bei onSaveReportClick gibt es die Exception NullReferenceException: Das Objektverweis wurde nicht auf eine Objektinstanz festgelegt.
            }
            if (SettingsController == null)
            {
                return;
            }

            LogWriter.Debug(Logger, this, this.Text, null, "ReadSettings");
            SettingsController.Read();
        }

        protected void ResetSettings()
        {
            // Without a controller, BeforeRestoreSettings and RestoreSettings are called directly.
            // With one, its Restoring and Restored events, hooked in the SettingsController
            // setter, call them instead, which keeps SuspendLayout and ResumeLayout paired.
            if (SettingsController == null)
            {
                BeforeRestoreSettings();
            }

            if (SettingsController != null)
            {
                SettingsController.Restore(IsNotFormSetting, createDefaultSettings: true);
            }

            if (SettingsController == null)
            {
                RestoreSettings();
            }
        }

        protected virtual void BeforeRestoreSettings()
        {
            SuspendLayout();

            // Only a form still showing the default icon inherits the owner's icon.
            if (Owner != null && Icon == defaulticon)
            {
                Icon = Owner.Icon;
            }
        }

        protected virtual void RestoreSettings()
        {
            // Centers the form over the owner's top-level ancestor. For example, with the parent
            // at Left 100 and Width 800 and this form 400 wide, Left becomes 100 + (800 - 400) / 2
            // = 300.
            if (StartPosition == FormStartPosition.CenterParent && Owner != null)
            {
                Control parent = Owner;
                while (parent.Parent != null)
                {
                    parent = parent.Parent;
                }
                Left = parent.Left + (parent.Width - Width) / 2;
                Top = parent.Top + (parent.Height - Height) / 2;
            }

            // Balances the SuspendLayout call in BeforeRestoreSettings.
            ResumeLayout();
        }

        public void SaveSettings()
        {
            try
            {
                // SuspendLayout sits inside the try, so ResumeLayout in finally runs even on the
                // early return when no controller exists.
                SuspendLayout();
                var controller = SettingsController;
                if (controller == null)
                {
                    return;
                }
                controller.MakePersistent();
            }
            finally
            {
                ResumeLayout();
            }
        }

        [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "SendMessage")]

        private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Converts bounds given in MDI client coordinates to screen coordinates, using MdiParent
        /// or else the given parent. For example, with the client at screen (50, 80), a location of
        /// (10, 20) becomes (60, 100), and the size is unchanged.
        /// </summary>
        public Rectangle ConvertMdiBoundsToFormBounds(Rectangle boundsInnerhalbMdiParent, Form parent)
        {
            var mdiClient = GetMdiClient(MdiParent ?? parent);
            Point ptAbsoluteMdiChildPos = mdiClient.PointToScreen(boundsInnerhalbMdiParent.Location);
            return new Rectangle(ptAbsoluteMdiChildPos, boundsInnerhalbMdiParent.Size);
        }

        /// <summary>
        /// Returns the first MdiClient among the form's direct children, or null if there is none.
        /// </summary>
        private static MdiClient GetMdiClient(Form mdiParentForm)
        {
            MdiClient client = null;
            foreach (Control ctrl in mdiParentForm.Controls)
            {
                if (ctrl is MdiClient)
                {
                    client = (MdiClient)ctrl;
                    break;
                }
            }
            return client;
        }
    }
}
