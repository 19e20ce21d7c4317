/*
 * Deletes every Auftrag matched by the injected Auftragsfilter, together with its addresses, when
 * the delete rights and the BSGRUND licence module allow it. Otherwise the user is told the
 * permission is missing. Matching IDs are loaded into a DataTable ordered by #Auftrag#Hauptauftrag
 * descending. Each one is passed to GBControl.DelObjekt.Delete inside its own transaction.
 * Successful deletions are counted and logged, and the user is informed once at the end if at
 * least one succeeded.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using NLog;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Auftragsliste
{
    internal class AuftragsfilterAufträgeUndAdressenLöschen
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDbConnector connector;
        private readonly IAuftragsfilterChangePermission permission;
        private readonly IAuftragsfilterUserCommunication kommunkation;
        private readonly IQueryWhere filter;

        public AuftragsfilterAufträgeUndAdressenLöschen(IDbConnector connector,
                                                        IAuftragsfilterChangePermission permission,
                                                        IAuftragsfilterUserCommunication kommunkation,
                                                        IQueryWhere filter)
        {
            this.connector = connector;
            this.permission = permission;
            this.kommunkation = kommunkation;
            this.filter = filter;
        }

        public void LöscheAlleAufträgeUndDerenAdressenImAuftragsfilter()
        {
            // The permission query runs even when the licence module is missing, because it is
            // evaluated before the combined condition.
            var delete = permission.IsLöschenErlaubt();
            if (GEObüroMain.LizenzManager.Module.BSGRUND && delete)
            {
                LöscheAufträgeUndDerenAdressen();
                return;
            }

            kommunkation.UserInfoMissingPermission();
        }

        private void LöscheAufträgeUndDerenAdressen()
        {
            var table = GetAufträgeFromAuftragsfilterDataTable();
            int deletedCount = 0;
            foreach (DataRow r in table.Rows)
            {
                // One transaction per Auftrag: a failed deletion is rolled back on its own, while
                // earlier successful ones stay committed.
                connector.BeginTransaction();
                int id = (int)r["ID"];
                bool objektDeleted = GBControl.DelObjekt.Delete("Auftrag", id, connector);
                if (objektDeleted)
                {
                    connector.CommitTransaction();
                }
                else
                {
                    connector.RollbackTransaction();
                }

                if (objektDeleted)
                {
                    deletedCount++;
                    LogDelete(id);
                }
            }

            // When nothing was deleted, for example with an empty filter result or every Delete
            // returning false, no message is shown.
            if (deletedCount > 0)
            {
                kommunkation.UserInfoAufträgeAdressenGelöscht();
            }
        }

        private void LogDelete(int auftragId)
        {
            string logMessage = $"gelöscht: GBAuftrag ID {auftragId}";
            Logger.Info(logMessage);
        }

        private DataTable GetAufträgeFromAuftragsfilterDataTable()
        {
            var table = new DataTable();

            // The filter's where clause is spliced into the SQL text. The descending sort fixes
            // the order in which the loop deletes.
            var query = VELVORA.GEObüro.Data.Queries.GBAuftrag.GetNummernFor(filter.GetWhere()) + " order by #Auftrag#Hauptauftrag desc";
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(query))
            {
                adapter.Fill(table);
                return table;
            }
        }
    }
}
