/*
 * Returns one row per column of GBAuftragUserdaten, read from information_schema, with "Name"
 * showing underscores as spaces and "_column_name" keeping the raw name.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.DAL.Auftragsart;
using System.Collections;
using System.Collections.Generic;

namespace VELVORA.GEObüro.AuftragsartZusätzlicheAuftragsdaten.Dal
{
    public class AuftragsartZusätzlicheAuftragsdatenSelectQuery : ISelectQuery, IAuftragsartSelectQuery
    {
        public int AuftragsartId { get; set; }

        public IEnumerable<object> Parameters => null;
        
        /// <summary>
        /// The escaped LIKE drops every column whose name starts with an underscore.
        /// </summary>
        public string Select => @"
SELECT
	REPLACE(column_name, '_', ' ') AS 'Name',
  column_name AS _column_name
FROM information_schema.columns
WHERE table_name='GBAuftragUserdaten' AND column_name NOT LIKE '\_%' ESCAPE '\';";

        public string TableSelect => null;
    }
}
