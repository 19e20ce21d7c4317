namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A combo box whose first entry is the root of its list; a double click goes back to it.
    /// </summary>
    public class RootComboBox : BaseComboBox
    {
        /// <summary>
        /// Whether combo boxes report failed database reads to the user; otherwise the error is
        /// thrown.
        /// </summary>
        public static bool ShowErrorMessages { get; set; } = true;

        public void DoubleClickReset()
        {
            SelectedIndex = Items.Count > 0 ? 0 : -1;
        }
    }
}
