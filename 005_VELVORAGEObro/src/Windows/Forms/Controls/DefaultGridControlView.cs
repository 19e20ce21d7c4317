using System.Windows.Forms;

using DevExpress.XtraGrid;

using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// View of a table in a grid; the layout of the grid is stored in the settings under the
    /// view's guid.
    /// </summary>
    public class DefaultGridControlView : GridControlView<GridViewModel>
    {
        private readonly string guid;

        public DefaultGridControlView(GridViewModel viewModel, Control control, string guid)
            : this(viewModel, control, null, guid)
        {
        }

        public DefaultGridControlView(GridViewModel viewModel, Control control, GridControl gridControl, string guid)
            : base(viewModel, control, gridControl)
        {
            if (Designer.DesignMode)
            {
                return;
            }

            this.guid = guid;
            SettingsControlManager.QueryItems += AddSettingsItems;
        }

        protected virtual void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            if (GridControl != null)
            {
                settingItemProvider.Add(GridControl, guid);
            }
        }
    }
}
