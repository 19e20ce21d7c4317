/*
 * Builds a command that opens the document referenced by the focused row of a grid selection.
 * CreateCommand wraps one DokumentAnzeigen instance in a DefaultCommand. Execution reads the row's
 * "#Dokument" value and passes it to the document management. The enable check combines the
 * caller's callback with a test that the selection holds a document value.
 */
using System;
using System.Drawing;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro;
using System.Windows.Input;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors;

public class DokumentAnzeigen
{
    private readonly IDokumentenManagement dokumentenManagement;

    public static string Text => "Öffnen";

    public static Bitmap Icon => VELVORA.Ressource.Icons16.Preview_16x16;

    public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentenManagement dokumentenManagement)
    {
        DokumentAnzeigen command = new DokumentAnzeigen(dokumentenManagement);
        return new DefaultCommand(
            o => {
                // The argument o is the data source the command runs on; the selection delegate
                // maps it to its selectable rows.
                int docId = RowSelection.GetFocusedValue<int>(o, selection, "#Dokument");

                command.Show(docId);
            },
            o => canExecute.Invoke() && RowSelection.ExistValues(o, selection, "#Dokument", 1)
        );
    }

    public DokumentAnzeigen(IDokumentenManagement dokumentenManagement)
    {
        this.dokumentenManagement = dokumentenManagement;
    }

    private void Show(int docId)
    {
        dokumentenManagement.OpenDokument(docId, false, true);
    }
}
