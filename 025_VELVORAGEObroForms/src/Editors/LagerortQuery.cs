/*
 * Loader query for GBLagerort that takes everything from a DefaultLoaderQuery for that table,
 * except that it sorts by Name.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class LagerortQuery : ILoaderQuery
	{
		private DefaultLoaderQuery defaultLoaderQuery = new DefaultLoaderQuery( "GBLagerort" );

		public string TabellenName => defaultLoaderQuery.TabellenName;

		public string IDName => defaultLoaderQuery.IDName;

		public string SpaltenOhneID => defaultLoaderQuery.SpaltenOhneID;

		public string Joins => defaultLoaderQuery.Joins;

		public string Where => defaultLoaderQuery.Where;

		public string Order => "Name";

	}
}
