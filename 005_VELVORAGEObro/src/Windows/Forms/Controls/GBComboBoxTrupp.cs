/*
 * Looks up the employee IDs that belong to the selected team.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using VELVORA.GEObüro.Data.OleDb;
	using System.Collections.Generic;
	using System.Data.OleDb;
	using System.Linq;

	public class GBComboBoxTrupp : GBComboBox
	{
		/// <summary>
		/// Returns an empty array when nothing is selected. Otherwise it lists members who are not
		/// yet blocked and are past Firmeneintritt, both compared with the current time in Central
		/// European Standard Time, ordered by _Sortierung. OleDb binds the ? by position, so the
		/// parameter name does not matter.
		/// </summary>
		public int[] GetMitarbeiterIDs()
		{
			string empty = "" + base.SelectedValue;
			List<int> list = new List<int>();
			if (empty.Length > 0)
			{
				string cmdText = "select #Mitarbeiter from GBTruppMitarbeiter join GBMitarbeiter on GBMitarbeiter.ID=GBTruppMitarbeiter.#Mitarbeiter where (gesperrt>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') or gesperrt is null) and CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')>Firmeneintritt and #Trupp=? order by _Sortierung";
				OleDbCommand oleDbCommand = VELVORA.Core.Data.DbConnectorExtension.CreateCommand(GBDB.Instance, cmdText);
				oleDbCommand.Parameters.AddWithValue("@Trupp", base.SelectedValue);
				using (OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader())
				{
					while (oleDbDataReader.Read())
					{
						list.Add(oleDbDataReader.GetInt32(0));
					}
				}
			}
			return list.ToArray();
		}
	}
}
