namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The combo boxes of the program's lists and forms (the virtual, SQL and image boxes), whose selection
    /// ReadOnly locks.
    /// </summary>
    public class ReadOnlyComboBox : BaseComboBox
    {
    }
}
