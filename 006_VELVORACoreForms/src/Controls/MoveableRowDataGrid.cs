namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The data grids of the program's lists, whose rows can be moved by dragging (AllowRowMoving, RowsMoving
    /// of SelectableDataGrid).
    /// </summary>
    public class MoveableRowDataGrid : SelectableDataGrid
    {
    }
}
