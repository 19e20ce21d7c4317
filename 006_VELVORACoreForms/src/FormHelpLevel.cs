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
        Control
    }
}
