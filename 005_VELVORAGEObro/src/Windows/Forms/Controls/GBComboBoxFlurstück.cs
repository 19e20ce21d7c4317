/*
 * Lists order parcels. A derived table A joins each GBAuftragGemarkung row to its Gemarkung name.
 * Every entry shows name, Flur and Flurstück separated by " || ", and the user picks from a fixed
 * drop-down list.
 */
using System.Windows.Forms.Design;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// GBComboBox das auf die Flurstücke eines Auftrags verweist
    /// </summary>
    public class GBComboBoxFlurstück : GBComboBox
    {
        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public GBComboBoxFlurstück()
        {
            if (DesignMode) return;
            // For example, Gemarkung "A", Flur 3 and Flurstück 12 display as "A || 3 || 12".
            displayName = "convert(varchar, Name) + ' || ' + convert (varchar, Flur) + ' || ' + convert(varchar, Flurstück)";
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // displayName is assigned first because this line embeds it as the Name column.
            what = "ID, " + displayName + " AS Name, Flur, Flurstück, Auftrag";
            from = "(SELECT GBAuftragGemarkung.ID, GBGemarkung.Name, GBAuftragGemarkung.Flur, GBAuftragGemarkung.Flurstück , GBAuftragGemarkung.#Auftrag AS Auftrag FROM GBAuftragGemarkung INNER JOIN GBGemarkung ON GBAuftragGemarkung.#Gemarkung = GBGemarkung.ID) A";
        }
    }
}
