/*
 * Caption and icon for ending document editing. The count suffix comes from
 * DruckDokumentLöschen.GetCountText, e.g. GetText(3, 2) gives "Bearbeitung beenden (2)".
 */
using System.Drawing;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class DokumentBearbeitungBeenden
    {
        public static Bitmap Icon => Icons16.Dokument_erneut_bearbeiten_16x16;

        public static string GetText(int anzahlItems, int dokumenteInBearbeitung)
        {
            return "Bearbeitung beenden" + DruckDokumentLöschen.GetCountText(anzahlItems, dokumenteInBearbeitung);
        }
    }
}
