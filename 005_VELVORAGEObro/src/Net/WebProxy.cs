/*
 * Builds a System.Net.WebProxy from the GEObüro proxy settings, or returns null when the proxy
 * host is an empty string.
 */
using VELVORA.GEObüro.Windows.Forms;
using System.Net;

namespace VELVORA.GEObüro.Net
{
	public class WebProxy
	{
		/// <summary>
		/// Erstellt ein WebProxyObjekt aus den GEObüroPreferences.
		/// </summary>
		public static System.Net.WebProxy? CreateWebProxy()
		{
			System.Net.WebProxy? webProxy = null;
			if (GEObüroMain.GBEinstellungen.Proxy != "")
			{
				// Host and port give "host:port/"; the true argument bypasses the proxy for local
				// addresses.
				webProxy = new System.Net.WebProxy(string.Format("{0}:{1}/", GEObüroMain.GBEinstellungen.Proxy, GEObüroMain.GBEinstellungen.ProxyPort),
					true);
				NetworkCredential credentials = new NetworkCredential(GEObüroMain.GBEinstellungen.ProxyUser,
					GEObüroMain.GBEinstellungen.ProxyUserPasswort);
				webProxy.Credentials = credentials;
			}
			return webProxy;
		}
	}
}
