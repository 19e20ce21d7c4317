/*
 * Registers six changes keyed by GUIDs: X-Rechnung address columns, a new GBVorgangsart row, a
 * user confirmation step, a FileStream performance rework of document views and functions, a
 * DruckDokumenteEinlagernMigrationItem, and a second recreation of the two document views. The
 * confirmation is registered just before the performance step it announces. The view and function
 * SQL comes from GBDokumentInfo helpers.
 */
using System;

namespace VELVORA.GEObüro.Data {
  using VELVORA.Core.Collections.Generic;
  using VELVORA.Core.Data;

  using Queries;

  internal class Migration_201121: IMigration {
    #region IMigration Members

    public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary) {
      dictionary.Add("31134ED8-7709-4932-9559-46B986DBDEEB", this.XRechnungAdressFelderAnlegen);
      dictionary.Add("F8533486-9453-4023-ACC8-F3DF2A12E310", this.AddXRechnungVorgangsart);
      dictionary.Add("3C2B4D19-0A1C-42EC-A89D-5CD54C7151FC", this.AskForMigration);
      dictionary.Add("E7098465-723C-4302-8547-9FC098F8E22B", AddFileStreamPerformance);
      dictionary.Add("A47421D2-8A95-4B02-AC08-A157CDD9DEA7", guid => new DruckDokumenteEinlagernMigrationItem(guid));
      dictionary.Add("3A886DF8-CDBB-46C5-A17C-10DAE5DC13CF", RecreateDokumentViews);
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem RecreateDokumentViews(Guid guid) {
      // Drops both views before creating them again, so the create statements do not collide with
      // existing objects of the same name.
      return new Data.OleDb.SQLMigrationItem(guid, "Dokumentviews optimieren.",
        GBDokumentInfo.DropDokumentIdsWhereFsDatenExistView(),
        GBDokumentInfo.DropDokumentInfoIdsWhereFsDatenExistView(),
        GBDokumentInfo.CreateDokumentIdsWhereFsDatenExistView(),
        GBDokumentInfo.CreateDokumentInfoIdsWhereFsDatenExistView()
        );
    }

    private MigrationItem AddFileStreamPerformance(Guid guid) {
      // Order matters: both views and both functions are dropped first, then Add_Exist_FsDaten
      // runs, then the views are created. The functions are created by putting "CREATE " in front
      // of the helper text, and the trigger helper runs last.
      return new Data.OleDb.SQLMigrationItem(guid, "Performanceverbesserung bei Dokumentabfragen.",
        GBDokumentInfo.DropDokumentIdsWhereFsDatenExistView(),
        GBDokumentInfo.DropDokumentInfoIdsWhereFsDatenExistView(),
        GBDokumentInfo.DropFunctionDokumentIdsWhereFsDatenExist(),
        GBDokumentInfo.DropFunctionDokumentInfoIdsWhereFsDatenExist(),
        GBDokumentInfo.Add_Exist_FsDaten(),
        GBDokumentInfo.CreateDokumentIdsWhereFsDatenExistView(),
        GBDokumentInfo.CreateDokumentInfoIdsWhereFsDatenExistView(),
        "CREATE " + GBDokumentInfo.FunctionDokumentIdsWhereFsDatenExist(),
        "CREATE " + GBDokumentInfo.FunctionDokumentInfoIdsWhereFsDatenExist(),
        GBDokumentInfo.ExecuteTriggerForAllRows()
         );
    }

    private MigrationItem AddXRechnungVorgangsart(Guid guid) {
      // Same Move, Insert, Reseed sequence as the print-result type, with id 10005 passed to both
      // Move and Insert.
      return new Data.OleDb.SQLMigrationItem(guid, "Vorgangsart X-Rechnung hinzufügen.",
        GBVorgangsart.Move(10005),
        GBVorgangsart.Insert(10005, "XREC", "X-Rechnung"),
        GBVorgangsart.Reseed());
    }

    private MigrationItem XRechnungAdressFelderAnlegen(Guid guid) {
      return new Data.OleDb.SQLMigrationItem(guid, "Adress-Felder für X-Rechnung anlegen.",
@"
ALTER TABLE GBAdresse
Add LeitwegId nvarchar(22) NULL,
GlobaleNummer nvarchar(22) NULL,
UstIdNr nvarchar(22) NULL,
Steuernummer varchar(11) NULL,
XRechnungAusgabeFormat int NULL,
Zahlungsart int NULL,
SkontoProzent float NULL,
SkontoTage int NULL,
Zahlungsbedingungen nvarchar(255) NULL"        );
    }

    private MigrationItem AskForMigration(Guid guid) {
      // The message tells the user that answering "Nein" stops the migration at this point; the
      // text joins its first sentence to the rest with a non-breaking space.
      return new ConfirmationMigrationItem(guid, "Nutzerbestätigung: Performance-Verbesserung", @"Es wird nun eine Migration zur Performance-Verbesserung durchgeführt." + "\u00A0" + @"
Die Migrationsdauer kann je nach Datenbankgröße ca. 30 min in Anspruch nehmen.

Soll dieser Migrationsschritt jetzt durchgeführt werden?

Bei 'Nein' wird die Migration hier abgebrochen.
Sie haben dann die Möglichkeit wieder auf die vorherige GEObüro-Version zu wechseln,
in dem Sie Ihr zuvor erstelltes Backup wieder einspielen oder die entsprechende
GEObüro-Setup Version installieren.");
    }

    #endregion Members
  }
}
