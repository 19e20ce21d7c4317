using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class VorgangGeplantStarten
    {
        public static string Text => "Geplanten Vorgang starten";

        public static Bitmap Icon => Icons16.Vorgang_starten_16x16;

        /// <summary>
        /// Starts the planned Vorgang of the parameter, a row or an array of rows; invoice
        /// Vorgänge and Vorgänge without a planned date are not started.
        /// </summary>
        public static ICommand CreateCommand(Func<bool> isRechnungsvorgang, Func<object> getGeplant, Action<object> starteVorgang)
        {
            return new DefaultCommand(o =>
            {
                foreach (var row in o as object[] ?? new[] { o })
                {
                    starteVorgang(row);
                }
            }, o => !isRechnungsvorgang() && getGeplant() is DateTime);
        }
    }
}
