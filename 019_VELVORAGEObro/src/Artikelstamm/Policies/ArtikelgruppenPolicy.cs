/*
 * Policy for article groups: rows can always be added and deleted, and every column except
 * Kurzname and Abschlagskonto is editable.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Artikelstamm.Data;

namespace VELVORA.GEObüro.Artikelstamm.Policies
{
	internal class ArtikelgruppenPolicy : IPolicy
	{
		public bool IsEditable(object value, string name, bool isNewRow)
		{
			return name != nameof(Artikelgruppe.Kurzname) && name != nameof(Artikelgruppe.Abschlagskonto);
		}

		public bool IsDeletable(object value)
		{
			return true;
		}

		public bool AllowAdd()
		{
			return true;
		}
	}
}
