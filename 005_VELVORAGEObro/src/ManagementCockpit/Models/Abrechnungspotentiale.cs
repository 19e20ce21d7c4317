/*
 * Builds a management table description whose SQL source stacks the rows of view_mmc_Nebenkosten
 * and view_mmc_Stunden with UNION ALL, and whose Execute value is a localized label from
 * ml.ml_string.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	public class Abrechnungspotentiale : TableManagementDescription
	{
		const string select = @"
	select * from view_mmc_Nebenkosten
	union all
	select * from view_mmc_Stunden
";
		public Abrechnungspotentiale(IDataContext dataContext) : base(dataContext)
		{
			this.SqlSource = string.Format(select, 
				ml.ml_string(33, "Nebenkosten"), 
				ml.ml_string(153, "Stunden"), 
				ml.ml_string(12307, "Kein Auftrag vorhanden."));

			this.Execute = ml.ml_string(4434, "nicht abgerechnete Stunden älter als n Monate");
		}
	}
}
