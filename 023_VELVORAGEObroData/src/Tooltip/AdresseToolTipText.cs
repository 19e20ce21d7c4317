/*
 * Produces an address tooltip: loads one row by ID with Select and leaves all formatting to the
 * injected function.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.Tooltip
{
	public class AdresseToolTipText : IToolTipText
	{
		private const string adresseSelect = "SELECT gbadresse.*,Anrede as _Anrede, t1.Name Titel,t2.Name Titel2 FROM gbadresse LEFT OUTER JOIN GBTitel t1 ON t1.ID=#Titel LEFT OUTER JOIN GBTitel t2 ON t2.ID=#Titel#Titel2 WHERE gbadresse.id=";
		/// <summary>
		/// The ID is appended directly to Select, so a replacement must end where the ID belongs;
		/// MitarbeiterToolTipText swaps it for a lookup through GBMitarbeiter.
		/// </summary>
		public string Select { get; set; } = adresseSelect;

		private readonly IDbConnector connector;
		private readonly Func<DataRow,string> getAdressTextFromRow;

		public AdresseToolTipText(IDbConnector connector, Func<DataRow, string> getAdressTextFromRow)
		{
			this.getAdressTextFromRow = getAdressTextFromRow;
			this.connector = connector;
		}

		public string GetText(object id)
		{
			var sql = Select + id?.ToString();
			using (var table = new DataTable())
			using (var adapter = connector.CreateDataAdapter(sql))
			{
				// Only the first row is formatted; an empty result gives null.
				if (adapter.Fill(table) > 0)
					return getAdressTextFromRow(table.Rows[0]);
			}
			return default;
		}
	}

}
