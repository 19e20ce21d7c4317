/*
 * Wraps another IExecutor and handles a few address-type field and table names itself, passing
 * every other name to the wrapped executor. After an address is executed without an id, it also
 * raises AddNewAdress.
 */
using System;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.GEObüro.Auftragsboard.Forms;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.AuftragAdresse
{
	public class AdresseExecutor : IExecutor
	{
		private readonly IExecutor defaultExecutor;

		public event Action AddNewAdress;

		public AdresseExecutor(IExecutor defaultExecutor)
		{
			this.defaultExecutor = defaultExecutor;
		}

		public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;

		public bool CanExecute(string fieldName)
		{
			switch (fieldName)
			{
				case "Adresstypen":
					return true;
				case "GesamteAdresstypen":
					return true;
				case "GeerbteAdresstypen":
					return true;
				default:
					return defaultExecutor.CanExecute(fieldName);
			}
		}

		/// <summary>
		/// All four address-type names run "Adresstyp" with id 1, and the passed id is ignored. For
		/// "GBAdresse", the wrapped executor runs first, and the event fires only when id is null.
		/// </summary>
		public void Execute(string tableName, object id)
		{
			switch (tableName)
			{
				case "Adresstypen":
				case "GesamteAdresstypen":
				case "GeerbteAdresstypen":
				case "repositoryItemPopupContainerEditAdresstypen":
					defaultExecutor.Execute("Adresstyp", 1);
					break;
				case "GBAdresse":
					defaultExecutor.Execute(tableName, id);
					if(id == null)
					{
						AddNewAdress?.Invoke();
					}
					break;
				default:
					defaultExecutor.Execute(tableName, id);
					break;
			}
		}
	}
}
