/*
 * Registers a single SuchabfrageBearbeitungsstandMigrationItem under a fixed GUID and builds it
 * through a lambda that passes the Guid on.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
  internal class Migration_200703: IMigration
  {
    #region IMigration Members

    public void FillMigrationDictionary( OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary )
    {
      dictionary.Add( "E81DCA21-1E44-426A-B7F3-AC9617D7B469", o => new SuchabfrageBearbeitungsstandMigrationItem( o ) );
    }

    #endregion IMigration Members
  }
}
