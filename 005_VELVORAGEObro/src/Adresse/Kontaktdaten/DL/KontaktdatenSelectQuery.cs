/*
 * Builds the select for the contact rows of one address; AdresseId is interpolated each time
 * Select is read, so setting it changes what the next load returns.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten.DL
{
	public class KontaktdatenSelectQuery : ISelectQuery
	{
		public int AdresseId { get; set; }
		public IEnumerable<object> Parameters => null;

		public string Select => $@"
SELECT ID, #Adresse,Typ, Wert, _Wert, Name, Sortierung
FROM GBAdresseKommunikation
WHERE #Adresse = {AdresseId}
ORDER BY Sortierung";
		public string TableSelect => null;
	}
}
