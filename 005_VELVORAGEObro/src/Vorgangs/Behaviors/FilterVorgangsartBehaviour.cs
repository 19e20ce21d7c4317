/*
 * When there are order ids, limits an editor's lookup to the Vorgangsart ids that the repository
 * returns for those orders. The constructor takes the configurator's current find filter and
 * replaces it with a WhereFilter built from GetVorgangsartFilter and that earlier filter. The id
 * callback runs again on every filter request, so the restriction follows the current selection
 * rather than the ids present at construction.
 */
namespace VELVORA.GEObüro.Vorgangs.Behaviors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VELVORA.Core.Forms.Editors;
    using VELVORA.GEObüro.Data.Models;
    using VELVORA.GEObüro.Forms.Editors.Filter;

    public class FilterVorgangsartBehaviour
    {
        /// <summary>
        /// Called twice per filter evaluation: once for the emptiness check and once for the
        /// repository query.
        /// </summary>
        private readonly Func<int[]> getAuftragId;
        private readonly VorgangsartRepository vorgangsartRepository;

        public FilterVorgangsartBehaviour(
            IRepositoryItemConfigurator conf, Func<int[]> getAuftragId, VorgangsartRepository vorgangsartRepository)
        {
            this.getAuftragId = getAuftragId;
            this.vorgangsartRepository = vorgangsartRepository;
            // The cast expects the configurator's filter to be a WhereFilter or null; any other
            // filter type throws InvalidCastException here.
            WhereFilter currentFilter = (WhereFilter)conf.FindFilter;
            conf.FindFilter = new WhereFilter(this.GetVorgangsartFilter, currentFilter);
        }

        /// <summary>
        /// Returns null when there are no order ids or no matching types, so no extra restriction
        /// applies; otherwise returns an ID list clause, e.g. types 3 and 7 give "(ID in (3,7))".
        /// </summary>
        private string GetVorgangsartFilter()
        {
            if (!this.ExistsAuftragsId())
            {
                return null;
            }

            return this.GetVorgangsartFilterFromAuftragsart();
        }

        private bool ExistsAuftragsId()
        {
            return this.getAuftragId().Length != 0;
        }

        private string GetVorgangsartFilterFromAuftragsart()
        {
            int[] auftragId = this.getAuftragId();
            IEnumerable<int> types = this.vorgangsartRepository.GetVorgangsartenForAuftrag(auftragId);
            if (!types.Any())
            {
                return null;
            }

            return this.GetVorgangsartFilterFromAuftragsart(types);
        }

        private string GetVorgangsartFilterFromAuftragsart(IEnumerable<int> vorgangsartIds)
        {
            string vorgangsartIdsString = string.Join(",", vorgangsartIds);
            return $"(ID in ({vorgangsartIdsString}))";
        }
    }
}
