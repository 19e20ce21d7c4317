/*
 * Deletes every order matched by the current order filter through GBControl.DelObjekt. The entry
 * point needs the BSGRUND licence module and delete rights on orders and addresses; otherwise the
 * user is told a permission is missing. The IDs come from one query sorted by
 * #Auftrag#Hauptauftrag descending. Each order is then deleted in its own transaction, committed
 * on success and rolled back on failure, so a failing order does not undo earlier ones. Each
 * success is logged, and the user gets a message only if at least one order was deleted.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using 		VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.Queries;
using 		VELVORA.GEObüro.Windows.Forms;
using 		VELVORA.GEObüro.Windows.Forms.Controls;
using NLog;
using System.Data;

namespace VELVORA.GEObüro.Auftragsliste
{
    internal class AuftragsfilterAufträgeUndAdressenLöschen
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IDbConnector connector;
        private readonly IAuftragsfilterChangePermission permission;
        private readonly IAuftragsfilterUserCommunication kommunkation;
        private readonly IQueryWhere filter;

        public AuftragsfilterAufträgeUndAdressenLöschen(IDbConnector connector, IAuftragsfilterChangePermission permission, IAuftragsfilterUserCommunication kommunkation, IQueryWhere filter)
        {
            this.connector = connector;
            this.permission = permission;
            this.kommunkation = kommunkation;
            this.filter = filter;
        }

        public void LöscheAlleAufträgeUndDerenAdressenImAuftragsfilter()
        {
            // The permission is read before the licence check, so it is queried even when the
            // module is missing.
            bool auftragdstammdatenSindLöschbar = permission.IsLöschenErlaubt();
            if (GEObüroMain.LizenzManager.Module.BSGRUND && auftragdstammdatenSindLöschbar)
            {
                LöscheAufträgeUndDerenAdressen();
            }
            else
            {
                kommunkation.UserInfoMissingPermission();
            }
        }

        private void LöscheAufträgeUndDerenAdressen()
        {
            var result = GetAufträgeFromAuftragsfilterDataTable();
            int counter = 0;
            foreach (DataRow row in result.Rows)
            {
                connector.BeginTransaction();
                // The cast needs ID to come back as an int; any other type throws and stops the
                // loop after the commits already made.
                var id = (int)row["ID"];
                bool deleteResult = GBControl.DelObjekt.Delete("Auftrag", id);
                if (deleteResult)
                {
                    connector.CommitTransaction();
                }
                else
                {
                    connector.RollbackTransaction();
                }
                // Counting and logging happen after the transaction is closed, so a logged ID has
                // already been committed.
                if (deleteResult)
                {
                    counter++;
                    LogDelete(id);
                }

            }
            // Zero deletions, from an empty filter result or all failures, gives no message at
            // all.
            if (counter > 0)
            {
                kommunkation.UserInfoAufträgeAdressenGelöscht();
            }
        }

        private void LogDelete(int auftragId)
        {
            string s = $"gelöscht: GBAuftrag ID {auftragId}";
            Logger.Info(s);
        }

        private DataTable GetAufträgeFromAuftragsfilterDataTable()
        {
            var table = new DataTable();
            // The filter's WHERE text is put into the SQL string as it is. The added sort decides
            // the order in which the deletes run.
            var sqlString = GBAuftrag.GetNummernFor(filter.GetWhere()) +
                            " order by #Auftrag#Hauptauftrag desc";
            using (var adapter = connector.CreateDataAdapter(sqlString))
            {
                adapter.Fill(table);
                return table;
            }
        }
    }
}
