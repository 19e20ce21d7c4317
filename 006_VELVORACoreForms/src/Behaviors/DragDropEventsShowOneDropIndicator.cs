using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Behaviors
{
    /// <summary>
    /// Suppresses the drop indicator for InsertType value 3 on every row except row handle 0.
    /// </summary>
    public class DragDropEventsShowOneDropIndicator
    {
        public DragDropEventsShowOneDropIndicator(DragDropEvents dragDropEvents)
        {
            dragDropEvents.DragOver += DragDropEvents_DragOver_ShowOneDropIndicator;
        }

        private void DragDropEvents_DragOver_ShowOneDropIndicator(object sender, DragOverEventArgs e)
        {
            DragOverGridEventArgs args = DragOverGridEventArgs.GetDragOverGridEventArgs(e);
            // The grid's computed insert type is copied to the outer args before it may be reset,
            // and the outer args are reset along with it.
            e.InsertType = args.InsertType;
            if (args.InsertType == (InsertType)3)
                if (args.HitInfo.RowHandle != 0)
                {
                    args.InsertType = InsertType.None;
                    e.InsertType = InsertType.None;
                    args.Handled = true;
                }
        }
    }
}
