/*
 * Builds the caption for deleting print documents or moving them to the document archive, with an
 * optional count suffix.
 */
using System.Drawing;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class DruckDokumentLöschen
    {
        public static Bitmap Icon => Icons16.Delete_Red_16x16;

        public static string GetText(int dokumenteGesamt, int dokumenteForAblage, int dokumenteForLöschen)
        {
            string text;
            // Example: GetText(5, 2, 3) gives "Löschen (3) / Verschieben (2)"; with nothing to
            // move and 4 of 4 to delete, it gives "Löschen (4)".
            if (dokumenteForAblage > 0 && dokumenteForLöschen > 0)
            {
                text = string.Format("Löschen ({0}) / Verschieben ({1})", dokumenteForLöschen, dokumenteForAblage);
            }
            else if (dokumenteForAblage > 0)
            {
                text = "In Dokumentablage verschieben" + GetCountText(dokumenteGesamt, dokumenteForAblage);
            }
            else
            {
                text = "Löschen" + GetCountText(dokumenteGesamt, dokumenteForLöschen);
            }
            return text;
        }

        public static string GetCountText(int dokumenteGesamt, int anzahl)
        {
            // A total of one or less shows no count, e.g. GetCountText(1, 1) adds no suffix.
            if (dokumenteGesamt <= 1)
            {
                return "";
            }
            return string.Format(" ({0})", anzahl);
        }
    }
}
