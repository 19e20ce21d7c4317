/*
 * Supplies a caption, an icon and a factory for a command that imports ALKIS data for an integer
 * id through the given NasImporter. The command runs only if its parameter is an int,
 * isNasVoargangsart returns true and existEnde returns false.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.DAL;
using VELVORA.Ressource;
using System;
using System.Drawing;
using System.Windows.Input;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class NasDatenImport
    {
        public static string Text { get { return "ALKIS-Daten übernehmen ..."; } }

        public static Bitmap Icon => Icons16.A3_16;

        public static ICommand CreateCommand(NasImporter nasImporter, Func<bool> isNasVoargangsart, Func<bool> existEnde)
        {
            return new DefaultCommand(
                       o =>
                       {
                           Import(nasImporter, o);
                       },
                       o => o is int &&
                            isNasVoargangsart() &&
                            !existEnde()
                             );
        }

        private static void Import(NasImporter nasImporter, object o)
        {
            int id = (int)o;

            nasImporter.NasImport(id);
        }
    }
}
