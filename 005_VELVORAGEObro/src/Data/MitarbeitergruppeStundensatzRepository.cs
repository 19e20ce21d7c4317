/*
 * Repository for employee-group hourly rates that reads through MitarbeitergruppeStundensatzQuery,
 * with schema loading turned off.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Data
{
    public class MitarbeitergruppeStundensatzRepository : DataRowItemRepository<MitarbeitergruppeStundensatz, MitarbeitergruppeStundensatz>
    {
        #region Constructors
        public MitarbeitergruppeStundensatzRepository(IDbConnector connector) : base(connector, new MitarbeitergruppeStundensatzQuery())
        {
            LoadWithSchema = false;
        }

        #endregion
    }
}
