using System.Drawing;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class StopDruckDokument
    {
        public static Bitmap Icon => Icons16.Timer_Stop_16x16;

        /// <summary>
        /// The count of documents whose printing can stop appears when it is more than one.
        /// </summary>
        public static string GetText(int anzahl)
        {
            return "Druck stoppen" + DruckDokumentLöschen.GetCountText(anzahl, anzahl);
        }
    }
}
