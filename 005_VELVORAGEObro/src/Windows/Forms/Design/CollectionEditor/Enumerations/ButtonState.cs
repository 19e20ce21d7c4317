/*
 * Lists button drawing states numbered 0 to 3, with Normal as the default.
 */
namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor.Enumerations
{
    public enum ButtonState
    {
        Normal,
        Hot,
        Pushed,
        DropDown
    }
}
