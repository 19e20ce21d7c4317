/*
 * Registers three changes, each keyed by a GUID: two schema changes on GBVorgangsart and
 * GBDokument, and one new GBVorgangsart row built from GBVorgangsart query helpers.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
  internal class Migration_200206 : IMigration
  {
    #region IMigration Members

    public void FillMigrationDictionary( OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary )
    {
      dictionary.Add( "7C1F44DB-59BF-4BA4-88A9-B0B294AF0BD2", VorgangsartVorOrtTerminNotNull );
      dictionary.Add( "344DF98F-45A3-4ECF-A8FF-184ED5CC45BA", AddDruckVorgangsart );
      dictionary.Add( "E743D77E-FB76-4D30-A1DE-4F8AE4BAF756", AddDokumentInfoLink );
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem VorgangsartVorOrtTerminNotNull( Guid guid )
    {
      // The UPDATE must come first, because ALTER COLUMN to NOT NULL fails while any row still
      // holds NULL.
      return new SQLMigrationItem( guid, "Wert NULL bei Vor Ort Termin von Vorgangsarten nicht zulassen.",
@"
update gbvorgangsart set VorOrtTermin=0 where VorOrtTermin is null;
alter table gbvorgangsart alter column VorOrtTermin bit not null"
        );
    }

    private MigrationItem AddDruckVorgangsart( Guid guid )
    {
      // The three statements are passed in this order, and the same id 10004 goes to both Move and
      // Insert, so the two must be changed together.
      return new SQLMigrationItem( guid, "Vorgangsart für Druckergebnisse hinzufügen.",
        GBVorgangsart.Move( 10004 ),
        GBVorgangsart.Insert( 10004, "XDRU", "Druckergebnis" ),
        GBVorgangsart.Reseed() );
    }

    private MigrationItem AddDokumentInfoLink( Guid guid )
    {
      // The new column is nullable, so existing documents keep NULL, and the named constraint
      // limits any value to an existing GBDokumentInfo ID.
      return new SQLMigrationItem( guid, "DokumentInfos können nun einen Ursprung definieren.",
@"
ALTER TABLE GBDokument
ADD #DokumentInfo#Original INT NULL
CONSTRAINT GBDokument_Link_Id
REFERENCES GBDokumentInfo(ID);"
        );
    }
    #endregion Members
  }
}
