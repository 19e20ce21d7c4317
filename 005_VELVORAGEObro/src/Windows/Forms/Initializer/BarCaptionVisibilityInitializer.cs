/*
 * Binds a check editor's Checked value to the CaptionsVisible property of a BarItemStyleChanger,
 * and pushes each change into that property right away.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class BarCaptionVisibilityInitializer
    {
        public BarCaptionVisibilityInitializer(BarItemStyleChanger barCaptionVisibilityChanger, CheckEdit visibilityEdit, Control Sender)
        {
            visibilityEdit.DataBindings.Add(nameof(visibilityEdit.Checked), barCaptionVisibilityChanger, nameof(barCaptionVisibilityChanger.CaptionsVisible));
            // A binding writes to its source on validation by default. DoValidate is queued with
            // BeginInvoke so it runs after the edit value has changed, which pushes the new state
            // without the box losing focus.
            visibilityEdit.EditValueChanging += (sender, e) => Sender.BeginInvoke((MethodInvoker)(() => visibilityEdit.DoValidate()));
        }
    }
}
