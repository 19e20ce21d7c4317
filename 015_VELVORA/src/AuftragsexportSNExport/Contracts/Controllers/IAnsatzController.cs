/*
 * Supplies an order's cost items and the positions derived from them for the export model.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IAnsatzController
    {
        IEnumerable<IAnsatz> GetAnsätze(int auftragId);
        IEnumerable<IAnsatz> GetSelectedAnsätzeOrNull(IEnumerable<IAnsatz> ansätze);
        /// <summary>
        /// Returns nothing and the position getters below take no arguments, so their results come
        /// from state held inside the implementation, not from parameters.
        /// </summary>
        void LoadArtikelstammDataTable(IEnumerable<IAnsatz> ansätze);
        IEnumerable<GebaeudePosition3> GetAnsatzGebäude();
        IEnumerable<AbmarkungPosition6> GetAnsatzAbmarkungen();
        IEnumerable<GrenzwiederherstellungPosition4> GetAnsatzGrenzwiederherstellungen();
        IEnumerable<SicherungGrenzmarkenPosition82> GetAnsatzSicherungGrenzmarken();
        IEnumerable<LanggestreckteAnlage> GetAnsatzLanggestreckteAnlagen();
        IEnumerable<KatastervermessungFlurstueckPosition87> GetAnsatzKatastervermessungFlurstuecke();
        IEnumerable<FlurstuecksBildungPosition2b> GetAnsatzFlurstuecksBildung();
        IEnumerable<SonderungPosition7Item> GetAnsatzSonderungen();
        /// <summary>
        /// Returns two levels of integer keys mapping to integer lists, the shape
        /// IÜbernahmegebührenBuilder.Build takes as its mapping argument.
        /// </summary>
        Dictionary<int, Dictionary<int, List<int>>> LoadKostenträgerMapping();
        Dictionary<int, List<Anteil>> GetGesamtSummenAnteileByAnsatz();
    }
}
