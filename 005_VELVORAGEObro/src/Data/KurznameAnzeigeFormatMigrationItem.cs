/*
 * Migration step that rewrites the KurznameInCombo setting from a comma-separated list into
 * space-separated parts, dropping any part that contains Artikelstamm.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
	internal class KurznameAnzeigeFormatMigrationItem : GEObüroEinstellungenMigrationsItem
	{
		public KurznameAnzeigeFormatMigrationItem(Guid guid) 
				: base(guid, ML.ml.ml_string(5027, "Korrigiere das KurznameAnzeigen-Format.")) { }

		protected override void ProcessKonfiguration(XDocument doc)
		{
			base.ProcessKonfiguration(doc);

			XElement kurznameAnzeigen = (from item in doc.Elements(konfigurationRootElementName).Elements("KurznameInCombo")
										 select item).FirstOrDefault();

			if (kurznameAnzeigen != null)
			{
				string kurzname = kurznameAnzeigen.Value;

				// Values without a comma stay unchanged; 'Name, Artikelstamm, Nummer' becomes
				// 'Name Nummer ', each kept part trimmed and followed by one space.
				if (kurzname.Contains(","))
				{
					var arrKurzname = kurzname.Split(new[] { ',' });

					string user = string.Empty;
					foreach (string teil in arrKurzname)
					{
						if (teil.Contains("Artikelstamm"))
							continue;

						user = string.Format("{0}{1} ", user, teil.Trim());
					}
					kurznameAnzeigen.SetValue(user);
				}
			}
		}
	}
}
