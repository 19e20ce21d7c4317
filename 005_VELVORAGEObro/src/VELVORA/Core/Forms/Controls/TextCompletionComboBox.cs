using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A combo box that completes typed text from its items. Without AllowNewValue, text that names no item is
    /// put back to the selected item when the box is left.
    /// </summary>
    public class TextCompletionComboBox : ComboBox
    {
        public TextCompletionComboBox()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        [DefaultValue(true)]
        public bool AllowNewValue { get; set; } = true;

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!AllowNewValue && Text.Length > 0 && FindStringExact(Text) < 0)
                Text = SelectedIndex >= 0 ? GetItemText(SelectedItem) : "";
            base.OnValidating(e);
        }
    }
}
