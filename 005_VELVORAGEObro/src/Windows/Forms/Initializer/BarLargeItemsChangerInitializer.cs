/*
 * Binds a check editor's Checked value to the LargeIcons property of a BarItemLargeIconsChanger,
 * and pushes each change into that property right away.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class BarLargeItemsChangerInitializer
    {
        public BarLargeItemsChangerInitializer(BarItemLargeIconsChanger barItemLargeIcons, CheckEdit checkEditLargeIcons, Control Sender)
        {
            checkEditLargeIcons.DataBindings.Add(nameof(checkEditLargeIcons.Checked), barItemLargeIcons, nameof(barItemLargeIcons.LargeIcons));
            // A binding writes to its source on validation by default. DoValidate is queued with
            // BeginInvoke so it runs after the edit value has changed, which pushes the new state
            // without the box losing focus.
            checkEditLargeIcons.EditValueChanging += (sender, e) => Sender.BeginInvoke((MethodInvoker)(() => checkEditLargeIcons.DoValidate()));
        }
    }
}
