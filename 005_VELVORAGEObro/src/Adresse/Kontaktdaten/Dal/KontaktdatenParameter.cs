/*
 * Immutable carrier for type, name, value and sort order of one contact entry, handed through the
 * add command to KontaktdatenController.AddDaten, which turns it into a row.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten.Dal
{
	public class KontaktdatenParameter
	{
		public KontaktdatenParameter( Kommunikationstyp typ, string name, string wert, int sortierung )
		{
			this.typ = typ;
			this.name = name;
			this.wert = wert;
			this.sortierung = sortierung;
		}

		public Kommunikationstyp typ { get; }
		public string            name { get; }
		public string            wert { get; }
		public int               sortierung { get; }
	}
}
