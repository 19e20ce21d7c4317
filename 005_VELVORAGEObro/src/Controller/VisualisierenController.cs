/*
 * Places markers on a GMap.NET map for free-text locations, address rows and order rows, and
 * manages which map provider and map type are shown. Each location is resolved in order: stored
 * coordinates are transformed through IGeoMapData, and if there are none the text is geocoded
 * through IGeocoding in several fallback steps. When every step fails, the marker goes to the
 * fixed NichtsGefunden point. Provider, map type, user agent and zoom are pushed to MapController
 * in SetProvider. Load must run before ReloadMap or a stored zoom has any effect, because both
 * check IsLoaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Input;
using GMap.NET;
using GMap.NET.MapProviders;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.Net;
using VELVORA.Trafo;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Controller
{
    public class VisualisierenController : IVisualisierenController
    {
        private readonly IKoordinatenProcessor koordinatenProcessor;
        /// <summary>
        /// Provider and map type start at their enum defaults until a command or setter changes
        /// them. SetProvider may change the map type when the provider does not offer it.
        /// </summary>
        private AvailableMapsProvider selectedProvider = default;
        private MapTypes selectedMapType = default;
        private DefaultCommand mapTypeCommand;
        private DefaultCommand providerCommand;
        private readonly IGeoMapData geoMapData;
        /// <summary>
        /// Stays null until SetInitZoom is called. SetZoom applies it only when a value is present.
        /// </summary>
        private double? initZoom;
        private bool isUmkreissuche;
        private readonly IGeocoding geocoding;
        private readonly IGEObüroParameter parameter;
        private Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Static and shared by all instances. It is captured from GMapProvider.UserAgent on the
        /// first construction, before SetUserAgentForProvider replaces it, so it can be restored
        /// for every provider except Osm.
        /// </summary>
        private static string DefaultUserAgent;

        public event EventHandler<MarkerEventArgs> MarkerPositionChanged;
        public event EventHandler SelectedMapTypeChanged;
        public event EventHandler SelectedProviderChanged;
        public event EventHandler IsUmkreissucheChanging;
        public event EventHandler IsUmkreissucheChanged;
        public event EventHandler ShowVisualisierung;

        public IMapController MapController { get; set; }

        public bool IsUmkreissuche
        {
            get => isUmkreissuche;
            // Changing is raised before the new value is stored and Changed after it, and neither
            // is raised when the value is the same.
            private set
            {
                if (isUmkreissuche != value)
                {
                    IsUmkreissucheChanging?.Invoke(this, EventArgs.Empty);
                    isUmkreissuche = value;
                    IsUmkreissucheChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public AvailableMapsProvider SelectedProvider
        {
            get => selectedProvider;
            set
            {
                if (selectedProvider != value)
                {
                    selectedProvider = value;

                    OnSelectedProviderChanged(this, EventArgs.Empty);
                }
            }
        }

        public MapTypes SelectedMapType
        {
            get => selectedMapType;
            set
            {
                if (selectedMapType != value)
                {
                    selectedMapType = value;

                    OnSelectedMapTypeChanged(this, EventArgs.Empty);
                }
            }
        }

        public MapTypes MapType { get; private set; }

        public ICommand ProviderCommand
        {
            get
            {
                if (providerCommand is null)
                {
                    // Switches the provider and reloads the map. It then re-queries the map type
                    // command, because which map types are enabled depends on the provider.
                    // mapTypeCommand is only created by the MapTypeCommand getter, so that getter
                    // must run before this command executes.
                    providerCommand = new DefaultCommand(o =>
                    {
                        SelectedProvider = (AvailableMapsProvider)o;
                        ReloadMap();
                        mapTypeCommand.RaiseCanExecuteChanged();
                    });
                }

                return providerCommand;
            }
        }

        public ICommand MapTypeCommand
        {
            get
            {
                if (mapTypeCommand is null)
                {
                    mapTypeCommand = new DefaultCommand(o =>
                    {
                        SelectedMapType = (MapTypes)o;
                        ReloadMap();
                    },
                    o =>
                    {
                        var mapType = (MapTypes)o;

                        return GetProvider(mapType) is not null;
                    });
                }

                return mapTypeCommand;
            }
        }

        /// <summary>
        /// Fallback marker position used when no location could be resolved. Callers compare
        /// positions against it by value to tell this fallback from a real result, so it is never
        /// saved as coordinates.
        /// </summary>
        public readonly PointLatLng NichtsGefunden = new PointLatLng(51.0948, 10.2652);

        private readonly IGMapProviderMaps osmProviderMaps = new OsmProviderMaps();
        private readonly IGMapProviderMaps googleProviderMaps = new GoogleProviderMaps();
        private readonly IGMapProviderMaps bingProviderMaps = new BingProviderMaps();
        /// <summary>
        /// Filled in the constructor with exactly the Osm, Google and Bing entries. A lookup with
        /// any other provider value throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<AvailableMapsProvider, IGMapProviderMaps> dictMaps = new();

        public VisualisierenController(IGeoMapData geoMapData, IKoordinatenProcessor koordinatenProcessor, IGeocoding geocoding, IGEObüroParameter parameter, Lazy<IUserCommunicator> userCommunicator)
        {
            this.parameter = parameter;
            this.geocoding = geocoding;
            this.koordinatenProcessor = koordinatenProcessor;
            this.geoMapData = geoMapData;
            this.userCommunicator = userCommunicator;

            // These GMapProvider settings are static, so they apply to every GMap.NET provider in
            // the process, not only this controller. The timeout is given in milliseconds, here 44
            // seconds.
            GMapProvider.WebProxy = GetWebProxy();
            GMapProvider.TimeoutMs = 44 * 1000;
            GMapProvider.Language = GMap.NET.LanguageType.English;
            dictMaps.Add(AvailableMapsProvider.Osm, osmProviderMaps);
            dictMaps.Add(AvailableMapsProvider.Google, googleProviderMaps);
            dictMaps.Add(AvailableMapsProvider.Bing, bingProviderMaps);

            if (DefaultUserAgent is null)
            {
                DefaultUserAgent = GMapProvider.UserAgent;
            }
        }

        /// <summary>
        /// If CreateWebProxy yields null, the cast keeps it null and GMap.NET's EmptyWebProxy is
        /// used instead.
        /// </summary>
        private static IWebProxy GetWebProxy() => (IWebProxy)VELVORA.GEObüro.Net.WebProxy.CreateWebProxy()
                ?? GMap.NET.MapProviders.EmptyWebProxy.Instance;

        private bool AskUserForClearCache() => userCommunicator.Value.Question(
            "Kartendarstellung reparieren",
            "Sollen die lokal gespeicherten Kartendaten wirklich gelöscht werden?\r\n"
            + "\r\n"
            + "Wenn Sie 'Ja' wählen werden die Kartendaten erneut vom Server geladen.\r\n"
            + "Wählen Sie deshalb bitte nur dann diese Option, wenn die Darstellung fehlerhaft ist.\r\n"
            + "Das Herunterladen der Kartendaten kann die Performance der Darstellung und der Internetverbindung beeinträchtigen.");

        /// <summary>
        /// Nothing is deleted unless the user answers yes. The cache entry is chosen from the given
        /// provider combined with the currently selected map type. When that provider has no such
        /// type, GetProvider returns null and no cache is cleared.
        /// </summary>
        public void ClearCache(AvailableMapsProvider mapsProvider)
        {
            if (!AskUserForClearCache()) return;

            var provider = GetProvider(SelectedMapType, mapsProvider);

            if (provider is not null)
                MapController.ClearCache(provider.DbId);
        }

        /// <summary>
        /// When mapsProvider is null, the currently selected provider is used.
        /// </summary>
        private GMapProvider GetProvider(MapTypes type, AvailableMapsProvider? mapsProvider = null)
            => dictMaps[mapsProvider ?? SelectedProvider].GetMap(type);

        /// <summary>
        /// GetPositionFromLage is called with the office address fallback enabled and order id 0.
        /// It never returns null, so a marker with id "-1" is always added, at NichtsGefunden if
        /// nothing was found. koords is then the back-transformed point.
        /// </summary>
        public void AddSuchMarker(string lage, string text, out Koordinaten koords)
        {
            koords = null;

            var result = GetPositionFromLage(lage, true, 0);

            if (result.HasValue)
            {
                MapController.AddMarker(result.Value, text, "Suche", "-1", null, true);
                koords = geoMapData.ReTrafo(result.Value);
            }
        }

        public Koordinaten AddNoLocationMarker(string markerName, string elementId, bool dragable)
        {
            MapController.AddMarker(NichtsGefunden, markerName, string.Empty, elementId, null, dragable);
            return geoMapData.ReTrafo(NichtsGefunden);
        }

        /// <summary>
        /// Stored coordinates take precedence when both values are present, and the location text
        /// is then ignored. Geocoding the text can return null, in which case no marker is added
        /// and null is returned.
        /// </summary>
        public Koordinaten AddMarker(string lage, string markerName, string elementId, double? rechtswert, double? hochwert, bool dragable)
        {
            var result = rechtswert.HasValue && hochwert.HasValue
                ? PositionByKoordinaten(rechtswert.Value, hochwert.Value)
                : PositionByLage(lage, markerName);

            if (result.HasValue)
                MapController.AddMarker(result.Value, markerName, string.Empty, elementId, null, dragable);

            return result.HasValue ? geoMapData.ReTrafo(result.Value) : null;
        }

        /// <summary>
        /// The dialog title is set only for this geocoding call and reset in finally, even when
        /// geocoding throws. A null location is passed on as an empty string.
        /// </summary>
        private PointLatLng? PositionByLage(string lage, string markerName)
        {
            try
            {
                geocoding.DialogTitle = markerName;
                return geocoding.GetKoordinatenForLage(lage ?? string.Empty);
            }
            finally
            {
                geocoding.DialogTitle = null;
            }
        }
        private PointLatLng PositionByKoordinaten(double rechtswert, double hochwert) => geoMapData.Trafo(rechtswert, hochwert);
        /// <summary>
        /// For each item that has a summary row, the id column is the first of "ID", "#Adresse" and
        /// "_Adresse#Name" present in its table. Address markers are not draggable and carry the
        /// row itself.
        /// </summary>
        public void AddAdressenMarker(System.Collections.IEnumerable list)
        {
            foreach (var item in list)
            {
                var row = geoMapData.GetSummenDataRow(item);

                if (row is not null)
                {
                    var idSpalte = new[] { "ID", "#Adresse", "_Adresse#Name" }.FirstOrDefault(s => row.Table.Columns.Contains(s));

                    try
                    {
                        var adressname = row.GetValue<string>("Adresse#Name");
                        geocoding.DialogTitle = adressname;

                        var position = geocoding.GetKoordinatenForAdresse(row);

                        if (position.HasValue)
                            MapController.AddMarker(position.Value, adressname, "Adresse", row[idSpalte].ToString(), row, false);
                    }
                    finally
                    {
                        geocoding.DialogTitle = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the table of the first entry that has a summary row, or null when none has one.
        /// </summary>
        private DataTable GetTable(DataRow[] liste) => liste.Select(r => geoMapData.GetSummenDataRow(r)).FirstOrDefault(r => r is not null)?.Table;

        /// <summary>
        /// Checks columns in the order "#Auftrag", "_Auftrag", "ID". "ID" is returned without
        /// checking for it. For example, a table with "_Auftrag" and "ID" gives "_Auftrag".
        /// </summary>
        private string GetIdSpalte(DataTable table)
        {
            string idSpalte = "#Auftrag";

            if (!table.Columns.Contains(idSpalte))
            {
                idSpalte = "_Auftrag";
            }

            if (!table.Columns.Contains(idSpalte))
            {
                idSpalte = "ID";
            }

            return idSpalte;
        }

        /// <summary>
        /// Checks "Auftrag", "Nummer" and "Auftrag#Nummer" in that order. If none exists, it falls
        /// back to the id column, so the marker then shows the id.
        /// </summary>
        private string GetNameSpalte(DataTable table, string idSpalte)
        { 
            var nameSpalte = "Auftrag";

            if (!table.Columns.Contains(nameSpalte))
            {
                nameSpalte = "Nummer";
            }

            if (!table.Columns.Contains(nameSpalte))
            {
                nameSpalte = "Auftrag#Nummer";
            }

            if (!table.Columns.Contains(nameSpalte))
            {
                nameSpalte = idSpalte;
            }

            return nameSpalte;
        }

        public void AddAufträge(DataRow[] liste, bool asDragableMarker)
        {
            // An empty array returns before any lookup.
            if (liste.Length == 0)
            {
                return;
            }

            // Column names are resolved once from the first summary row's table and used for every row.
            var table = GetTable(liste);
            if (table is null)
            {
                return;
            }
            var idSpalte = GetIdSpalte(table);
            var nameSpalte = GetNameSpalte(table, idSpalte);
            var falscheAdressen = new List<string>();

            for (int i = 0; i < liste.Length; i++)
            {
                var summenDataRow = geoMapData.GetSummenDataRow(liste[i]);
                // Rows without a summary row or without an id value get no marker.
                if (summenDataRow is null || summenDataRow[idSpalte] is DBNull)
                {
                    continue;
                }

                var rechtswert = table.Columns.Contains("_Rechtswert") ? "_Rechtswert" : "Rechtswert";
                var hochwert = table.Columns.Contains("_Hochwert") ? "_Hochwert" : "Hochwert";
                var lagespalte = table.Columns.Contains("_Lage") ? "_Lage" : "Lage";
                var lage = table.Columns.Contains(lagespalte) ? summenDataRow[lagespalte].ToString() : null;

                PointLatLng? position = null;
                // Stored coordinates are used only when both columns hold doubles. The easting may
                // first have its prefix removed, depending on the processor's setting, before it
                // is transformed.
                if (summenDataRow[rechtswert] is double r && summenDataRow[hochwert] is double h)
                {
                    var remainingRechtswert = koordinatenProcessor.KoordinatenprefixBeiAuswertungEntfernen ? koordinatenProcessor.TrimKoordinatePrefix(r) : r;
                    position = geoMapData.Trafo(remainingRechtswert, h);
                }
                else if (!falscheAdressen.Contains(lage))
                {
                    position = GetPositionFromLage(lage, asDragableMarker, (int)summenDataRow[idSpalte]);

                    if (position is null || position == NichtsGefunden)
                    {
                        falscheAdressen.Add(lage);
                    }
                }
                else
                {
                    // A location that found nothing before is not geocoded again.
                    position = NichtsGefunden;
                }

                if (position is not null)
                {
                    // The fallback position is only a marker, never the order's coordinates.
                    if (position != NichtsGefunden)
                    {
                        try
                        {
                            // Writes the resolved position back into the row's easting and
                            // northing columns. Any exception from this is replaced by one message
                            // about the coordinate system setting, and the original exception is
                            // not passed on.
                            geoMapData.SavePosition(position.Value, summenDataRow, rechtswert, hochwert);
                        }
                        catch (Exception)
                        {
                            throw new Exception($"Die Google-Koordinate konnte nicht in das gewünschte Koordinatensystem transformiert werden. Bitte kontrollieren Sie das verwendete Koordinatensystem in den GEObüro-Einstellungen (Kategorie Auftrag).");
                        }
                    }

                    var id = summenDataRow[idSpalte].ToString();
                    // The marker color comes from the order type's "Farbe" value. It stays null
                    // when the row has no order type or the lookup returns none.
                    var auftragsartid = summenDataRow.GetValue<int?>("#auftragsart");
                    var farbe = auftragsartid.HasValue ? GetFarbeForAufragsart(auftragsartid.Value) : null;
                    var name = summenDataRow[nameSpalte].ToString();
                    MapController.AddMarker(position.Value, name, "Auftrag", id, summenDataRow, asDragableMarker, farbe);
                }
            }
        }

        private int? GetFarbeForAufragsart(int auftragsartId)
        {
            // The id is an int, so only a number is placed into the SQL text.
            var sql = $"SELECT Farbe FROM GBAuftragsart WHERE ID={auftragsartId}";
            return GBDB.Instance.ExecuteScalar<int?>(sql);
        }

        public string GetBüroAdresseLage() => geoMapData.GetBüroAdresseLage();
        
        /// <summary>
        /// Same lookup as the overload below, with the method that found the point discarded.
        /// </summary>
        public PointLatLng? GetPositionFromLage(string lageBezeichnung, bool mitBüroAdresse, int auftragID) 
            => GetPositionFromLage(lageBezeichnung, mitBüroAdresse, auftragID, out _);

        /// <summary>
        /// Segments separated by ';' are tried in order until one gives a point. For each segment
        /// the steps are: first the text built from the order (only when the segment has no comma),
        /// then the plain segment, then, if it has a comma, the segment with its first two parts
        /// swapped. Only the last segment may fall back to the office address. For example, "A;B,C"
        /// tries "A" twice. If that fails, it tries "B,C", then "C,B", then the office address.
        /// type reports the step that produced the point.
        /// </summary>
        public PointLatLng? GetPositionFromLage(string lageBezeichnung, bool mitBüroAdresse, int auftragID, out PositionsBestimmung type)
        {
            type = PositionsBestimmung.Keine;
            PointLatLng? point = null;

            // Empty entries are dropped, so ";;" and "" give no segments. Those are replaced below
            // by one empty segment, so the office address fallback still runs.
            var lagen = lageBezeichnung.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // The order's name is the title of any geocoding dialog during this lookup. It is
                // reset in finally.
                geocoding.DialogTitle = geoMapData.GetAuftragNameFrom(auftragID);

                if (lagen.Length == 0)
                {
                    lagen = new[] { "" };
                }

                for (int i = 0; i < lagen.Length; i++)
                {
                    string lage = lagen[i].Trim();

                    type = PositionsBestimmung.Lage_mit_Gemeindeort;
                    point = GetKoordinatenByLage(auftragID, lage);

                    if (IsNullOrEmpty(point))
                    {
                        type = PositionsBestimmung.Lage;
                        
                        point = geocoding.GetKoordinatenForLage(lage);
                    }

                    if (IsNullOrEmpty(point) && ExistOrtInLage(lage))
                    {
                        type = PositionsBestimmung.Reverse_Lage;
                        string reverseLage = ReverseLage(lage);
                        point = geocoding.GetKoordinatenForLage(reverseLage);
                    }
                    
                    // All operands are always evaluated here. The office address is tried only
                    // for the last segment, when every earlier step found nothing and the caller
                    // allowed it.
                    if (IsNullOrEmpty(point) & mitBüroAdresse & i == lagen.Length - 1)
                    {
                        lage = GetBüroAdresseLage();
                        if (lage != null)
                        {
                            type = PositionsBestimmung.Büroadresse;
                            point = geocoding.GetKoordinatenForLage(lage);
                        }
                    }

                    // A PointLatLng.Empty result also ends the loop. It is then replaced by
                    // NichtsGefunden below, while type keeps the step that returned it.
                    if (point.HasValue)
                    {
                        break;
                    }

                    // Reset so that a failed segment does not report a method for the next segment
                    // or for the final result.
                    type = PositionsBestimmung.Keine;
                }

                // Null and Empty both become NichtsGefunden, so this method never returns null.
                if (IsNullOrEmpty(point))
                {
                    point = NichtsGefunden;
                }
            }
            finally
            {
                geocoding.DialogTitle = null;
            }
            return point;
        }

        /// <summary>
        /// Swaps the first two comma-separated parts and keeps the rest in order, without trimming.
        /// For example, "A, B,C" becomes " B,A,C". The text must contain at least one comma, which
        /// GetPositionFromLage checks through ExistOrtInLage.
        /// </summary>
        public string ReverseLage(string lage)
        {
            string[] koordinaten = lage.Split(",".ToArray());
            string reverseLage = string.Format("{0},{1}", koordinaten[1], koordinaten[0]);
            for (int i = 2; i < koordinaten.Length; i++)
            {
                reverseLage += string.Format(",{0}", koordinaten[i]);
            }
            return reverseLage;
        }

        private bool ExistOrtInLage(string lage) => lage.Contains(",");

        /// <summary>
        /// Text that already contains a comma returns null here and is left to the plain and
        /// reversed lookups. Otherwise the geocoded text is the one
        /// geoMapData.GetAuftragsBezeichnung builds from the location and the order id.
        /// </summary>
        private PointLatLng? GetKoordinatenByLage(int auftragID, string lage)
        {
            if (ExistOrtInLage(lage))
            {
                return null;
            }

            string lageMitOrt = GetAddedGemeindeOrtToLage(auftragID, lage);
            
            return geocoding.GetKoordinatenForLage(lageMitOrt);
        }

        public string GetAddedGemeindeOrtToLage(int auftragID, string lage) => geoMapData.GetAuftragsBezeichnung(lage, auftragID);

        /// <summary>
        /// Treats GMap.NET's Empty point the same as no result.
        /// </summary>
        private bool IsNullOrEmpty(PointLatLng? point) => point is null || point == PointLatLng.Empty;

        /// <summary>
        /// Before Load, the zoom is only stored, and Load applies it later. During a radius search
        /// it is not applied at all.
        /// </summary>
        public void SetInitZoom(double zoom)
        {
            initZoom = zoom;
            SetZoom();
        }

        /// <summary>
        /// The provider must be set before the map loads. IsLoaded must be true before SetZoom,
        /// which checks it.
        /// </summary>
        public void Load(bool isUmkreisSuche = false)
        {
            SetProvider();
            IsUmkreissuche = isUmkreisSuche;
            MapController.LoadMap();
            IsLoaded = true;
            SetZoom();
        }

        private void SetZoom()
        {
            if (initZoom.HasValue && !IsUmkreissuche && IsLoaded)
            {
                MapController.Zoom = initZoom.Value;
            }
        }

        /// <summary>
        /// Does nothing before Load, so provider or map type changes made earlier take effect when
        /// Load runs.
        /// </summary>
        public void ReloadMap()
        {
            if(IsLoaded)
            {
                SetProvider();
                MapController.ReloadMap();
            }
        }

        /// <summary>
        /// The user agent is set before any provider is handed to the map, so tile requests use it.
        /// </summary>
        private void SetProvider()
        {
            SetUserAgentForProvider();

            var provider = GetProvider(SelectedMapType);

            // When the provider lacks the selected type, the map type is first switched to the
            // provider's default, and that map is then used.
            if (provider is null)
            {
                SelectedMapType = dictMaps[SelectedProvider].DefaultMapType;
                provider = GetProvider(SelectedMapType);
            }

            // The map control and its maximum zoom are updated only when the provider object
            // actually changes. If even the default map type has no provider, the map keeps its
            // current one.
            if (provider is not null && provider != MapController.Provider)
            {
                MapController.Provider = provider;
                MapController.MaxZoom = dictMaps[SelectedProvider].GetMaxZoom(SelectedMapType);
            }
        }

        private void SetUserAgentForProvider()
        {
            // Osm gets a user agent built from the product name and version. All other providers
            // get the value captured at the first construction.
            GMapProvider.UserAgent = SelectedProvider switch
            {
                AvailableMapsProvider.Osm => $"{parameter.ProductName}/{parameter.Version} (+https://www.mapvendor.example; contact: kontakt@mapvendor.example)",
                _ => DefaultUserAgent
            };
        }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Removes only the markers. Provider, map type and zoom stay as they are.
        /// </summary>
        public void ResetMap()
        {
            MapController.ResetMarkers();
        }

        /// <summary>
        /// Converts a map point back into Koordinaten through the same transformation used for
        /// saving positions.
        /// </summary>
        public Koordinaten GetKoordinaten(PointLatLng pointLatLng) => geoMapData.ReTrafo(pointLatLng);

        /// <summary>
        /// Lets other code raise MarkerPositionChanged with this controller as the sender.
        /// </summary>
        public void RaiseMarkerPositionChanged(MarkerEventArgs args)
        {
            OnMarkerPositionChanged(this, args);
        }
        public void Show()
        {
            ShowVisualisierung?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// The virtual On methods below are the single place each event is raised, so a derived
        /// class can hook in by overriding them.
        /// </summary>
        protected virtual void OnSelectedProviderChanged(object sender, EventArgs e)
        {
            SelectedProviderChanged?.Invoke(sender, e);
        }

        protected virtual void OnSelectedMapTypeChanged(object sender, EventArgs e)
        {
            SelectedMapTypeChanged?.Invoke(sender, e);
        }

        protected virtual void OnMarkerPositionChanged(object sender, MarkerEventArgs e)
        {
            MarkerPositionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Records which step of GetPositionFromLage produced the point. Keine means none did,
        /// including when the NichtsGefunden fallback is returned.
        /// </summary>
        public enum PositionsBestimmung
        {
            Keine,
            Lage_mit_Gemeindeort,
            Lage,
            Reverse_Lage,
            Büroadresse
        }
    }
}
