/*
 * Turns full-text matches in GBDokumentInfo into document results, keeping only one info row per
 * document. Only the Dokument result type gets joins. Filters come from GBVorgang, which the join
 * chain reaches through the document.
 */
using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    /// <summary>
    /// Helper class to insert the results of the search (in table GBDokumentInfo) in the result table during a FTS search.
    /// </summary>
    class GBDokumentInfoInsert : AuskunftInsert {

		protected override string TableName => "GBDokumentInfo";

		public GBDokumentInfoInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Dokument) {
				return;
			}
			
			// For each #Dokument, keeps the highest ID among rows with _Exist_FsDaten = 1. For
			// example, flagged info rows 5 and 9 for one document give ID 9, so only a match on
			// row 9 survives the last join.
			var uniqueDocumentsSubQuery = new Query("GBDokumentInfo")
				.GroupBy("GBDokumentInfo.#Dokument", "GBDokumentInfo._Exist_FsDaten")
				.SelectRaw("MAX(GBDokumentInfo.ID) as ID")
				.HavingRaw("GBDokumentInfo._Exist_FsDaten = 1")
				.As("UniqueDocuments");
			// A document referenced by several GBVorgang rows yields one row per Vorgang.
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBDokument", "GBDokument.ID", "GBDokumentInfo.#Dokument")
				.Join("GBVorgang", "GBVorgang.#Dokument", "GBDokument.ID")
				.Join(uniqueDocumentsSubQuery, j => j.On("GBDokumentInfo.ID", "UniqueDocuments.ID"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBVorgang");
		}

	}
}
