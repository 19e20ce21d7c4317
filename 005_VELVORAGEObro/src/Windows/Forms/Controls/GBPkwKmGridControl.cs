/*
 * Hosts a read-only banded grid with km and day columns for each month plus a total band, and
 * gives callers the grid, its column manager and the toolbar bar through IGridControlProvider.
 */
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBPkwKmGridControl : UserControl, IGridControlProvider
	{
        public GBPkwKmGridControl()
		{
			this.InitializeComponent();
		}

		public DevExpress.XtraGrid.GridControl GridControl
		{
			get
			{
				return this.gridControl1;
			}
		}

        public AutoGridColumnManager AutoGridColumnManager
        {
            get
            {
                // Comes from the initializer that the designer code binds to gridControl1.
                return this.autoGridColumnInitializer1.AutoGridColumnManager;
            }
        }

        public DevExpress.XtraBars.Bar Bar
        {
            get
            {
                return this.bar1;
            }
        }
	}
}
