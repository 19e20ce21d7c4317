/*
 * Builds a command that hands the selected document, with its Auftrag and Adresse keys, to the
 * print manager's Druckliste. The command can run only when all of these hold: the callback allows
 * it, the data source has Dokument, Auftrag and Adresse columns, a document value is selected, and
 * that document is not yet in the Druckliste. Execution then resolves the same columns on the
 * first selected row and prints only if the document management allows opening the document.
 */
using System;
using System.Drawing;
using VELVORA.Core.Commands;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using System.Windows.Input;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors;

public class DokumentDrucken
{
    private readonly IDruckManager druckManager;
    private readonly IDokumentenManagement dokumentenManagement;
    private readonly Func<object, ISelectableRows> selection;

    public static Bitmap Icon => VELVORA.Ressource.Icons16.Dokument_erneut_bearbeiten_16x16;

    public static string Text => "In Druckliste verschieben (bearbeiten)";

    public DokumentDrucken(IDruckManager druckManager, IDokumentenManagement dokumentenManagement, Func<object, ISelectableRows> selection)
    {
        this.dokumentenManagement = dokumentenManagement;
        this.selection = selection;
        this.druckManager = druckManager;
    }
    private void Print(object dataTable)
    {
        // Only the first selected row is used, so with several rows selected only one document is
        // queued.
        object row = selection(dataTable).GetSelectedRows()[0];
        string docColumn = DataSourceManager.GetColumnNameFor("Dokument", dataTable);
        string auftragColumn = DataSourceManager.GetColumnNameFor("Auftrag", dataTable);
        string adresseColumn = DataSourceManager.GetColumnNameFor("Adresse", dataTable);
        if (docColumn != null && auftragColumn != null && adresseColumn != null)
        {
            int docId = DataSourceManager.GetValue<int>(row, docColumn).Value;
            // Auftrag and Adresse stay nullable and are passed on as null when the row has no
            // value.
            int? auftragId = DataSourceManager.GetValue<int>(row, auftragColumn);
            int? adresseId = DataSourceManager.GetValue<int>(row, adresseColumn);
            if (dokumentenManagement.IsOpenAllowed(docId))
            {
                druckManager.Drucke(docId, auftragId, adresseId);
            }
        }
    }

    public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDruckManager druckManager, IDokumentenManagement dokumentenManagement)
    {
        DokumentDrucken command = new DokumentDrucken(druckManager, dokumentenManagement, selection);
        return new DefaultCommand(
            o => {
                command.Print(o);
            },
            o => canExecute.Invoke() && ExistDokumentForeignKeyColumns(o) && RowSelection.ExistValues(o, selection, "#Dokument", 1) && ExistInDruckliste(selection, o, druckManager)
        );
    }

    private static bool ExistDokumentForeignKeyColumns(object dataTable)
    {
        return DataSourceManager.GetColumnNameFor("auftrag", dataTable) != null
                && DataSourceManager.GetColumnNameFor("adresse", dataTable) != null
                && DataSourceManager.GetColumnNameFor("dokument", dataTable) != null;
    }

    private static bool ExistInDruckliste(Func<object, ISelectableRows> selection, object dataTable, IDruckManager druckManager)
    {
        int docId = GetSelectedDokumentId(selection, dataTable);
        // Returns true only for a positive document id that the print manager does not already
        // list; a missing value maps to -1 and so yields false.
        return docId > 0 && !druckManager.IsInDruckliste(docId);
    }

    private static int GetSelectedDokumentId(Func<object, ISelectableRows> selection, object dataSource)
    {
        object row = selection(dataSource).GetSelectedRows()[0];
        string dokumentColumn = DataSourceManager.GetColumnNameFor("Dokument", dataSource);
        return DataSourceManager.GetValue<int>(row, dokumentColumn) ?? -1;
    }
}
