/*
 * Copies a DataSet's tables into a new DataSet and stamps that copy with a version number when the
 * stored version differs. The stored version is read from the first row of the Parameter table's
 * Version column and compared as a string with the requested version.
 */
using System;
using System.Data;

namespace VELVORA.Core.Data
{
	public abstract class BaseDataSetMigrator
	{
		public DataSet CloneDataSet(DataSet ds)
		{
			if (ds != null)
			{
				// DataSet.Copy duplicates structure and data, so later changes to the result do
				// not reach the passed set; a null argument is returned as null.
				ds = ds.Copy();
			}
			return ds;
		}

		protected string parameterTableName = "Parameter";
		protected string versionsColumnName = "Version";
		public bool MigrateDataSet(DataSet dataset, int version, DataSet newDataSet)
		{
			string[] copyTables = new string[dataset.Tables.Count];
			int i = 0;
			foreach (DataTable table in dataset.Tables)
			{
				copyTables[i] = table.TableName;
				i++;
			}
			return MigrateDataSet(dataset, version, newDataSet, copyTables);
		}

		public bool MigrateDataSet(DataSet dataset, int version, DataSet newDataSet, string[] copyTables)
		{
			// Migration runs when the Parameter table is missing or empty, its Version value is
			// not a string, or that string differs from version; e.g. stored "3" with version 4
			// migrates, while stored "4" returns false and leaves newDataSet untouched.
			if (!dataset.Tables.Contains(parameterTableName) ||
				dataset.Tables[parameterTableName].Rows.Count == 0 ||
				!(dataset.Tables[parameterTableName].Rows[0][versionsColumnName] is string) ||
				(string)dataset.Tables[parameterTableName].Rows[0][versionsColumnName] != version.ToString())
			{
				//migrate the data
				foreach (string copyTable in copyTables)
				{
					if (copyTable != parameterTableName && dataset.Tables.Contains(copyTable))
					{
						DataTable table = dataset.Tables[copyTable];
						//copy the tables
						if (table != null)
						{
							newDataSet.Merge(table);
						}
					}
				}
				// newDataSet must already hold a Parameter table with a Version column, otherwise
				// the table lookup yields null and NewRow throws; the source's parameter table is
				// never merged, so only this new version row is added to it.
				DataRow row = newDataSet.Tables[parameterTableName].NewRow();
				row[versionsColumnName] = version.ToString();
				newDataSet.Tables[parameterTableName].Rows.Add(row);
				// AcceptChanges marks the merged and added rows as unchanged, so a later adapter
				// update does not treat them as inserts.
				newDataSet.AcceptChanges();
				return true;
			}
			return false;
		}
	}
}
