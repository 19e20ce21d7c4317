/*
 * Chooses the edit policy for articles from the billing module they belong to. GetPolicyBy takes
 * the module id from the article or, failing that, from the tree's selected module. It then
 * returns a policy cached per module id, built once from the module's type. A licensed koMaster
 * module or a superuser maps every module to the all-permissive KoMasterPolicy.
 */
using System.Collections.Generic;

using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    public class ArtikelPolicyManager : IPolicyManager {
        readonly IPolicy lvPolicy = new LvArtikelPolicy();
        readonly IPolicy readOnlyPolicy = new ReadOnlyPolicy();
        readonly IPolicy standardPolicy = new StandardArtikelPolicy();
        readonly IPolicy koMasterPolicy = new KoMasterPolicy();

        readonly TreeController controller;

        readonly bool ohnePolicy;
        private readonly Dictionary<int, IPolicy> policies = new Dictionary<int, IPolicy>();

        public ArtikelPolicyManager(ILizenzModul koMaster, TreeController controller,  IGEObüroParameter parameter)
        {
            this.controller = controller;

            // Read once at construction, so later changes to the licence or the parameters are not
            // seen by this instance.
            ohnePolicy = koMaster.IsLizensiert || parameter.IsSuperuser;
        }

        public IPolicy GetPolicyBy(object value) {
            // This check runs before ohnePolicy, so even a superuser gets read-only access when
            // the value is not an article and no module is selected.
            if (!controller.SelectedModulId.HasValue && !(value is IArtikel)) return readOnlyPolicy;
            if (value is IArtikel) return GetPolicyByArtikel((IArtikel)value);
            return GetPolicyByModul(controller.SelectedModulId ?? -1);
        }

        private IPolicy GetPolicyByArtikel(IArtikel artikel) {
            return GetPolicyByModul(artikel.RechnungsmodulId);
        }

        private IPolicy GetPolicyByModul(int modulId) {
            if (ohnePolicy) return koMasterPolicy;
            if (policies.TryGetValue(modulId, out var policy)) return policy;
            policy = CreatePolicyByModul(modulId);
            // Each result is cached, read-only included, so each module id is resolved at most
            // once for this manager's lifetime.
            policies.Add(modulId, policy);
            return policy;
        }

        private IPolicy CreatePolicyByModul(int modulId)
        {
            var module = Abrechnungsmodul.CreateDBAbrechnungsmodul(modulId);
            if (module == null) return readOnlyPolicy;
            if (module is StandardAbrechnungsmodul) return standardPolicy;
            // The match is on the type name suffix, so any class whose name ends in
            // LVAbrechnungsmodul gets the shared LV policy. Every other module gets its own
            // KoArtikelPolicy.
            if (module.GetType().Name.EndsWith("LVAbrechnungsmodul")) return lvPolicy;
            return new KoArtikelPolicy(module);
        }
    }
}
