/*
 * Map actions for an address or order: show a location in a web browser, show a route, transform,
 * and run a radius search on an IAuftragRow.
 */
using System;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMapService
    {
        void VisualisiereImWebBrowser(string lage);
        void VisualisiereImWebBrowser(string straße, string hausnr, string plz, string ort);

        /// <summary>
        /// OnVisualisieren takes a factory, so the order row is fetched only when the
        /// implementation calls it.
        /// </summary>
        void OnVisualisieren(Func<IAuftragRow> auftrag);
        void ShowRoute(IAuftragRow auftrag, bool mitKoordinaten = false);
        void Transformieren(IAuftragRow auftrag);
        void Umkreissuche(IAuftragRow auftrag);
    }
}
