/*
 * Keeps the address-list member rows loaded for one list id. Before each load, the Loading handler
 * copies the controller's Id into the repository's query. SetAdresslisteId moves both the
 * controller and every loaded row to a new list id.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresseAdresslisteController : ItemController<AdresseAdresslisteItem, IAdresseAdresslisteItem, int>
    {
        private AdresseAdresslisteRepository AdresseAdresslisteRepository
        {
            get
            {
                return (AdresseAdresslisteRepository)Repository;
            }
        }

        public AdresseAdresslisteController(AdresseAdresslisteRepository repository)
            : base(repository)
        {
            Loading += AdresseAdresslisteController_Loading;
        }

        void SetQueryId(int id)
        {
            AdresseAdresslisteRepository.AdresseAdresslisteQuery.AdresslisteId = id;
        }

        void AdresseAdresslisteController_Loading(object sender, EventArgs e)
        {
            SetQueryId(Id);
        }

        public void SetAdresslisteId(int id)
        {
            // Nothing happens when the id is unchanged, so saving the same list again does not
            // rewrite every loaded row.
            if (Id != id)
            {
                SetId(id);
                AdresseAdresslisteRepository.SetAdresslisteId(id);
            }
        }
    }
}
