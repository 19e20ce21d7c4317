/*
 * Lists revenue accounts keyed and valued by GUID and sorted by name; each name is prefixed with
 * the linked account's number and a space whenever that number is not null.
 */
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxErlöskonto : GBComboBox
    {
        public GBComboBoxErlöskonto()
        {
            if (System.Windows.Forms.Designer.DesignMode)
                return;
            idname = "GUID";
            what = "GUID,Name";
            _order = "Name";
            from = "(SELECT E.[GUID], CASE WHEN K.Kontonummer IS NOT NULL THEN CAST(K.Kontonummer AS VARCHAR)+ ' ' ELSE '' END + E.Name AS Name FROM GBErlöskonto E LEFT JOIN GBKonto K ON K.ID = E.#Konto) AS Erlöskonto";
        }
    }
}
