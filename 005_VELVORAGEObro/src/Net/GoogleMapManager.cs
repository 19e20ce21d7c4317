using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Web;

namespace VELVORA.GEObüro.Net
{
	/// <summary>
	/// Ermöglicht den Wechsel aus einer Adresse für die Nutzung von GoogleMaps.
	/// </summary>
	public class GoogleMapManager
	{
		/// <summary>
		/// Builds map links from a start and an optional target address and opens them in the
		/// default browser.
		/// </summary>
		private string googleMapHttp = "https://maps.google.de/?";
		private string httpSAddr = "&saddr={0}";
		private string httpDAddr = "&daddr={0}";

		private string parameterVorlage = "{0},{1} {2}";
		private string httpsQuery = "https://www.google.com/maps/search/?api=1&query=";
		
		private string startAdresse;
		private string zielAdresse; 

		public bool IsStartAdresseDefined { get => startAdresse != null; }

		public void SetStartAdresse(string lage)
			=> startAdresse = lage.Trim();

		public void SetStartAdresse(string strasse, string plz, string ort)
			=> startAdresse = string.Format(parameterVorlage, strasse, plz, ort).Trim();

		public void Clear()
		{
			startAdresse = null;
			zielAdresse = null;
		}

		/// <summary>
		/// Wird die Methode mit Strings aus Koordinaten aufgerufen, kann die Zieladresse die Startadresse ersetzen.
		/// Auf diese weise kann einfach von einem Auftraggeber zum Rechnungsempfänger navigiert werden.
		/// </summary>
		public void SetZielAdresse(string latitude, string longitude)
		{
			// Decimal commas are turned into points so coordinates from German number formats read
			// as 52.5, 13.4.
			var lage = string.Format("{0}, {1}", latitude.Replace(',', '.'), longitude.Replace(',', '.'));
			if (startAdresse == null)
				startAdresse = lage;
			else
				zielAdresse = lage;
		}

		public void SetZielAdresse(string strasse, string plz, string ort)
		{
			// The first address set becomes the start; each later call overwrites the target.
			if (startAdresse == null)
				SetStartAdresse(strasse, plz, ort);
			else
				zielAdresse = string.IsNullOrEmpty(ort) && string.IsNullOrEmpty(plz) ? strasse : String.Format(parameterVorlage, strasse, plz, ort);
		}

		public void Go()
		{
			string url = googleMapHttp;

			// A target gives a route link; only a start gives a search link; with neither the bare
			// map page is opened.
			if (zielAdresse != null)
			{
				if (startAdresse != null)
					url += string.Format(httpSAddr, HttpUtility.UrlEncode(startAdresse));
				if (zielAdresse != null)
					url += string.Format(httpDAddr, HttpUtility.UrlEncode(zielAdresse));
			}
			else if (startAdresse != null)
				url = httpsQuery + HttpUtility.UrlEncode(startAdresse);
			System.Diagnostics.Process.Start(url);
		}
	}
}
