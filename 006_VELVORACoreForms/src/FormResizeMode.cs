/*
 * Which directions a form may be resized: none, one axis, or both.
 */
namespace VELVORA.Core.Forms
{
    public enum FormResizeMode
    {
        None,
        Horizontal,
        Vertical,
        Full
    }
}
