/*
 * Runs a search. LoadErgebnisse and AddLoadErgebnisse take SQL for the result table, Suchspeicher
 * holds stored rows, and selected order or address ids can be saved as named lists. It also
 * exposes the current search name, a report generator and the processing-state controller.
 */
using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Suche.Data;

namespace VELVORA.GEObüro.Suche.Controller
{
    public interface ISucheController
    {
        void AddLoadErgebnisse(string sql);

        string CurrentSuchName { get; set; }

        ISuchspeicher Suchspeicher { get; }

        IReportGenerator ReportGenerator { get; }

        DataTable DataTableErgebnisse { get; }

        IBearbeitungsstandController BearbeitungsstandController { get; }

        bool ExistsData { get; }

        void SaveAuftragsliste(IEnumerable<int> auftragIds, int? auftragslisteId, string listenName);

        void SaveAdressliste(IEnumerable<int> adressIds, int? adresslisteId, string listenName);

        void LoadErgebnisse(string sql);
    }
}
