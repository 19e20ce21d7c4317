/*
 * Decodes HTML entities in the Kostenträger and Auftraggeber columns of a DataTable in place,
 * during construction. Every column is first made writable; then each row's two values are
 * replaced, e.g. "M&amp;Co\r\n" becomes "M&Co".
 */
using System;
using System.Data;
using System.Web;

namespace VELVORA.GEObüro.Data
{
	public class DecodeNachkalkulationsTable
	{
		private readonly DataTable dataTable;

		private string[] columnNames = ["Kostenträger", "Auftraggeber"];

		public DecodeNachkalkulationsTable(DataTable dataTable)
		{
			this.dataTable = dataTable;
			this.DecodeTable();
		}

		private void DecodeTable()
		{
			foreach (DataColumn dataColumn in dataTable.Columns)
			{
				dataColumn.ReadOnly = false;
			}

			foreach (DataRow dataRow in dataTable.Rows)
			{
				foreach (string columnName in columnNames)
				{
					// Both column names must exist in the table, and a DBNull value ends up as an
					// empty string.
					dataRow[columnName] = Decode(dataRow[columnName].ToString());
				}
			}
		}

		private string Decode(string text)
		{
			// Line breaks are stripped after HTML decoding, so encoded newlines such as "&#10;"
			// are removed as well.
			return HttpUtility.HtmlDecode(text).Replace("\r", "").Replace("\n", "");
		}
	}
}
