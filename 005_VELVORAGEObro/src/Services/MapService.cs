/*
 * Runs map-related actions for an order row: a radius search, a coordinate transformation chosen
 * in a dialog, a Google route from the office to the order, and address display in the browser. It
 * also shows the order on the visualization control, writes dragged marker positions back to the
 * order, and sends a GEOgraf search macro. All dependencies are lazy and resolved on first use.
 * OnVisualisieren stores the order delegate that the marker handler later reads.
 */
using VELVORA.GEObüro.Auftrag.Models;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEOgraf.IO;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Trafo;
using System;
using System.Data;

namespace VELVORA.GEObüro.Services
{
    public class MapService : IMapService
    {
        private readonly Lazy<GBGoogleMapManager> googleMap;
        private readonly Lazy<IGeoMapData> geoMapDataHelper;
        /// <summary>
        /// Set by OnVisualisieren. Marker moves write to whatever order this delegate returns at
        /// the moment of the event.
        /// </summary>
        private Func<IAuftragRow> markerAuftrag;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly Lazy<IKoordinatenProcessor> koordinatenProcessor;

        public MapService(
            Lazy<IUserCommunicator> userCommunicator,
            Lazy<IGeoMapData> geoMapData,
            Lazy<GBGoogleMapManager> googleMapManager,
            Lazy<IKoordinatenProcessor> koordinatenProcessor)
        {
            this.koordinatenProcessor = koordinatenProcessor;
            googleMap = googleMapManager;
            this.userCommunicator = userCommunicator;
            geoMapDataHelper = geoMapData;
        }

        public void Umkreissuche(IAuftragRow auftrag)
        {
            // If either coordinate is missing, the user gets an info message and no search form is
            // opened.
            if (!ExistKoordinaten(auftrag))
            {
                userCommunicator.Value.Info(
                    ml.ml_string(2116, "Umkreissuche nicht möglich"),
                    ml.ml_string(2115, "Keine Koordinaten für die Umkreissuche vorhanden. Rechtwert und Hochwert müssen gesetzt sein."));
                return;
            }

            // OpenSuche must run first so that FindFormDetail finds the Suche form. The radius
            // centre takes Rechtswert as x and Hochwert as y.
            GEObüroMain.gbform.OpenSuche("Auftrag");
            ((GBSuche)GEObüroMain.gbform.FindFormDetail("Suche", true).ObjektControl).SetUmkreissucheKoordinaten(new Koordinaten { x = auftrag.Rechtswert.Value, y = auftrag.Hochwert.Value });
        }

        public void Transformieren(IAuftragRow auftrag)
        {
            // Archived orders and orders without coordinates return silently, before any dialog
            // is shown.
            if (auftrag.Archiviert || !ExistKoordinaten(auftrag))
            {
                return;
            }

            FormKoordinatentransformation f = new FormKoordinatentransformation();

            if (f.ShowDialog(GEObüroMain.gbform) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Koordinaten koordinaten = new Koordinaten
            {
                x = GEObüroMain.GBEinstellungen.KoordinatenprefixBeiAuswertungEntfernen ?
                    GEObüroMain.GBEinstellungen.TrimKoordinatePrefix(auftrag.Rechtswert.Value)
                    : auftrag.Rechtswert.Value,
                y = auftrag.Hochwert.Value
            };

            var trafo = new ProjectionConversion(
                GEObüroMain.GBEinstellungen.TrafoPfad,
                GEObüroMain.GBEinstellungen.AuftragsTrafo.Name,
                f.KoordinatenSystem);

            // ReTrafo updates koordinaten in place. The result then replaces the order's stored
            // Rechtswert and Hochwert.
            trafo.ReTrafo(koordinaten);

            auftrag.Rechtswert = koordinaten.x;
            auftrag.Hochwert = koordinaten.y;
        }

        public void ShowRoute(IAuftragRow auftrag, bool mitKoordinaten = false)
        {
            // Any exception is caught and shown as a visualisation error. This includes the
            // missing-coordinate exception from GetKoordinaten.
            try
            {
                if (auftrag is null)
                {
                    return;
                }

                if (!auftrag.IsDeleted())
                {
                    googleMap.Value.Clear();

                    var typ = auftrag.AuftragsartId;

                    googleMap.Value.SetBüroToStart(typ);

                    var lage = auftrag.Lage ?? string.Empty;

                    string strasse = null;
                    string ort;

                    // Coordinates are used when Lage is empty and both coordinates exist, or
                    // whenever mitKoordinaten is true. With mitKoordinaten true but no
                    // coordinates, GetKoordinaten throws and the catch reports it.
                    if ((string.IsNullOrEmpty(lage) && ExistKoordinaten(auftrag)) || mitKoordinaten)
                    {
                        ort = GetKoordinaten(auftrag);
                    }
                    else
                    {
                        ParseLage(auftrag.Id, lage, out strasse, out ort);
                    }

                    // On the coordinate path strasse stays null and ort holds the "lat lng" text.
                    googleMap.Value.SetZielAdresse(ort, "", strasse);

                    googleMap.Value.Go();
                }
            }
            catch (Exception ex)
            {
                userCommunicator.Value.Error("Visualisierung nicht möglich!", ex);
            }
        }

        public void VisualisiereImWebBrowser(string lage)
        {
            googleMap.Value.Clear();

            // Only a start address is set, with no destination.
            googleMap.Value.SetStartAdresse(lage);

            googleMap.Value.Go();
        }

        public void VisualisiereImWebBrowser(string straße, string hausnr, string plz, string ort)
        {
            googleMap.Value.Clear();

            // Street and house number are joined with one space.
            googleMap.Value.SetStartAdresse(straße + " " + hausnr, plz, ort);

            googleMap.Value.Go();
        }

        private IGeoMapData GeoMapData => geoMapDataHelper.Value;

        /// <summary>
        /// Throws if either coordinate is missing. The optional prefix is trimmed from Rechtswert,
        /// then both values are converted to a lat/lng point. The result is formatted as "lat lng"
        /// with every comma turned into a dot, so a decimal-comma culture gives "52.5 13.4" instead
        /// of "52,5 13,4".
        /// </summary>
        private string GetKoordinaten(IAuftragRow auftrag)
        {
            if (!auftrag.Hochwert.HasValue || !auftrag.Rechtswert.HasValue)
            {
                throw new ApplicationException("Es wurde keine Koordinate hinterlegt.");
            }

            double hochwert = auftrag.Hochwert.Value;
            double rechtswert = auftrag.Rechtswert.Value;

            rechtswert = koordinatenProcessor.Value.KoordinatenprefixBeiAuswertungEntfernen ?
                koordinatenProcessor.Value.TrimKoordinatePrefix(rechtswert)
                : rechtswert;

            var point = GeoMapData.Trafo(rechtswert, hochwert);

            return $"{point.Lat} {point.Lng}".Replace(",", ".");
        }

        /// <summary>
        /// Splits at the first comma, with no trimming: "Weg 1,Dorf" gives strasse "Weg 1" and ort
        /// "Dorf". Without a comma the whole text becomes strasse, and ort is looked up through
        /// GetOrt.
        /// </summary>
        private void ParseLage(int id, string lage, out string ort, out string strasse)
        {
            var index = lage.IndexOf(",");

            if (index < 0)
            {
                strasse = lage;

                ort = GeoMapData.GetOrt(lage, id);
                return;
            }

            strasse = lage.Substring(0, index);

            ort = lage.Substring(index + 1);
        }

        private bool ExistKoordinaten(IAuftragRow auftrag)
        {
            return auftrag.Hochwert.HasValue && auftrag.Rechtswert.HasValue;
        }

        public void OnVisualisieren(Func<IAuftragRow> getAuftrag)
        {
            // Returns without action when no visualization control exists.
            var showMapCtrl = GEObüroMain.gbform.GetVisualisierungControl();

            if (showMapCtrl is null)
            {
                return;
            }

            // The map is reset so that it shows only this order's row.
            showMapCtrl.VisualisierenController.ResetMap();

            var auftrag = getAuftrag();

            DataRow[] auftrage = new DataRow[] { auftrag.Row };
            showMapCtrl.VisualisierenController.AddAufträge(auftrage, true);

            showMapCtrl.VisualisierenController.Load(false);

            markerAuftrag = getAuftrag;
            // Removing the handler before adding it keeps repeated calls from stacking handlers.
            // Archived orders get no handler, so moving their marker changes nothing.
            showMapCtrl.VisualisierenController.MarkerPositionChanged -= Controller_MarkerChanged;
            if (!auftrag.Archiviert)
            {
                showMapCtrl.VisualisierenController.MarkerPositionChanged += Controller_MarkerChanged;
            }
        }

        private void Controller_MarkerChanged(object sender, MarkerEventArgs e)
        {
            var auftrag = markerAuftrag();

            SetKoordinaten(e, auftrag);
        }

        private void SetKoordinaten(MarkerEventArgs e, IAuftragRow auftrag)
        {
            // Markers for other orders and archived orders are ignored. Otherwise the marker's x
            // becomes Rechtswert and its y becomes Hochwert.
            if (IsMarkerForAnotherAuftrag(e, auftrag))
            {
                return;
            }

            if (auftrag.Archiviert)
            {
                return;
            }

            auftrag.Rechtswert = e.Koordinaten.x;
            auftrag.Hochwert = e.Koordinaten.y;
        }

        private bool IsMarkerForAnotherAuftrag(MarkerEventArgs e, IAuftragRow auftrag)
        {
            // Compares the marker Id with the order Id as a string. A null order yields null here,
            // so any marker with a non-null Id counts as another order.
            return e.Marker.Id != auftrag?.Id.ToString();
        }

        public void CallGEOgrafMacro(Auftrag.Models.Auftrag auftrag, GEOgrafMacro geografMacro)
        {
            // Deleted orders and orders without both coordinates send nothing.
            if (auftrag.IsDeleted())
            {
                return;
            }

            if (!ExistKoordinaten(auftrag))
            {
                return;
            }

            // Both values are quoted and each is followed by RET. They are formatted with the
            // current culture.
            string commandLine = $"CMDDotSearch ESC \"{auftrag.Rechtswert}\" RET \"{auftrag.Hochwert}\" RET";

            geografMacro.Send(commandLine);
        }
    }
}
