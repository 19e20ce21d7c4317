/*
 * Repository that loads Angebot items, exposed as IAngebot through the base class, using whatever
 * connector and select query it is given, such as AngeboteQuery.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public class AngeboteRepository : DataRowItemRepository<Angebot, IAngebot>
	{
		public AngeboteRepository(IDbConnector connector, ISelectQuery query) 
      : base(connector, query)
		{

		}
	}
}
