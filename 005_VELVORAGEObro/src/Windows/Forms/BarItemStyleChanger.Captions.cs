namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraBars;
    using System.ComponentModel;

    public partial class BarItemStyleChanger : INotifyPropertyChanged
    {
        private bool captionsVisible;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True shows the captions of all large buttons on the bars; false hides them again on
        /// the buttons whose links use the Standard paint style, as at start.
        /// </summary>
        public bool CaptionsVisible
        {
            get => captionsVisible;
            set
            {
                if (captionsVisible == value)
                    return;

                captionsVisible = value;
                if (value)
                {
                    foreach (BarItem item in this.barManager.Items)
                    {
                        if (item is BarLargeButtonItem barLargeButtonItem)
                            barLargeButtonItem.ShowCaptionOnBar = true;
                    }
                }
                else
                {
                    HideCaptionForLargeButtonItemsWithStandardStyle();
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CaptionsVisible)));
            }
        }

        /// <summary>
        /// Gives every link the paint style of the choice and shows or hides the captions of the
        /// large buttons to match.
        /// </summary>
        private void SetStyleForItems(BarItemLinkCollection links, Styles style)
        {
            foreach (BarItemLink link in links)
            {
                link.UserPaintStyle = this.GetPaintStyleFor(style);
                this.SetShowCaptionForLargeButtons(style, link);
            }
        }
    }
}
