/*
 * Exposes settable drag and drop positions as ints, plus a free Tag object.
 */
namespace VELVORA.Core.Forms
{
    public interface IDragDropInfo
    {
        int DragPosition { get; set; }
        int DropPosition { get; set; }
        object Tag { get; set; }
    }
}
