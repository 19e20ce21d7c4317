/*
 * A fixed list of ten booking types. Each entry pairs a localized label with a short code string,
 * and that code is stored as the value. SQL loading is switched off, so the entries are added by
 * hand here.
 */
using VELVORA.Core.Forms.Controls;
using static VELVORA.GEObüro.ML.ml;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for GBComboBoxBuchungstyp.
    /// </summary>
    public class GBComboBoxBuchungstyp : GBComboBox
    {
        public GBComboBoxBuchungstyp()
        {
            if (DesignMode)
            {
                return;
            }
            // This is switched off before the items are added, so the list is not built from a
            // query.
            sqlActive = false;
            // ml_string looks up a text by number, with the German text as fallback. The second
            // argument, here "ERL", is the stored value.
            Items.Add(new ComboItem(ml_string(2815, "Erlös (UmsatzSteuerPflichtig)"), "ERL"));
            Items.Add(new ComboItem(ml_string(2816, "Erlös (UmsatzSteuerFrei)"), "ERLF"));
            Items.Add(new ComboItem(ml_string(2817, "Auslagen (UmsatzSteuerPflichtig)"), "AUSP"));
            Items.Add(new ComboItem(ml_string(2818, "Auslagen (UmsatzSteuerFrei)"), "AUSF"));
            Items.Add(new ComboItem(ml_string(2819, "Vorschüsse/Abschläge auf Nettoebene angerechnet"), "VNAN"));
            // This entry reuses text number 1501 instead of a number from the 28xx range used by
            // the other entries.
            Items.Add(new ComboItem(ml_string(1501, "Umsatzsteuer"), "UST"));
            Items.Add(new ComboItem(ml_string(2820, "Nachforderung der Umsatzsteuer für Vorschüsse/Abschläge"), "NUST"));
            Items.Add(new ComboItem(ml_string(2821, "Umsatzsteuer aus angerechneten Vorschüssen/Abschlägen"), "VUST"));
            Items.Add(new ComboItem(ml_string(2822, "Vorschüsse/Abschläge"), "VAN"));
            Items.Add(new ComboItem(ml_string(2823, "Mahngebühren"), "MAHN"));
        }
    }
}
