/*
 * Geocodes a free-text location or an address row through GMap.NET's Google Maps provider. Both
 * public lookups end in GetPositionFromGoogleMaps, which fetches the API key from the delegate on
 * each call.
 */
namespace VELVORA.GEObüro.Controller;

using System.Data;

using GMap.NET;
using GMap.NET.MapProviders;

using System;

public class GoogleMapGeocoding : IGeocoding {
	private readonly Func<String> getGeocodingApiKey;

	public GoogleMapGeocoding(Func<String> getGeocodingApiKey) {
		this.getGeocodingApiKey = getGeocodingApiKey;
	}

	#region IGeocoding Members

	public PointLatLng? GetKoordinatenForLage(String lage) {
		return GetPositionFromGoogleMaps(lage);
	}

	public String DialogTitle { get; set; }

	public PointLatLng? GetKoordinatenForAdresse(DataRow row) {
		return GetAdressRowPositionFromGoogleMaps(row);
	}

	private PointLatLng? GetAdressRowPositionFromGoogleMaps(DataRow row) {
		var Lage = GetAdressBezeichnungFrom(row);
		return GetPositionFromGoogleMaps(Lage);
	}

	private String GetAdressBezeichnungFrom(DataRow adressRow) {
		// Builds "street, postcode town", for example "Markt 3, 12345 Musterstadt".
		return String.Format("{0}, {1} {2}", adressRow["Straße"], adressRow["PLZ"], adressRow["Ort"]);
	}

	private PointLatLng? GetPositionFromGoogleMaps(String lage) {
		// The key is set on a shared static provider, so it applies to every Google request made
		// after this point.
		GMapProviders.GoogleMap.ApiKey = getGeocodingApiKey();
		GeoCoderStatusCode status;
		// Trims quotes and spaces from both ends: "'Markt 3 '" becomes "Markt 3". The status is
		// not checked.
		var text = lage.Trim("' ".ToCharArray());
		return GoogleMapProvider.Instance.GetPoint(text, out status);
	}
	#endregion
}
