/*
 * Migration step that finds the first element anywhere in the settings XML whose local name equals
 * the given setting name and rewrites its text through the supplied function, after the base
 * processing has run. A null result from the function removes the element, and a missing element
 * leaves the document unchanged.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
	internal class GEObüroEinstellungenElementMigrationsItem : GEObüroEinstellungenMigrationsItem
	{
		private readonly string einstellungName;
		private readonly Func<string, string> migrateValue;

		public GEObüroEinstellungenElementMigrationsItem(Guid guid, string einstellungName, Func<string, string> migrateValue) : base(guid, $"Korrigiere die Einstellung für '{einstellungName}'.")
		{
			this.einstellungName = einstellungName;
			this.migrateValue = migrateValue;
		}

		protected override void ProcessGEObüroEinstellungen(XDocument doc)
		{
			base.ProcessGEObüroEinstellungen(doc);

			var userEinstellungenElement = doc.Descendants().FirstOrDefault(d => d.Name.LocalName == einstellungName);
			if (userEinstellungenElement != null)
			{
				// migrateValue runs twice on the same text, once here to test for null and once to
				// produce the value that is stored.
				if (migrateValue(userEinstellungenElement.Value) == null)
				{
					userEinstellungenElement.Remove();
				}
				else
				{
					userEinstellungenElement.SetValue(migrateValue(userEinstellungenElement.Value));
				}
			}
		}
	}
}
