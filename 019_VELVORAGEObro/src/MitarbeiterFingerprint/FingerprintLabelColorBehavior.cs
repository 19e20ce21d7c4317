/*
 * Colors a layout label's caption by fingerprint count: green when the controller reports at least
 * one finger, red otherwise. The color is recomputed whenever the controller announces a
 * FingerprintText change.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraLayout;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.GEObüro.MitarbeiterFingerprint
{
    internal class FingerprintLabelColorBehavior
    {
        MitarbeiterFingerpintController controller;
        SimpleLabelItem item;
        public FingerprintLabelColorBehavior(MitarbeiterFingerpintController controller, SimpleLabelItem item)
        {
            this.item = item;
            this.controller = controller;
            ((INotifyPropertyChanged)this.controller).PropertyChanged += (s, e) =>
            {
                // Nothing sets the color in the constructor, so the label keeps its default color
                // until the first FingerprintText notification.
                if (e.PropertyName == nameof(MitarbeiterFingerpintController.FingerprintText))
                {
                    SetColor();
                }
            };
        }

        private void SetColor()
        {
            // A count of zero or below gives red.
            var col = (controller.GetFingerAnzahl() > 0 ? Color.Green : Color.Red);
            item.PaintAppearanceItemCaption.ForeColor = col;
        }
    }
}
