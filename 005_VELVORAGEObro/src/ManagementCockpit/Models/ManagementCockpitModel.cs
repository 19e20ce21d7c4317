/*
 * Exposes the rows of the DataSet's first table as Dashboard objects, and adds and deletes rows in
 * that table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class ManagementCockpitModel
    {
        readonly DataSet dataSet;
        readonly Action loadDataSet;

        public ManagementCockpitModel(DataSet dataSet, Action loadDataSet)
        {
            this.loadDataSet = loadDataSet;
            this.dataSet = dataSet;
        }

        public IEnumerable<IDashboard> GetDashboards()
        {
            // The reload runs each time the sequence is enumerated, not when GetDashboards is
            // called.
            loadDataSet();
            foreach (DataRow item in dataSet.Tables[0].Rows)
            {                         
                if (item.RowState != DataRowState.Detached && item.RowState != DataRowState.Deleted)
                    yield return new Dashboard(item);
            }
        }

        public IDashboard Create(Guid guid)
        {
            DataRow newRow = dataSet.Tables[0].NewRow();
            newRow["Guid"] = guid;
            dataSet.Tables[0].Rows.Add(newRow);
            return new Dashboard(newRow);
        }

        public void Delete(IDashboard dashboard)
        {
           // The dashboard's ID must match a row, or indexing [0] throws; an unsaved dashboard
           // reports ID -1.
           dataSet.Tables[0].Select("ID=" + dashboard.ID.ToString())[0].Delete();
        }
    }
}
