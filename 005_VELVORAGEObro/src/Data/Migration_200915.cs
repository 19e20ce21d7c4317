/*
 * Adds two bit columns, each with a default, so that tables which already contain rows accept the
 * NOT NULL columns.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
  internal class Migration_200915 : IMigration
  {
    #region IMigration Members

    public void FillMigrationDictionary( OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary )
    {
      dictionary.Add( "FB021360-1E30-424C-B44F-69AB8973CB38", AddKontoNichtAnDatevÜbergeben );
      dictionary.Add( "80C95B31-346B-4278-9D78-2A7BCC35CECE", AddAktivToDruckliste );
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem AddKontoNichtAnDatevÜbergeben(Guid guid) {
      // Each existing account gets 0 in the new column.
      return new Data.OleDb.SQLMigrationItem(guid, "\"Nicht an Datev übergeben\" in GBKonto hinzufügen",
        @"
ALTER TABLE GBKonto add Nicht_an_DATEV_übergeben bit not null default(0)"
        );
    }

    private MigrationItem AddAktivToDruckliste(Guid guid) {
      // With a default of 1, existing and newly inserted GBDruckliste rows count as active unless
      // a value is given.
      return new Data.OleDb.SQLMigrationItem(guid, "Aktiv zu Druckliste hinzufügen",
        @"
ALTER TABLE GBDruckliste
add Aktiv bit not null default(1);
"
        );
    }
    #endregion Members
  }
}
