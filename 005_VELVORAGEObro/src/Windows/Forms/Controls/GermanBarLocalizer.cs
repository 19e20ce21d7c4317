using DevExpress.XtraBars.Localization;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The German texts of the bars' own menus and dialogs; the main window makes it the active
    /// localizer under a de-DE culture.
    /// </summary>
    public class GermanBarLocalizer : BarLocalizer
    {
        public override string Language => "Deutsch";
    }
}
