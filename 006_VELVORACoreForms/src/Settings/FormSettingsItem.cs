using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Stores where a form stands and puts it there again; a form that was minimized comes back
    /// normal, and bounds that lie on no screen are not applied.
    /// </summary>
    public class FormSettingsItem : ISettingsItem
    {
        private readonly Form form;
        private FormSettings lastSettings;

        public FormSettingsItem(Form form)
        {
            this.form = form;
        }

        public string Name => form.Name;

        public string Control => form.GetType().Name;

        public object Tag { get; set; }

        /// <summary>
        /// Tells whether a form floats outside the main window; the main window sets it for all
        /// forms.
        /// </summary>
        public static Func<Form, bool?> IsFloating { get; set; }

        /// <summary>
        /// Makes a form float again when it floated while it was stored.
        /// </summary>
        public static Action<Form> FloatForm { get; set; }

        public void RestoreSettings(object data)
        {
            lastSettings = data as FormSettings;
            ForceRestoreSettings();
        }

        /// <summary>
        /// Applies the settings last restored again.
        /// </summary>
        public void ForceRestoreSettings()
        {
            var settings = lastSettings;
            if (settings == null)
            {
                return;
            }
            var bounds = new Rectangle(settings.Location, settings.Size);
            if (settings.Size.Width > 0 && settings.Size.Height > 0 && Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(bounds)))
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
            }
            form.WindowState = settings.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : settings.WindowState;
            if (settings.IsFloating)
            {
                FloatForm?.Invoke(form);
            }
        }

        public bool CanSaveSettings() => !form.IsDisposed;

        public object SaveSettings()
        {
            var bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            return new FormSettings
            {
                Location = bounds.Location,
                Size = bounds.Size,
                WindowState = form.WindowState,
                IsFloating = IsFloating?.Invoke(form) == true,
            };
        }
    }
}
