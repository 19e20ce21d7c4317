/*
 * Builds the administrative-act section from an order type short name, with the order id supplied
 * separately.
 */
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IVerwaltungsaktBuilder
    {
        /// <summary>
        /// Set-only, and Build takes no id, so the order id reaches the builder only through this
        /// setter, which must run before Build.
        /// </summary>
        int AuftragID { set; }
        angabenVerwaltungsaktType Build(string auftragsartKurzname);
    }
}
