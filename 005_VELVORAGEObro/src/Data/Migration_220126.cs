/*
 * Registers one migration step that replaces the primary key of GBAuftragAdresse with a new
 * identity ID column.
 */
using System;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    class Migration_220126 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<String, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("A6BF2969-A4B2-440C-A499-427AC5225A70", this.AddIdColumnToGBAuftragAdresse);
        }


        #region General Release Migrations
        private MigrationItem AddIdColumnToGBAuftragAdresse(Guid guid)
        {
            // The current key's name is read from INFORMATION_SCHEMA and dropped through dynamic
            // SQL, since DROP CONSTRAINT needs a literal name. The new IDENTITY column then
            // numbers existing rows and becomes the key, while a UNIQUE constraint still forbids
            // repeating the #Auftrag, #Adresse and #Adresstyp triple.
            return new SQLMigrationItem(guid, "ID Spalte der Tabelle GBAuftragAdresse hinzufügen.", new string[] { @"
DECLARE @pkname varchar(50);

SELECT @pkname=CONSTRAINT_NAME
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS
WHERE TABLE_NAME='GBAuftragAdresse' AND CONSTRAINT_TYPE='PRIMARY KEY';

Exec ('ALTER TABLE GBAuftragAdresse DROP constraint ' + @pkname);

ALTER TABLE GBAuftragAdresse
ADD ID INT IDENTITY PRIMARY KEY;

ALTER TABLE GBAuftragAdresse   
ADD CONSTRAINT UK_Auf_Adr_AdrTyp UNIQUE (#Auftrag,#Adresse,#Adresstyp);
" }, null, null);
        }


        #endregion
    }

}
