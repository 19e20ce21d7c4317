/*
 * Registers one step that creates GBManagementCockpit, storing a name and XML data per row. The
 * step has no existence check, so the table must not exist yet.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_ManagementCockpit: IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("D5E16D99-36A7-4ADD-A5D8-71460A2604D7", CreateTable);
        }

        /// <summary>
        /// ID is an identity primary key. Guid defaults to newID(), so inserts that omit it still
        /// get a unique value.
        /// </summary>
        private MigrationItem CreateTable(Guid guid)
        {
            return new SQLMigrationItem(
                guid,
                "ManagementCockpit Tabelle anlegen.",
                new[]
                {
@"
CREATE TABLE dbo.GBManagementCockpit(
	ID int not null IDENTITY PRIMARY KEY,
	Name varchar(100),
	XmlDaten XML,
	Guid uniqueidentifier NOT NULL DEFAULT newID()
);"
                },
                null,
                null);
        }
    }
}
