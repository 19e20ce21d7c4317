/*
 * Builds the SELECT that reads the GBMessage rows visible to one user on the current host, newest
 * first. Four conditions are joined with OR: Taskbar messages, messages for this host and user,
 * shared messages with no host but with both a recipient and a sender user, and messages for this
 * host with no user. The host name is read again each time Select is used, and its single quotes
 * are doubled before it is embedded in the SQL. Parameters is null because every value is written
 * into the SQL text.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Models
{
    public class ProcessMessageQuery : ISelectQuery
    {
        private readonly int userId;

        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                string taskbarWhere = GetTaskbarWhere();

                string hostWhere = GetHostWhere();

                string teilenWhere = GetTeilenWhere();

                string gbconnectWithoutLoginWhere = GetGBConnectWithoutLoginWhere();

                // Each condition is already wrapped in parentheses, so joining them with OR keeps
                // each one intact.
                string where = JoinWhere(taskbarWhere, hostWhere, teilenWhere, gbconnectWithoutLoginWhere);

                string sql = GetSelect(where);

                return sql;
            }
        }

        private string GetSelect(string where)
        {
            var sqlSelect = @"
SELECT *
FROM GBMessage WITH (NOLOCK) 
" + where + @"
ORDER BY Datum DESC;
";
            return sqlSelect;
        }

        private string JoinWhere(params string[] where)
        {
            var hostWhere = string.Join(" OR ", where);
            return "WHERE " + hostWhere;
        }

        private string GetTeilenWhere()
        {
            return "(Host IS NULL AND #Benutzer IS NOT NULL AND #Benutzer#Sender IS NOT NULL)";
        }

        private string GetHostWhere()
        {
            var host = ProcessMessage.GetCurrentHostName()?.Replace("'", "''");
            return $@"(Host = '{host}' AND #Benutzer={userId})";
        }

        private string GetGBConnectWithoutLoginWhere()
        {
            var host = ProcessMessage.GetCurrentHostName()?.Replace("'", "''");
            return $@"(Host = '{host}' AND #Benutzer IS NULL)";
        }

        private string GetTaskbarWhere()
        {
            // Daten is converted to varchar(max) so its content can be compared with a string
            // literal.
            return "(Convert(varchar(max), Daten)='Taskbar')";
        }

        public string TableSelect => "SELECT * FROM GBMessage";

        public ProcessMessageQuery(int userId)
        {
            this.userId = userId;
        }
    }
}
