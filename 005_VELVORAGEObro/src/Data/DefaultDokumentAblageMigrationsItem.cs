/*
 * Makes sure the settings XML root has a DokumentAblageZiel element. If neither it nor the older
 * DokumenteInDatenbank element is present, "Datei" is added. If only DokumenteInDatenbank is
 * present, it is replaced by DokumentAblageZiel "Datenbank", whatever its value was. In every
 * other case the root is left unchanged.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Data
{
	public class DefaultDokumentAblageMigrationsItem : GEObüroEinstellungenMigrationsItem
	{
		public DefaultDokumentAblageMigrationsItem(Guid guid)
			: base(guid, ml.ml_string(12462, "Setze Ablage-Defaultwert, wenn dieser fehlt."))
		{
		}

		protected override void ProcessKonfiguration(XDocument doc)
		{
			base.ProcessKonfiguration(doc);

			var root = GetRootElement(doc);

			List<XElement> destinations = root.Elements()
				.Where(item => item.Name == "DokumentAblageZiel" || item.Name == "DokumenteInDatenbank")
				.ToList();

			// nichts vorhanden
			if (destinations.Count == 0)
			{
				root.Add(new XElement("DokumentAblageZiel", "Datei"));
				return;
			}

			// nur altes Element
			if (destinations.Count == 1 && destinations[0].Name == "DokumenteInDatenbank")
			{
				destinations.Remove();
				root.Add(new XElement("DokumentAblageZiel", "Datenbank"));
			}
		}
	}
}
