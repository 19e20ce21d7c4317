/*
 * Supplies a table description whose query returns all columns and rows of one database view,
 * unchanged.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class FehlendeTagebücher : TableManagementDescription
    {
        private const string select = @"
SELECT *
FROM view_mmc_Fehlende_Tagebücher
";

        public FehlendeTagebücher(IDataContext dataContext) : base(dataContext)
        {
            SqlSource = select;
            Execute = "Tagebuch";
        }
    }
}
