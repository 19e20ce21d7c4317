/*
 * Loads and edits the hourly rates of employee groups for one rate record, exposing the rows as a
 * DataTable for binding. Load sets the rate id on the query and reloads the repository; its Loaded
 * handler then marks columns read-only and flags rows. Save and HasChanges delegate to the
 * repository.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Controller
{
    internal class StundensatzController
    {
        public DataTable DataSourceStundensatz { get; private set; }
        DataTableRepository mitarbeiterGruppenModel;
        MitarbeitergruppeStundensatzQuery mitarbeitergruppeStundensatzQuery;

        public StundensatzController(IDbConnector connector)
        {
            mitarbeitergruppeStundensatzQuery = new MitarbeitergruppeStundensatzQuery();
            mitarbeiterGruppenModel = new DataTableRepository(connector, mitarbeitergruppeStundensatzQuery);
            DataSourceStundensatz = mitarbeiterGruppenModel.DataTable;
            // After each load only the "#Mitarbeitergruppe" column is read-only. Rows whose
            // "_Exist" value is boxed false are marked Added so saving inserts them. A row with
            // true or DBNull there is left unchanged.
            mitarbeiterGruppenModel.Loaded += (sender, e) =>
                {
                    foreach (DataColumn column in mitarbeiterGruppenModel.DataTable.Columns)
                    {
                        column.ReadOnly = string.Compare(column.ColumnName, "#Mitarbeitergruppe", true) == 0;
                    }

                    foreach (DataRow row in mitarbeiterGruppenModel.DataTable.Rows)
                    {
                        if (!false.Equals(row["_Exist"]))
                            continue;

                        row.SetAdded();
                    }
                };
        }

        /// <summary>
        /// Writes the same rate id into every row, for example after a new rate record receives its
        /// id and before Save.
        /// </summary>
        public void SetStundensatzId(int id)
        {
            foreach (DataRow row in DataSourceStundensatz.Rows)
            {
                row["#Stundensatz"] = id;
            }
        }

        public void Load(int stundensatzId)
        {
            mitarbeitergruppeStundensatzQuery.Id = stundensatzId;
            mitarbeiterGruppenModel.Load();
        }

        public void Save()
        {
            mitarbeiterGruppenModel.Save();
        }

        public bool HasChanges()
        {
            return mitarbeiterGruppenModel.HasChanges();
        }
    }
}
