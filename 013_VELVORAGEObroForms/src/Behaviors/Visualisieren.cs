using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class Visualisieren
    {
        /// <summary>
        /// What the rows of a list are: addresses get markers at their postal address, the
        /// others at their coordinates or location.
        /// </summary>
        public enum VisualisierungsArt
        {
            Adresse,
            Auftrag,
            Abschnitt
        }

        public static string Text => "Visualisieren";

        public static Bitmap Icon => Icons16.Visualisieren_16x16;

        /// <summary>
        /// Shows the selected rows of the parameter, the data source, on the map; a failure of the
        /// map is reported to the user.
        /// </summary>
        public static ICommand CreateCommand(Func<IVisualisierenController> getVisualisierenController, IUserCommunicator userCommunicator, IDbConnector dbConnector,
            Func<object, ISelectableRows> getSelection, Func<bool> canExecute, Func<VisualisierungsArt> getVisualisierungsArt)
        {
            return new DefaultCommand(o =>
            {
                DataRow[] rows = getSelection(o).GetSelectedRows().Select(RowSelection.GetDataRow).Where(row => row != null).ToArray();
                try
                {
                    var controller = getVisualisierenController();
                    controller.ResetMap();
                    if (getVisualisierungsArt() == VisualisierungsArt.Adresse)
                    {
                        controller.AddAdressenMarker(rows);
                    }
                    else
                    {
                        controller.AddAufträge(rows, false);
                    }
                    controller.Load();
                }
                catch (Exception ex)
                {
                    userCommunicator.Error(Text, ex);
                }
            }, o => canExecute() && getSelection(o).ExistSelectedRows());
        }
    }
}
