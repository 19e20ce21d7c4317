/*
 * A migration step for the settings XML. When the root holds exactly one DokumentAblageZiel
 * element with the value Zip, it is replaced by one with the value Directory. The user is then
 * asked whether to cancel the migration.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.Core.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
	public class ZipToDateiAblageMigrationsItem : GEObüroEinstellungenMigrationsItem
	{
		public ZipToDateiAblageMigrationsItem(Guid guid) : base(guid, "Ändere ggfs. ZIP-Ablage zu Verzeichnis-Ablage")
		{
		}

		protected override void ProcessKonfiguration(XDocument doc)
		{
			base.ProcessKonfiguration(doc);

			XElement rootElement = GetRootElement(doc);

			List<XElement> elements = rootElement.Elements().Where(item => item.Name == "DokumentAblageZiel").ToList();
			if (elements.Count == 1 && elements[0].Name == "DokumentAblageZiel") {
				if (elements[0].Value == AblageMedium.Zip.ToString()) {
					// The element is removed before the new one is appended, so the setting ends
					// up as the root's last child.
					elements.Remove();
					rootElement.Add(new XElement("DokumentAblageZiel", AblageMedium.Directory.ToString()));
					// Answering yes throws OperationCanceledException. By that point the in-memory
					// document has already been changed.
					if (CoreFactory.CreateUserCommunicator(null).Question("Dokumentablage", "Die Dokumentablage wird von 'Zip' auf 'Verzeichnis' migriert,\r\nda die Zip-Ablage ab dieser Version nur noch lesend zur Verfügung steht.\r\n\r\nMöchten Sie die Migration abbrechen?")) {
						throw new OperationCanceledException("Umstellung der Dokumentablage von 'Zip' auf 'Verzeichnis' vom Benutzer abgebrochen.");
					}
				}
			}
		}
	}
}
