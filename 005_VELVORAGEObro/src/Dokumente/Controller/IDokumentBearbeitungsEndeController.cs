/*
 * Ends document editing for monitored items by accepting the changes, cancelling them or opening
 * the items. The controller holds the view model through a settable property.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Dokumente.Controller
{
    public interface IDokumentBearbeitungsEndeController 
    {
        void AcceptChanges(IDokumentMonitorItem[] items);
        void CancelChanges(IDokumentMonitorItem[] items);
        void Open(IDokumentMonitorItem[] items);
        DokumentBearbeitungsEndeViewModel Model { get; set; }
    }
}
