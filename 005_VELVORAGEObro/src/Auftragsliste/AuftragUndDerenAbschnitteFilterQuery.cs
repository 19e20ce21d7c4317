/*
 * Builds a WHERE fragment that selects orders plus the sections (Abschnitt) whose main order
 * matches the same filter. The filter text comes either from the main form's order filter combobox
 * or from a fixed list of ids.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Linq;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragUndDerenAbschnitteFilterQuery : IQueryWhere
	{
        private readonly Func<string> getAuftragsFilterText;
        private Func<string> getHauptauftragFilterText;

		public AuftragUndDerenAbschnitteFilterQuery()
		{
            // Lazy defers reading the combobox until GetWhere first runs.
            Lazy<Data.IAuftragFilter> auftragFilter = new Lazy<Data.IAuftragFilter>(() => GEObüroMain.gbform.AuftragFilterCombobox);
            getAuftragsFilterText = () => auftragFilter.Value.GetAuftragFilterExpression("GBAuftrag.ID");
            getHauptauftragFilterText = () => auftragFilter.Value.GetAuftragFilterExpression("GBAuftrag.#Auftrag#Hauptauftrag");
		}

		public AuftragUndDerenAbschnitteFilterQuery(int[] auftragsIds)
        {
 			var auftragsIdsText = string.Join(",", auftragsIds);
            getAuftragsFilterText = () => "GBAuftrag.ID IN(" + auftragsIdsText + ")";
            getHauptauftragFilterText = () => "GBAuftrag.#Auftrag#Hauptauftrag IN (" + auftragsIdsText + ")";
        }

		public string GetWhere()
		{
			var where = getAuftragsFilterText();
			var hauptauftragWhere = getHauptauftragFilterText();
			// AND binds tighter than OR, so a section counts only when its main order matches. For
			// example, ids [3,7] give (GBAuftrag.ID IN(3,7) or GBAuftrag.Abschnitt is not null and
			// GBAuftrag.#Auftrag#Hauptauftrag IN (3,7)).
			var innerPart = $"{where} or GBAuftrag.Abschnitt is not null and {hauptauftragWhere}";
			return $"({innerPart})";
		}
	}
}
