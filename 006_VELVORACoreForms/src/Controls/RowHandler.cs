/*
 * Event signature for row notifications carrying a RowEventArg payload.
 */
namespace VELVORA.Core.Forms.Controls
{
    public delegate void RowHandler(object sender, RowEventArg args);
}
