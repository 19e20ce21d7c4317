using System.ComponentModel;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Base of the controllers that keep the settings of one control. Setting ControlSettings
    /// keeps the value and reports the change, on which the controller applies it.
    /// </summary>
    public abstract class AutoControlSettings : ISettingsControl, INotifyPropertyChanged
    {
        protected ControlSettings controlSettings;

        public string Ident { get; set; }

        public ControlSettings ControlSettings
        {
            get => GetControlSettings();
            set
            {
                controlSettings = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ControlSettings)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract void SaveSettings();

        public abstract void RestoreSettings();

        protected abstract ControlSettings GetControlSettings();
    }
}
