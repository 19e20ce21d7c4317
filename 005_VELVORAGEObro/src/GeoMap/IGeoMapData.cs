/*
 * Data for the map view: order names and places by location, a totals row, and the office
 * location. It also saves a position into a row's named right-value and high-value columns, and
 * converts between those grid values and latitude/longitude through Trafo and ReTrafo.
 */
using VELVORA.Core.Collections;
using VELVORA.GEObüro.Data;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System.Data;
using VELVORA.Trafo;

namespace VELVORA.GEObüro.GeoMap
{
    public interface IGeoMapData
    {
        string GetAuftragsBezeichnung(string lage, int auftragsID);
        string GetAuftragNameFrom(int auftragsId);
        string GetOrt(string lage, int auftragsID);
        DataRow GetSummenDataRow(object o);

        string GetBüroAdresseLage();
        void SavePosition(PointLatLng position, DataRow r, string rechtswertColumnName, string hochwertColumnName);
        PointLatLng Trafo(double rechts, double hoch);
        Koordinaten ReTrafo(PointLatLng point);
    }
}
