/*
 * Typ combo for StatistikKurzname entries that displays and sorts by that name, with ID as
 * tie-breaker.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxStatistikKurzname : TypComboBox
    {
        public GBComboBoxStatistikKurzname()
        {
            if (DesignMode)
            {
                return;
            }
            Typ = "StatistikKurzname";
            displayName = "StatistikKurzname";
            _order = "StatistikKurzname, ID";
        }
    }
}
