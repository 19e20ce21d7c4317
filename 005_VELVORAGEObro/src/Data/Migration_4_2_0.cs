/*
 * Registers a single 4.2.0 step that widens gbauftragsart.Finanzposition and gbkonto.Name to
 * varchar(120). The NOT NULL on Name is written out because ALTER COLUMN replaces the column's
 * whole definition.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_4_2_0 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("DA96450A-930F-4CFA-9732-647A4B51775E", ResizeFinanzposition);
        }

        private MigrationItem ResizeFinanzposition(Guid guid)
        {
            return new SQLMigrationItem(guid, "Finanzpositionsfelder auf 75 Zeichen vergrößern.",
@"
alter table gbauftragsart
alter column Finanzposition varchar(120);

alter table gbkonto
alter column Name varchar(120) NOT NULL;
");
        }
    }
}
