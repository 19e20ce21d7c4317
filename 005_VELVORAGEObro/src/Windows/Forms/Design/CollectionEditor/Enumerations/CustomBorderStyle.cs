/*
 * Lists the border styles None, FixedSingle and Hot, with None = 0 as the default.
 */
namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor.Enumerations
{
    public enum CustomBorderStyle
    {
        None,
        FixedSingle,
        Hot
    }
}
