using System.Data;
using VELVORA.GEObüro.Auftrag.Adresse;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    /// <summary>
    /// Finds the tables of the order address data set by their names. Without a data set, or
    /// while a table is missing from it, the table reads as null.
    /// </summary>
    public class AuftragAdresseDataSetHandler
    {
        public DataSet DataSet { get; set; }

        public bool ExistDataSet() => DataSet != null;

        public DataTable MasterDatatable => GetTable(MasterAuftragAdresseRepository.AuftragAdresseTableName);

        public DataTable DetailsDatatable => GetTable(DetailsGBAuftragAdresseRepository.AuftragAdresseDetailsTableName);

        public DataTable AuftragAdresseInfoDatatable => GetTable(AuftragAdresseInfoRepository.AuftragAdresseInfoTableName);

        public DataTable AuftragAdresseGemarkungDatatable => GetTable(GBAuftragAdresseGemarkungRepository.AuftragAdresseGemarkungTableName);

        public DataTable AuftragAdresseHauptauftragDatatable => GetTable(GBAuftragAdresseFilteredByHauptauftragRepository.AuftragAdresseHauptauftragTableName);

        private DataTable GetTable(string name)
        {
            return DataSet != null && DataSet.Tables.Contains(name) ? DataSet.Tables[name] : null;
        }
    }
}
