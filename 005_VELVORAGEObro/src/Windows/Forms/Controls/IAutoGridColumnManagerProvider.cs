/*
 * Exposes an AutoGridColumnManager from controls that provide one.
 */
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public interface IAutoGridColumnManagerProvider
    {
        AutoGridColumnManager AutoGridColumnManager { get; }
    }
}
