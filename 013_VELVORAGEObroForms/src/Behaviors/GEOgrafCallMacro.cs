/*
 * Supplies the menu text, the icon and the command for a GEOgraf search. The command turns its
 * parameter into selectable rows with the given function and is enabled only while at least one
 * row is selected.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEOgraf.IO;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class GEOgrafCallMacro
    {
        public static string Text => "In GEOgraf suchen";

        public static Bitmap Icon => Icons16.GEOgraf_16;

        /// <summary>
        /// Hands the first selected row of the parameter, the data source, to GEOgraf's macro.
        /// </summary>
        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Lazy<MakroHelper> makroHelper)
        {
            // Only execution touches the lazy macro helper, so enabling the command never creates
            // it.
            return new DefaultCommand(o => makroHelper.Value.CallMacro(RowSelection.GetDataRow(selection(o).GetSelectedRows().First())),
                o => selection(o).ExistSelectedRows());
        }
    }
}
