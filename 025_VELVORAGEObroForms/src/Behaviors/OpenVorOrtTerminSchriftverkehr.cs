/*
 * Supplies only a caption and an Icons16 bitmap for an on-site appointment correspondence entry,
 * with no command.
 */
using VELVORA.Ressource;
using System.Drawing;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class OpenVorOrtTerminSchriftverkehr
    {
        public static string Text { get { return "Vor-Ort Termin Schriftverkehr"; } }

        public static Bitmap Icon { get { return Icons16.Adress_Schriftverkehr_16x16; } }
    }
}
