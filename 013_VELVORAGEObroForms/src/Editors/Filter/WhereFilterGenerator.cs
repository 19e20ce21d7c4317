/*
 * Builds WhereFilters that combine a company condition, taken from an IFirmaSelection at filtering
 * time, with a fixed extra condition through ConditionBuilder's AND combination. The two public
 * shortcuts supply the blocked and archived conditions.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class WhereFilterGenerator
	{
		public WhereFilter CreateFirmaAndGesperrtFilter(IFirmaSelection firmaSelection)
		{
			// With company 4 the parts are "[#Firma]=4" and "(gesperrt = 0)". With no company only
			// the blocked condition is supplied.
			return CreateFirmaFilterWith(firmaSelection, "(gesperrt = 0)");
		}

		public WhereFilter CreateFirmaAndArchiviertFilter(IFirmaSelection firmaSelection)
		{
			return CreateFirmaFilterWith(firmaSelection, "([archiviert] = False)");
		}

		public WhereFilter CreateFirmaFilterWith(IFirmaSelection firmaSelection, string additionalFilter)
		{
			// The lambda captures the selection object, not its current ID, so each filtering run
			// uses the company selected at that moment.
			return new WhereFilter(() => GetFirmaFilterWithAdditionalFilter(firmaSelection, additionalFilter));
		}

		private string GetFirmaFilterWithAdditionalFilter(IFirmaSelection firmaSelection, string additionalFilter)
		{
			string firmaFilter = GetFirmaFilter(firmaSelection.FirmaId);
			return CombineConditionsWithAnd(firmaFilter, additionalFilter);
		}

		/// <summary>
		/// Each condition, including an empty company condition, is handed to ConditionBuilder. The
		/// builder then produces the AND-joined text.
		/// </summary>
		private string CombineConditionsWithAnd(params string[] conditions)
		{
			var builder = new ConditionBuilder(null);
			foreach (var condition in conditions)
			{
				builder.AddBedingung(condition);
			}

			return builder.ToConditionWithAND();
		}

		private string GetFirmaFilter(int? firmaId)
		{
			// Null and -1 mean no company, which gives an empty condition. Any other value,
			// including other negatives, becomes "[#Firma]=<id>".
			if (firmaId.HasValue && firmaId != -1)
			{
				return string.Format("[#Firma]={0}", firmaId);
			}
			return string.Empty;
		}
	}
}
