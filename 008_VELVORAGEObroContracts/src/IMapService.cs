using VELVORA.GEObüro.Contracts.DAL;
using System;

namespace VELVORA.GEObüro.Contracts
{
    /// <summary>
    /// Service zum visualisieren des Auftrags / Vorgangs
    /// </summary>
    public interface IMapService
    {
        /// <summary>
        /// Visualisiert die <see cref="lage"/> im GBBrowser
        /// </summary>
        /// <param name="lage"></param>
        void VisualisiereImWebBrowser(string lage);

        /// <summary>
        /// Setzt aus den <see cref="straße"/>, <see cref="hausnr"/>, <see cref="plz"/> und <see cref="ort"/> eine Lage zusammen und visualisiert sie im GBBrowser
        /// </summary>
        /// <param name="straße"></param>
        /// <param name="hausnr"></param>
        /// <param name="plz"></param>
        /// <param name="ort"></param>
        void VisualisiereImWebBrowser(string straße, string hausnr, string plz, string ort);


        /// <summary>
        /// Visualisiert einen Auftrag.
        /// </summary>
        /// <param name="auftrag">Der Auftrag</param>
        void OnVisualisieren(Func<IAuftragRow> auftrag);
        /// <summary>
        /// With mitKoordinaten set, the route is built from the order's coordinates instead of its
        /// address.
        /// </summary>
        void ShowRoute(IAuftragRow auftrag, bool mitKoordinaten = false);

        /// <summary>
        /// Transformiert den <see cref="auftrag">Auftrag</see> in die Geocenter24-Oberfläche
        /// </summary>
        /// <param name="auftrag">Der Auftrag</param>
        void Transformieren(IAuftragRow auftrag);
        /// <summary>
        /// Starts a radius search around the given order.
        /// </summary>
        void Umkreissuche(IAuftragRow auftrag);
    }
}
