/*
 * Builds an article policy for one module id with the same type rules as ArtikelPolicyManager, but
 * returns a new instance on each call and caches nothing.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    internal class PolicyFactory {
        public static IPolicy CreatePolicy(int modulId) {
            var module = Abrechnungsmodul.CreateDBAbrechnungsmodul(modulId);
            if (module is StandardAbrechnungsmodul) return new StandardArtikelPolicy();
            if (module.GetType().Name.EndsWith("LVAbrechnungsmodul")) return new LvArtikelPolicy();
            return new KoArtikelPolicy(module);
        }
    }
}
