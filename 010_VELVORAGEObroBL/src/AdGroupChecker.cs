/*
 * Decides whether the current Windows process user may continue, using a group name read from the
 * GBParameter row named by SettingsName. IsUserMemberOfGroup reads that value first and only then
 * asks Windows about membership.
 */
using System.Security.Principal;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.BL
{
    public class AdGroupChecker
    {
        private readonly IDbConnector dbConnector;

        public AdGroupChecker(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        public static readonly string SettingsName = "AD-Gruppe";

        public bool IsUserMemberOfGroup()
        {
            var group = GetGroupFromDb();
            if (string.IsNullOrEmpty(group))
            {
                // With no group configured, every user passes.
                return true;
            }
            return IsUserMemberOf(group);
        }

        private bool IsUserMemberOf(string @group)
        {
            // Checks the group against the identity of the current Windows process user.
            using (var wIdentity = WindowsIdentity.GetCurrent())
            {
                var principal = new WindowsPrincipal(wIdentity);
                // The group name is matched by Windows role rules against the groups of the
                // process token.
                return principal.IsInRole(@group);
            }
        }

        private string GetGroupFromDb()
        {
            var sql = @"
SELECT Wert
FROM GBParameter
WHERE Name='" + SettingsName + @"';
";
            return dbConnector.ExecuteScalar<string>(sql);
        }
    }
}
