/*
 * Finds map coordinates for an address row or a location text. The nullable PointLatLng allows a
 * lookup to yield no point.
 */
using GMap.NET;
using System.Data;

namespace VELVORA.GEObüro.Controller
{
    public interface IGeocoding
    {
        string DialogTitle { get; set; }

        PointLatLng? GetKoordinatenForAdresse(DataRow row);

        PointLatLng? GetKoordinatenForLage(string lage);
    }
}
