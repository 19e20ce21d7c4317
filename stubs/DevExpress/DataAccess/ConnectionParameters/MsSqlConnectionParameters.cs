// Stand-in for DevExpress (DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.DataAccess.ConnectionParameters;

public class MsSqlConnectionParameters : DataConnectionParametersBase {
    public MsSqlConnectionParameters(string serverName, string databaseName, string userName, string password, MsSqlAuthorizationType authorizationType, DefaultBoolean encrypt, DefaultBoolean trustServerCertificate) {
        ServerName = serverName; DatabaseName = databaseName; UserName = userName; Password = password; AuthorizationType = authorizationType; Encrypt = encrypt; TrustServerCertificate = trustServerCertificate;
    }
    public string ServerName { get; set; }
    public string DatabaseName { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public MsSqlAuthorizationType AuthorizationType { get; set; }
    public DefaultBoolean Encrypt { get; set; }
    public DefaultBoolean TrustServerCertificate { get; set; }
}
