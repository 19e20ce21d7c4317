/*
 * Event signature for row move notifications, passing a RowMoveEventArg.
 */
namespace VELVORA.Core.Forms.Controls
{
    public delegate void RowMoveHandler(object sender, RowMoveEventArg args);
}
