/*
 * Bundles the search inputs, database connector, order and address filters, company selection,
 * user order rights and employee address lock filter into one holder. Every property is get-only
 * and is set once from the constructor.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Adresse.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Rechtegruppe.Enums;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class QueryDefinitionParameter
    {
        /// <summary>
        /// The SQL builder reads SuchbegriffeFTS from here on each Init, so the script uses the
        /// terms present at the time it is built.
        /// </summary>
        public QueryParameter QueryParameter { get; }
        public IDbConnector Connector { get; }
        public IAuftragFilter AuftragFilter { get; }
        public IAdressFilter AdressFilter { get; }
        public IFirmaSelection FirmaSelection { get; }
        public Auftrags_Rechte UserAuftragsRechte { get; }
        public MitarbeiteradressenSperrenFilter MitarbeiteradressenSperrenFilter { get; }

        public QueryDefinitionParameter(QueryParameter queryParameter, IDbConnector connector, IAuftragFilter auftragFilter,
            IAdressFilter adressFilter, IFirmaSelection firmaSelection, Auftrags_Rechte userAuftragsRechte,
            MitarbeiteradressenSperrenFilter mitarbeiteradressenSperrenFilter)
        {
            MitarbeiteradressenSperrenFilter = mitarbeiteradressenSperrenFilter;
            UserAuftragsRechte = userAuftragsRechte;
            FirmaSelection = firmaSelection;
            AdressFilter = adressFilter;
            AuftragFilter = auftragFilter;
            Connector = connector;
            QueryParameter = queryParameter;
        }
    }
}
