/*
 * Lists button actions numbered 1 to 4. Since no member is 0, default(eButtonAction) matches none
 * of them.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public enum eButtonAction
    {
        PRESSED = 1,
        FOCUS = 2,
        MOUSEOVER = 3,
        ENABLED = 4
    }
}
