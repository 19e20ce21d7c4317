/*
 * Asks the user to pick an Auftrag in an input dialog. It returns the chosen id, or null when
 * nothing is chosen.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	public class AuftragSelectService : IAuftragSelectService
	{
		private readonly UserCommunicator userCommunicator;
		private readonly Func<IControlProvider<int?>> controlProviderFactory;

		public AuftragSelectService(UserCommunicator userCommunicator, Func<IControlProvider<int?>> controlProviderFactory)
		{
			this.userCommunicator = userCommunicator;
			this.controlProviderFactory = controlProviderFactory;
		}

		public int? ChooseAuftragId()
		{
			// A fresh control provider is created for every call, so each dialog gets its own
			// input control.
			var controlProvider = controlProviderFactory();
			return userCommunicator.Input("Auftrag auswählen", "Bitte wählen Sie den Auftrag:", controlProvider);
		}
	}
}
