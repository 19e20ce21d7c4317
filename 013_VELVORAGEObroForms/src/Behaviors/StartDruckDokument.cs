using System.Drawing;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class StartDruckDokument
    {
        public static Bitmap Icon => Icons16.Print_gruen_16x16;

        /// <summary>
        /// The count of documents whose printing can start appears when it is more than one.
        /// </summary>
        public static string GetText(int anzahl)
        {
            return "Druck starten" + DruckDokumentLöschen.GetCountText(anzahl, anzahl);
        }
    }
}
