/*
 * Dialog whose configuration is saved to and restored from an ArrayList, exposing its binding
 * manager.
 */
using System.Collections;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public interface IKonfigurierbarerDialog
    {
        BindingManagerBase Bm { get; }

        void SaveDialogKonfigurationTo(ArrayList settings, object focusedControl);

        void RestoreDialogKonfigurationFrom(ArrayList list);
    }
}
