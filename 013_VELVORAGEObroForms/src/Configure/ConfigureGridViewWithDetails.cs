/*
 * Sets the vertical indent of detail views under master rows of the given GridView to 15, with
 * Configure as the only entry point.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Forms.Behaviors;

namespace VELVORA.GEObüro.Forms.Configure
{
    public class ConfigureGridViewWithDetails
    {
        public static void Configure(GridView gridView)
        {
            AbstandDetailGridViewZuMasterZeilen(gridView);
        }

        private static void AbstandDetailGridViewZuMasterZeilen(GridView gridView)
        {
            gridView.DetailVerticalIndent = 15;
        }
    }
}
