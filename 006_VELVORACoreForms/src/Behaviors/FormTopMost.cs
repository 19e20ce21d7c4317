/*
 * Keeps a form TopMost only while it is active: the form is activated when first shown, becomes
 * TopMost on activation and loses TopMost on deactivation.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class FormTopMost
    {
        public FormTopMost(Form form)
        {
            form.Shown += (_, __) => form.Activate();

            form.Activated += (_, __) => form.TopMost = true;

            form.Deactivate += (_, __) => form.TopMost = false;
        }
    }
}
