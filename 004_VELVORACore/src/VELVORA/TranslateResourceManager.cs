using System;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace VELVORA
{
	//ResourceManager-Klasse

	/// <summary>
	/// Diese Klasse übersetzt die Ressourcen mit der angegebenen ID in den Text
	/// der gerade eingestellten Sprache
	/// </summary>
	public abstract class TranslateResourceManager
	{
		/// <summary>
		/// Nur zum Erstellen der Resx Dateien
		/// </summary>
		/// <param name="text"></param>
		/// <returns>Ist der übergebene Text</returns>
		public static string T(string text)
		{
			return text;
		}

		/// <summary>
		/// Gibt den Translated-String mit der gewünschten ID zurück, wenn id = -1
		/// oder kein ResourceManager vorhanden ist, wird der Default ausgegeben
		/// </summary>
		/// <param name="text"></param>
		/// <param name="id"></param>
		/// <param name="resourceManager"></param>
		/// <returns></returns>
		protected static string T(string text, int id, ResourceManager resourceManager)
		{
			if (id == -1) {
				return text;
			}
			if (resourceManager == null) {
				return text;
			}
			return GetTranslatedResource(resourceManager, id);
		}

		/// <summary>
		/// Hängt noch ein '\' zwischen zwischen welches entfernt wird
		/// </summary>
		/// <param name="resourceManager"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string GetTranslatedResource(ResourceManager resourceManager, int id)
		{
			// Keys have the form "String" plus the id, e.g. id 42 looks up "String42". A missing
			// key returns null.
			string trans = resourceManager.GetString("String" + id.ToString());
			// Escapes stored as literal text are turned into newline, tab and carriage return. Any
			// other backslash stays as it is.
			if (trans != null && trans.IndexOf("\\") > -1) {
				trans = trans.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\r", "\r");
			}
			return trans;
		}

		/// <summary>
		/// Erzeugt den ResourceManager für die TranslateResources der aufrufenden Assembly
		/// </summary>
		/// <returns></returns>
		protected static ResourceManager createResourceManager()
		{
			// Under de-DE no manager is created, so T falls back to the passed text.
			if (Thread.CurrentThread.CurrentCulture.Name == "de-DE") {
				return null;
			}
			// The assembly of the direct caller is searched, so this must be called from the
			// assembly that owns the resources.
			Assembly callingassembly = Assembly.GetCallingAssembly();
			string[] resourceNames = callingassembly.GetManifestResourceNames();

			string name = null;
			foreach (string resourceName in resourceNames) {
				// The first resource with this ending is used. Its base name drops ".resources",
				// as ResourceManager expects.
				if (resourceName.EndsWith(".TranslateResources.resources")) {
					name = resourceName.Replace(".resources", "");
					break;
				}
			}
			if (name == null) {
				throw new Exception(string.Format("Keine TranslateResource gefunden in Assembly:\n{0}", callingassembly.Location));
			}
			return new System.Resources.ResourceManager(name, callingassembly);
		}
	}
}
