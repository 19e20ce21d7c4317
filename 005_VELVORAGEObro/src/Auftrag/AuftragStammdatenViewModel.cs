/*
 * Exposes the map actions for the current Auftrag as commands, each forwarding to the map service.
 * The Auftrag is read from the shared AuftragViewModel each time a command runs, so the commands
 * act on whichever Auftrag is current then. VisualisierenMitGmapCommand first asks the
 * VisualisierenController how the Auftrag's Lage can be located. It then builds the text that goes
 * to the web browser view.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Controller;
using JetBrains.Annotations;
using static VELVORA.GEObüro.Controller.VisualisierenController;

namespace VELVORA.GEObüro.Auftrag
{
    public class AuftragStammdatenViewModel
    {
        private readonly AuftragViewModel auftragViewModel;

        [UsedImplicitly]
        public AuftragStammdatenViewModel(AuftragViewModel auftragViewModel, IMapService mapService, VisualisierenController visualisierenController)
        {
            this.auftragViewModel = auftragViewModel;

            CalcRouteCommand = new DefaultCommand(o => mapService.ShowRoute(Auftrag));
            CalcRouteByKoordinatenCommand = new DefaultCommand(o => mapService.ShowRoute(Auftrag, true));
            UmkreissucheCommand = new DefaultCommand(o => mapService.Umkreissuche(Auftrag));
            // Receives a delegate rather than the Auftrag, so the map service reads the Auftrag
            // itself when it needs it.
            VisualisierenCommand = new DefaultCommand(o => mapService.OnVisualisieren(() => Auftrag));
            TransformierenCommand = new DefaultCommand(o => mapService.Transformieren(Auftrag));
            VisualisierenMitGmapCommand = new DefaultCommand(o => ShowMap(mapService, visualisierenController));
        }

        public IAuftragRow Auftrag => auftragViewModel.Auftrag;

        public DefaultCommand CalcRouteCommand { get; set; }

        public DefaultCommand CalcRouteByKoordinatenCommand { get; set; }

        public DefaultCommand UmkreissucheCommand { get; set; }

        public DefaultCommand VisualisierenCommand { get; set; }

        public DefaultCommand VisualisierenMitGmapCommand { get; set; }

        public DefaultCommand TransformierenCommand { get; set; }

        private void ShowMap(IMapService mapService, VisualisierenController visualisierenController)
        {
            // Only the out value is used. It decides which form of the Lage is sent to the
            // browser.
            visualisierenController.GetPositionFromLage(Auftrag.Lage, false, Auftrag.Id, out var positionsBestimmung);
            if (positionsBestimmung == PositionsBestimmung.Keine) return;

            string lage = null;
            switch (positionsBestimmung)
            {
                // Büroadresse and Keine show nothing. A value not listed here leaves lage null,
                // and null is then passed to VisualisiereImWebBrowser.
                case PositionsBestimmung.Büroadresse:
                case PositionsBestimmung.Keine:
                    return;
                case PositionsBestimmung.Lage_mit_Gemeindeort:
                    // Completes the Lage with the Gemeinde/Ort that the controller finds for this
                    // Auftrag's Id.
                    lage = visualisierenController.GetAddedGemeindeOrtToLage(Auftrag.Id, Auftrag.Lage);
                    break;
                case PositionsBestimmung.Lage:
                    lage = Auftrag.Lage;
                    break;
                case PositionsBestimmung.Reverse_Lage:
                    lage = visualisierenController.ReverseLage(Auftrag.Lage);
                    break;
            }
            mapService.VisualisiereImWebBrowser(lage);
        }
    }
}
