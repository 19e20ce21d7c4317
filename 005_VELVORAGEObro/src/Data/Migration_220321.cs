/*
 * Registers one data migration that sets the Umsatzsteuer value of a single article to 0.
 */
using System;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    class Migration_220321 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<String, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("CA3C34DB-6F90-41F2-B880-C2B6BDE9FD3A", this.ArtikelUmsatzsteuerfreiMachen);
        }


        #region General Release Migrations
        private MigrationItem ArtikelUmsatzsteuerfreiMachen(Guid guid)
        {
            // The UPDATE matches by the Guid column, so only rows carrying that Guid change; if
            // none match, nothing is updated and no error is raised.
            return new SQLMigrationItem(guid, "HE2202: Artikel 71162 umsatzsteuerfrei machen", new string[] { "UPDATE GBArtikelstamm SET Umsatzsteuer = 0 where Guid = '3538BE34-CD60-4708-AC86-2C52F8E570B2'" }, null, null);
        }
        #endregion
    }
}
