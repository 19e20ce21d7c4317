/*
 * View model for ending a document edit. It holds the document name, id and file path, commands to
 * accept, cancel or open, and a settable Finish action.
 */
using System;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Dokumente.Controller
{
    public interface IDokumentBearbeitungsEndeViewModel
    {
        string DocName { get; set; }
        DefaultCommand AcceptChangesCommand { get; }
        DefaultCommand CancelChangesCommand { get; }
        int DocId { get; set; }
        string FilePath { get; set; }
        DefaultCommand OpenDocumentCommand { get; }
        Action Finish { get; set; }
    }
}
