/*
 * Registers six changes keyed by GUIDs: an income account and article update, a bank-code import
 * item, a guarded index on GBVorgang.Datum, and three steps that create and then extend
 * GBKostatWeb. The GBKostatWeb steps are added in sequence because the later two alter the table
 * the first one creates.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data {
  internal class Migration_201116 : IMigration {
    #region IMigration Members

    public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary) {
      dictionary.Add("7680EAF5-DC47-4DC3-9713-CFE27FA08987", LageplanAusblenden);
      dictionary.Add("8A253AA9-3505-466E-B078-AAF399902594", ImportBlz);
      dictionary.Add("DB600899-7CBA-418D-A836-4A85ECF1ABED", CreateGBVorgangDatumIndex);
      dictionary.Add("65E7A4D8-F14F-48CD-BFF3-E8A7858FD3C7", CreateTableGBKostatWeb);
      dictionary.Add("0AA588B3-9990-4D54-BC1B-CCB7B16C83FE", AddWebIdColumnToGBKostatWeb);
      dictionary.Add("58356CBE-FEA3-4D23-AA57-E39C43817577", AddSendeDatumColumnToGBKostatWeb);
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem ImportBlz(Guid guid) {
      return new ImportBlzItem(guid);
    }

    private MigrationItem CreateGBVorgangDatumIndex(Guid guid) {
      return new Data.OleDb.SQLMigrationItem(guid, "Index für Datum in GBVorgang erstellen.",
        @"
If IndexProperty(Object_Id('GBVorgang'), 'GBVorgang_Datum_idx', 'IndexID') Is Null
BEGIN
	CREATE NONCLUSTERED INDEX GBVorgang_Datum_idx
	ON [dbo].[GBVorgang] ([Datum])
	INCLUDE ([ID],[#Vorgangsart]);
END
"
        );
    }

    private MigrationItem CreateTableGBKostatWeb(Guid guid) {
      return new Data.OleDb.SQLMigrationItem(guid, "GBKostatWeb erzeugen",
        @"
CREATE TABLE dbo.GBKostatWeb(
	ID int not null IDENTITY PRIMARY KEY,
	Datum Smalldatetime NOT NULL,
	Daten nvarchar(MAX) NOT NULL,
	Fehler varchar(500),
	#Benutzer int REFERENCES GBBenutzer(ID) NOT NULL,
	#Rechnungsdaten int REFERENCES GBRechnungsdaten(ID) NOT NULL
);
"
        );
    }

    private MigrationItem AddWebIdColumnToGBKostatWeb(Guid guid) {
      // Two statements: add WebId, then widen Fehler from varchar(500) to nvarchar(max).
      return new Data.OleDb.SQLMigrationItem(guid, "WebId hinzufügen",
        @"
ALTER TABLE dbo.GBKostatWeb
ADD WebId int;
", @"
ALTER TABLE dbo.GBKostatWeb
ALTER COLUMN Fehler nvarchar(max);
"
        );
    }

    private MigrationItem AddSendeDatumColumnToGBKostatWeb(Guid guid) {
      return new Data.OleDb.SQLMigrationItem(guid, "'gesendet am' Spalte hinzufügen",
        @"
ALTER TABLE dbo.GBKostatWeb
ADD Gesendet_am DateTime;
"
      );
    }

    private MigrationItem LageplanAusblenden(Guid guid) {
      return new Data.OleDb.SQLMigrationItem(guid, "NW2010: alten Lageplan ausblenden",
        @"
IF EXISTS (SELECT ID FROM GBRechnungsmodul WHERE _Klassenname ='VELVORA.GEObüro.Abrechnungsmodule.NW20_1.NW20_1Abrechnungsmodul') 
BEGIN
INSERT INTO GBErlöskonto (Guid, Name, Buchungsart, Ausblenden)
Values ('D40C5B46-530C-4376-83A5-9F2840675A4A', 'Amtlicher Lageplan (alt)', 1, 1)
END",
      @"
UPDATE GBArtikelstamm SET [#Erlöskonto]='D40C5B46-530C-4376-83A5-9F2840675A4A' where guid='B6560F49-970B-4C9A-9F1C-02F80B5FF90B'"
        );
    }

    #endregion Members
  }
}
