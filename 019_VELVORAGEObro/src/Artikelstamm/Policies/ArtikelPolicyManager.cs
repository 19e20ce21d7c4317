/*
 * Chooses the edit policy for an article, or for the module selected in the tree. GetPolicyBy uses
 * the article's RechnungsmodulId when given an IArtikel, and otherwise the tree's selected module.
 * A licensed KoMaster module or a superuser gets the KoMaster policy for every module. Otherwise
 * each module id gets its policy built once from the database module and then cached.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Artikelstamm.Policies
{
	public class ArtikelPolicyManager : IPolicyManager
	{
		private readonly TreeController controller;
		private readonly bool ohnePolicy;

		private readonly IPolicy lvPolicy = new LvArtikelPolicy();
		private readonly IPolicy readOnlyPolicy = new ReadOnlyPolicy();
		private readonly IPolicy standardPolicy = new StandardArtikelPolicy();
		private readonly IPolicy koMasterPolicy = new KoMasterPolicy();

		private readonly Dictionary<int, IPolicy> policies = new Dictionary<int, IPolicy>();

		public ArtikelPolicyManager(ILizenzModul koMaster, TreeController controller, IGEObüroParameter parameter)
		{
			this.controller = controller;
			// Read once here, so later changes to the licence or the superuser flag do not reach
			// this instance.
			this.ohnePolicy = koMaster.IsLizensiert || parameter.IsSuperuser;
		}

		public IPolicy GetPolicyBy(object value)
		{
			// SelectedModulId is also null when the selected module is not readable, so that case
			// gets the read-only policy too.
			if (!(value is IArtikel) && !controller.SelectedModulId.HasValue)
				return readOnlyPolicy;

			// The -1 default is never used, because the check above returns early when there is
			// neither an article nor a module id.
			return value is IArtikel ? GetPolicyByArtikel(value as IArtikel) : GetPolicyByModul(controller.SelectedModulId.GetValueOrDefault(-1));
		}

		private IPolicy GetPolicyByArtikel(IArtikel artikel)
		{
			return GetPolicyByModul(artikel.RechnungsmodulId);
		}

		private IPolicy GetPolicyByModul(int modulId)
		{
			if (ohnePolicy)
				return koMasterPolicy;

			IPolicy p;
			// Every result is cached, including read-only results for ids that have no module in
			// the database.
			if (!policies.TryGetValue(modulId, out p))
			{
				p = CreatePolicyByModul(modulId);
				policies.Add(modulId, p);
			}
			return p;
		}

		private IPolicy CreatePolicyByModul(int modulId)
		{
			IAbrechnungsmodul abrechnungsModul = Abrechnungsmodul.CreateDBAbrechnungsmodul(modulId);
			if (abrechnungsModul == null)
				return readOnlyPolicy;
			if (abrechnungsModul is StandardAbrechnungsmodul)
				return standardPolicy;
			// Matched by the end of the type name, so any module type whose name ends in
			// "LVAbrechnungsmodul" gets the LV policy.
			if (abrechnungsModul.GetType().Name.EndsWith("LVAbrechnungsmodul"))
				return lvPolicy;
			// Each remaining module gets its own policy instance that wraps its module object.
			return new KoArtikelPolicy(abrechnungsModul);
		}
	}
}
