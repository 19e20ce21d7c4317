/*
 * Applies display styles to a BarManager's items. Each Styles value maps to a DevExpress paint
 * style: Nur_Text to Caption, Nur_Text_in_Menüs to CaptionInMenu, Symbol_und_Text to CaptionGlyph,
 * and anything else to Standard. Only the two styles that show text turn on captions for large
 * buttons. HideCaptionForLargeButtonItemsWithStandardStyle turns captions off for large buttons
 * whose links outside the main menu all use the Standard paint style. SetStyleForItemsInBar wraps
 * the SetStyleForItems call over the bar's links in BeginUpdate and EndUpdate.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraBars;
    using VELVORA.Core.ComponentModel;
    using VELVORA.GEObüro;
    using VELVORA.GEObüro.ML;
    using System.ComponentModel;

    public partial class BarItemStyleChanger
    {
        private readonly BarManager barManager;

        public BarItemStyleChanger(BarManager barManager)
        {
            this.barManager = barManager;
        }

        /// <summary>
        /// The bar manager whose items the styles are set on.
        /// </summary>
        public BarManager BarManager => barManager;

        public void HideCaptionForLargeButtonItemsWithStandardStyle()
        {
            foreach (BarItem item in this.barManager.Items)
            {
                BarLargeButtonItem barLargeButtonItem = item as BarLargeButtonItem;
                if ((barLargeButtonItem != null) && this.HasPaintStyleStandard(barLargeButtonItem))
                {
                    barLargeButtonItem.ShowCaptionOnBar = false;
                }
            }
        }

        private void SetShowCaptionForLargeButtons(Styles style, object item)
        {
            // Links that are not large-button links are ignored.
            BarLargeButtonItemLink link = item as BarLargeButtonItemLink;
            if (link != null)
            {
                // ShowCaptionOnBar belongs to the item, so the setting applies to every link of
                // that item, not only this one.
                link.Item.ShowCaptionOnBar = this.ShowText(style);
            }
        }

        private DevExpress.XtraBars.BarItemPaintStyle GetPaintStyleFor(Styles style)
        {
            switch (style)
            {
                case Styles.Nur_Text:
                    return BarItemPaintStyle.Caption;

                case Styles.Nur_Text_in_Menüs:
                    return BarItemPaintStyle.CaptionInMenu;

                case Styles.Symbol_und_Text:
                    return BarItemPaintStyle.CaptionGlyph;
            }
            return BarItemPaintStyle.Standard;
        }

        private bool HasPaintStyleStandard(BarLargeButtonItem barLargeButtonItem)
        {
            // An item with no links starts false and is never hidden, and main-menu links are
            // skipped. Example: an item linked only in the main menu gives true. An item with a
            // Standard toolbar link gives true, but false if that toolbar link uses CaptionGlyph.
            bool isStandard = barLargeButtonItem.Links.Count > 0;
            foreach (BarLargeButtonItemLink link in barLargeButtonItem.Links)
            {
                if (!ReferenceEquals(link.Bar, this.barManager.MainMenu))
                {
                    isStandard = isStandard && (link.UserPaintStyle == BarItemPaintStyle.Standard);
                }
            }
            return isStandard;
        }

        private bool ShowText(Styles style)
        {
            // Nur_Text_in_Menüs returns false here, so captions stay off on the bar itself.
            return ((style == Styles.Nur_Text) || (style == Styles.Symbol_und_Text));
        }

        public void SetStyleForItemsInBar(Bar bar, Styles style)
        {
            bar.BeginUpdate();
            this.SetStyleForItems(bar.ItemLinks, style);
            bar.EndUpdate();
        }

        [TypeConverter(typeof(GenericEnumConverter))]
        public enum Styles
        {
            /// <summary>
            /// Standard has no description attribute, unlike the other values.
            /// </summary>
            Standard,
            [ml_Description(12456, "Nur Text(immer)")]
            Nur_Text,
            [ml_Description(12457, "Nur Text(in Menüs)")]
            Nur_Text_in_Menüs,
            [ml_Description(12458, "Symbol und Text")]
            Symbol_und_Text
        }
    }
}
