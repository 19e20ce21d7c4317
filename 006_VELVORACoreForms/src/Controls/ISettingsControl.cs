namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Settings Interface
    /// </summary>
    public interface ISettingsControl
    {
        /// <summary>
        /// control identifier
        /// </summary>
        string Ident { get; set; }

        /// <summary>
        /// Control settings
        /// </summary>
        ControlSettings ControlSettings { get; set; }

        /// <summary>
        /// Save control settings
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Restore control settings
        /// </summary>
        void RestoreSettings();
    }
}
