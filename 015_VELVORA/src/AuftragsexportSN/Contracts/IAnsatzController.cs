/*
 * Declares how an order's Ansätze are read, narrowed to the selected ones and turned into PortalSn
 * position collections such as Gebäude, Abmarkungen or Sonderungen. The position getters take no
 * order or Ansatz argument of their own.
 */
using System.Collections.Generic;
using VELVORA.AuftragsexportSN.Model.PortalSn;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAnsatzController
    {
        IEnumerable<IAnsatz> GetAnsätze(int auftragId);
        /// <summary>
        /// WizardPageDescisions treats a null result as "nothing selected" and then blocks leaving
        /// the Ansätze page.
        /// </summary>
        IEnumerable<IAnsatz> GetSelectedAnsätzeOrNull(IEnumerable<IAnsatz> ansätze);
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
        /// The result is two levels of int keys leading to a list of ints.
        /// </summary>
        Dictionary<int, Dictionary<int, List<int>>> LoadKostenträgerMapping();
        Dictionary<int, List<Anteil>> GetGesamtSummenAnteileByAnsatz();
    }
}
