/*
 * Supplies the text, icon and command for the document history entry; the command reads one
 * document id from the selection, loads the controller with it and shows it.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors;

/// <summary>
/// Command that shows the version history of the document in the focused row's "#Dokument"
/// column.
/// </summary>
public class ShowDokumentHistorie
{
    public static string Text => "Historie";

    public static Bitmap Icon => VELVORA.Ressource.Icons16.Dokumenthistorie16x16;

    public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentInfoController controller)
    {
        // The command is enabled only while canExecute returns true and RowSelection.ExistValues
        // agrees for the "#Dokument" column of the parameter's selection.
        return new DefaultCommand(
            o => {
                // Load runs before Show, so the controller already holds the chosen document's
                // history when it appears.
                controller.Load(RowSelection.GetFocusedValue<int>(o, selection, "#Dokument"));
                controller.Show();
            },
            o => canExecute.Invoke() && RowSelection.ExistValues(o, selection, "#Dokument", 1)
        );
    }
}
