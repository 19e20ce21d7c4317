/*
 * Builds a one-line tooltip for a document from its name, ID, type and creation date.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Data.Tooltip
{
	public class DokumentToolTipText : IToolTipText
	{
		private readonly IDbConnector connector;

		public DokumentToolTipText(IDbConnector connector)
		{
			this.connector = connector;
		}

		public string GetText(object id)
		{
			var sql = 
$@"
SELECT DISTINCT GBDokument.ID, GBDokument.Dokumenttyp, GBDokument.Name, GBDokument.erzeugt,
CAST((CASE WHEN GBDruckliste.ID IS NOT NULL THEN 0 ELSE 1 END) as bit) ReadOnly,
ROW_NUMBER() OVER(ORDER BY GBDokument.Name, GBDokument.ID) row
FROM GBDokument
LEFT JOIN GBDruckliste on GBDruckliste.#Dokument=GBDokument.ID
WHERE GBDokument.ID={id}";
			using (var table = new DataTable())
			using (var adapter = connector.CreateDataAdapter(sql))
			{
				// Only the first row is formatted; an empty result gives null.
				if (adapter.Fill(table) > 0)
					return GetTextFromRow(table.Rows[0], id);
			}
			return default;
		}

		private string GetTextFromRow(DataRow dataRow, object id)
		{
			string dokumentName = dataRow["Name"].ToString();
			string dokumenttyp = dataRow["Dokumenttyp"].ToString();
			// erzeugt must not be null, since DBNull cannot be cast to DateTime and throws
			// InvalidCastException.
			DateTime erzeugt = (DateTime)dataRow["erzeugt"];

			// ID and type are joined without a separator: name "Plan", ID 42 and type "pdf" give
			// "Plan (42pdf) vom " plus the short date in the current culture.
			return $"{dokumentName} ({id}{dokumenttyp}) vom {erzeugt.ToShortDateString()}";
		}
	}

}
