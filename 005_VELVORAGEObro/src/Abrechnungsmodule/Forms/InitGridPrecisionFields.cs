using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Gives the hour columns of the billing grids the number of decimals that the settings ask for
    /// times (as the diary lists do). Without a fixed number in the settings the grid keeps its
    /// default formatting.
    /// </summary>
    internal static class InitGridPrecisionFields
    {
        /// <summary>
        /// The hour columns of the hours table (GBTagezeile): booked and billable duration.
        /// </summary>
        private static readonly string[] stundenFelder = { "_Ist#Dauer", "Soll#Dauer" };

        public static void InitGridColumnManager(IGridColumnManager manager)
        {
            if (!(manager is DefaultGridColumnManager defaultManager))
                return;

            int? nachkommastellen = GEObüroMain.GBEinstellungen.GetNachkommastellenForFloatTime();
            if (!nachkommastellen.HasValue)
                return;

            // The manager looks precision fields up by upper-case field name.
            foreach (string feld in stundenFelder)
                defaultManager.PrecisionFields[feld.ToUpper()] = nachkommastellen;
        }
    }
}
