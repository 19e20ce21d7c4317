/*
 * Chooses the edit policy for rows of the module tree from the item's type. Without the koMaster
 * licence, or for header items, the policy starts as read-only and is then narrowed by type. Other
 * module items get KoPolicy, the standard module gets StandardPolicy, Leistungsverzeichnis items
 * get LvPolicy and article groups get ArtikelgruppenPolicy. Superuser status plays no part here.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    public class ModulePolicyManager : IPolicyManager {
        private readonly IPolicy koPolicy = new KoPolicy();
        private readonly IPolicy lvPolicy = new LvPolicy();
        private readonly IPolicy readOnlyPolicy = new ReadOnlyPolicy();
        private readonly IPolicy artikelgruppenPolicy = new ArtikelgruppenPolicy();
        private readonly IPolicy koMasterPolicy = new KoMasterPolicy();
        private readonly IPolicy standardPolicy = new StandardPolicy();

        private readonly TreeController controller;

        private readonly bool ohnePolicy;
        private const string StandardAbrechnungsmodul = "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul";

        public ModulePolicyManager(ILizenzModul koMaster, TreeController controller) {
            this.controller = controller;

            ohnePolicy = koMaster.IsLizensiert;
        }

        public IPolicy GetPolicyBy(object value) {
            // With the licence, every non-header item is fully editable. Header items still go
            // through the type checks below and stay read-only unless they match one of those item
            // types.
            if (!IsMainType(value) && ohnePolicy) return koMasterPolicy;
            IPolicy policy = readOnlyPolicy;
            if (value is ModulItem && !IsStandard(value)) policy = koPolicy;
            // For example, a ModulItem whose content class name equals the
            // StandardAbrechnungsmodul constant skips KoPolicy above and gets StandardPolicy,
            // where only Ausblenden is editable.
            if (IsStandard(value)) {
                policy = standardPolicy;
            } else if (value is LeistungsverzeichnisItem) {
                policy = lvPolicy;
            } else if (value is ArtikelgruppeItem) {
                policy = artikelgruppenPolicy;
            }
            return policy;
        }

        private bool IsMainType(object value) {
            return
                value is MainLeistungsverzeichnisItem ||
                value is MainModulItem ||
                value is MainLeistungsverzeichnisItem ||
                value is MainStandardItem ||
                value is MainArtikelgruppenItem;
        }

        private bool IsStandard(object value) {
            var modulItem = value as ModulItem;
            // Recognises the standard module only by its full class name string, so renaming or
            // moving that class changes the result.
            return modulItem != null && modulItem.Content.KlassenName == StandardAbrechnungsmodul;
        }
    }
}
