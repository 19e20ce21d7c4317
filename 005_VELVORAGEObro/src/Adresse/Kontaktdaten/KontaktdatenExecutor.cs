/*
 * Accepts every field and asks to run on double click; Execute has an empty body and changes
 * nothing.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten
{
	internal class KontaktdatenExecutor : IExecutor
	{
		public bool ExecuteOnDoubleClick => true;

		public bool CanExecute( string fieldName )
		{
			return true;
		}

		public void Execute( string tableName, object id )
		{
		}
	}
}
