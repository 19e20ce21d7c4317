/*
 * Allows adding, deleting and editing every contact row and field without any check.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten
{
	public class KontaktdatenPolicy : IPolicy
	{
		public bool AllowAdd( )
		{
			return true;
		}

		public bool IsDeletable( object value )
		{
			return true;
		}

		public bool IsEditable( object value, string name, bool isNewRow )
		{
			return true;
		}
	}
}
