/*
 * A fixed salutation list with values 0, 1 and 2, built without SQL. It is not treated as a
 * reference and does not open on double click. The third label is not passed through ml_string.
 */
using VELVORA.Core.Forms.Controls;

using static VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxPAnrede : GBComboBox
    {
        public GBComboBoxPAnrede()
        {
            if (DesignMode)
            {
                return;
            }
            sqlActive = false;
            isReferenz = false;
            AllowDoubleClickOpen = false;
            defaultItems = new ComboItem[]{
                    new ComboItem(ml_string(1964, "Herr"), 0),
                    new ComboItem(ml_string(1965, "Frau"), 1),
                    new ComboItem("Divers", 2)}
            ;
        }
    }
}
