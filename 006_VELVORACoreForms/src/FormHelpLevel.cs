namespace VELVORA.Core.Forms
{
    public enum FormHelpLevel
    {
        /// <summary>
        /// Granularity at which help is resolved, from the whole form down to a single control.
        /// </summary>
        Form,
        TabPage,
        TabPageAsBookmark,
        Control,
        /// <summary>
        /// Help for the control in focus: as Control.
        /// </summary>
        Context = Control,
        /// <summary>
        /// Help down to the tab page in focus: as TabPage.
        /// </summary>
        AllHelp = TabPage
    }
}
