/*
 * Points dashboards at the application's SQL Server database and makes their SQL data sources
 * match a list of management descriptions, each carrying a name and an SQL text. Either
 * constructor turns off custom query validation and hooks the viewer's or designer's connection
 * and load events. On load, each description is looked up by name among the dashboard's data
 * sources, and a matching SQL source has its queries replaced by the description's SQL. The
 * designer also creates a source for each description that has none, while the viewer leaves
 * missing sources absent.
 */
using DevExpress.DashboardCommon;
using DevExpress.DashboardWin;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.Utils;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ManagementCockpit.Models;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DashboardDataSources
    {
        private readonly Func<IEnumerable<IManagementDescription>> getManagementDescription;

        public DashboardDataSources(DashboardViewer dashboardViewer, Func<IEnumerable<IManagementDescription>> getManagementDescription)
        {
            this.getManagementDescription = getManagementDescription;

            AllowCustomSqlCommands(dashboardViewer);

            dashboardViewer.ConfigureDataConnection += DashboardViewer_ConfigureDataConnection;
            dashboardViewer.DashboardLoaded += DashboardViewer_DashboardLoaded;
        }
        public DashboardDataSources(DashboardDesigner dashboardDesigner, Func<IEnumerable<IManagementDescription>> getManagementDescription)
        {
            this.getManagementDescription = getManagementDescription;

            AllowCustomSqlCommands(dashboardDesigner);

            dashboardDesigner.ConfigureDataConnection += DashboardViewer_ConfigureDataConnection;
            dashboardDesigner.DashboardLoaded += DashboardDesigner_DashboardLoaded;
        }
        private void DashboardDesigner_DashboardLoaded(object sender, DashboardLoadedEventArgs e)
        {
            var dataSources = e.Dashboard.DataSources;
            // One parameters instance is shared by all sources created during this load. The
            // ConfigureDataConnection handler supplies the SQL Server parameters when connections
            // are configured.
            var cp = new CustomStringConnectionParameters();
            Func<IManagementDescription, DashboardSqlDataSource> onCreateDataSource = (item) =>
            {
                // Component names drop spaces, so "Open Items" becomes "OpenItems", while the data
                // source and its single query keep the full name.
                var dsds = new DashboardSqlDataSource(item.Name, cp){ComponentName = item.Name.Replace(" ","")};
                var cq = new CustomSqlQuery(item.Name, item.Sql);
                dsds.Queries.Add(cq);
                return dsds;
            };
            VerifiziereDataSources(dataSources, ReplaceQueryFromItem, onCreateDataSource);
        }
        private void AllowCustomSqlCommands(DashboardViewer dashboardViewer)
        {
            // This flag is static, so turning it off affects every SqlDataSource in the process.
            // The handler below accepts every custom query the viewer asks about.
            SqlDataSource.DisableCustomQueryValidation = true;
            dashboardViewer.ValidateCustomSqlQuery += (_, e) => e.Valid = true;
        }
        private void AllowCustomSqlCommands(DashboardDesigner dashboardDesigner)
        {
            SqlDataSource.DisableCustomQueryValidation = true;
            dashboardDesigner.ValidateCustomSqlQuery += (_, e) => e.Valid = true;
        }
        private void DashboardViewer_DashboardLoaded(object sender, DashboardLoadedEventArgs e)
        {
            var dataSources = e.Dashboard.DataSources;
            // Passing no factory means the viewer only updates sources the dashboard already
            // contains.
            VerifiziereDataSources(dataSources, ReplaceQueryFromItem, null);
        }
        private MsSqlConnectionParameters GetConnectionParameter()
        {
            // The parameters are rebuilt from the current connection string on every request.
            // WindowsAuth selects Windows authentication; otherwise a SQL Server login uses the
            // parsed user name and password.
            var parameters = new ConnectionStringParameter(GBDB.Connection.ConnectionString);
            return new MsSqlConnectionParameters(parameters.Server, parameters.DataBaseName, parameters.UserName, parameters.Password, parameters.WindowsAuth ? MsSqlAuthorizationType.Windows : MsSqlAuthorizationType.SqlServer, DefaultBoolean.False, DefaultBoolean.True);
        }
        private void DashboardViewer_ConfigureDataConnection(object sender, DashboardConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = GetConnectionParameter();
        }
        private void ReplaceQueryFromItem(IManagementDescription item, DevExpress.DashboardCommon.DashboardSqlDataSource dsds)
        {
            // Clearing first leaves exactly one query per matched source, named after the
            // description, even if the stored dashboard held several.
            dsds.Queries.Clear();
            var cq = new CustomSqlQuery(item.Name, item.Sql);
            dsds.Queries.Add(cq);
        }

        private void VerifiziereDataSources(DataSourceCollection targetDataSources, Action<IManagementDescription, DashboardSqlDataSource> onExistingDataSource, Func<IManagementDescription, DashboardSqlDataSource> onCreateDataSource)
        {
            // The descriptions are fetched anew on each load. A source found under the name but
            // not of type DashboardSqlDataSource counts as missing, so the designer adds a new
            // source beside it.
            foreach (var item in getManagementDescription.Invoke())
            {
                var dataSource = targetDataSources[item.Name] as DashboardSqlDataSource;
                if (dataSource != null)
                    onExistingDataSource(item, dataSource);
                else if(onCreateDataSource != null)
                {
                    var dsds = onCreateDataSource.Invoke(item);
                    targetDataSources.Add(dsds);
                }
            }
        }
    }
}
