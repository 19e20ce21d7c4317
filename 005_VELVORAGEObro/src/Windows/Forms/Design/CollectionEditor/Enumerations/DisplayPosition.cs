/*
 * Lists four corner positions numbered 0 to 3, with TopLeft as the default.
 */
namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor.Enumerations
{
    public enum DisplayPosition
    {
        TopLeft,
        TopRight,
        BottonLeft,
        BottomRight
    }
}
