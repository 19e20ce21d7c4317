/*
 * Gives HtmlEditControl constants naming four of its properties, and a helper that reports a
 * change through NotifyPropertyChanged.
 */
using VELVORA.Core.Forms.Observer;

namespace VELVORA.Core.Forms.Html
{
    public partial class HtmlEditControl
    {
        /// <summary>
        /// Names of the properties whose changes the control reports.
        /// </summary>
        private static class Observable
        {
            /// <summary>
            /// Using nameof keeps each reported name in step with its property when the property is
            /// renamed.
            /// </summary>
            public const string IsUpdating = nameof(HtmlEditControl.IsUpdating);
            public const string ShowTextbausteinContextMenuItem = nameof(HtmlEditControl.ShowTextbausteinContextMenuItem);
            public const string ActiveView = nameof(HtmlEditControl.ActiveView);
            public const string EditMode = nameof(HtmlEditControl.EditMode);
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.NotifyPropertyChanged(propertyName);
        }
    }
}
