/*
 * Loads detail rows through GrenztermineDetailsQuery. Load stores the parent ids on the shared
 * query and then runs the base load, which reads the query's Select.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.VorOrtTermin.DAL
{
    public class GrenztermineDetailsRepository : DataRowItemRepository<GrenztermineDetailsItem, IGrenztermineDetailsItem>
    {
        /// <summary>
        /// Casts the base Query back to the concrete type, so it relies on the constructor having
        /// received a GrenztermineDetailsQuery.
        /// </summary>
        private GrenztermineDetailsQuery GrenztermineDetailsQuery
        {
            get
            {
                return (GrenztermineDetailsQuery)Query;
            }
        }

        public GrenztermineDetailsRepository(IDbConnector connector, GrenztermineDetailsQuery query)
			: base(connector, query)
		{
            LoadWithSchema = false;
        }

        public void Load(int[] vorgangsIds)
        {
            // The ids must be set before base.Load, because the SQL text is built from them when
            // the base load reads Select.
            GrenztermineDetailsQuery.VorgangsIds = vorgangsIds;
            base.Load();
        }

        protected override void InitEvents()
		{
            new VorgangManager(this, row => new Vorgang(row, null));
			base.InitEvents();
		}
	}
}
