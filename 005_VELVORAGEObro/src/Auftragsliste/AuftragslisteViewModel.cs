/*
 * View model for the order list; all list behaviour comes from ListenViewModel.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Adressliste;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Auftragsliste
{
	public class AuftragslisteViewModel : ListenViewModel<DAL.ListenItem>
	{
		/// <summary>
		/// The Autofac KeyFilter attribute makes the container inject the IGBZugriffsrecht
		/// registered under the Auftragsliste key.
		/// </summary>
		public AuftragslisteViewModel(AuftragslisteController auftragslisteController, System.Lazy<IUserCommunicator> userCommunicator, 
			[Autofac.Features.AttributeFilters.KeyFilter(Zugriffsrechte.Auftragsliste)]
			IGBZugriffsrecht zugriffsrecht)
			: base(auftragslisteController, userCommunicator, zugriffsrecht)
		{

		}
	}
}
