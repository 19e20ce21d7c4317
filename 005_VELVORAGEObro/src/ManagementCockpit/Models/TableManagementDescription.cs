using VELVORA.GEObüro;
using System.Data;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Beschreibt ein Element im Cockpit welches direkt eine DataTable enthält
	/// </summary>
	public class TableManagementDescription : ManagementDescription
	{
		private readonly IDataContext dataContext;

		/// <summary>
		/// Die Daten zu dem ManagementCockpit Element
		/// </summary>
		public DataTable Table
		{
			get;
			private set;
		}

		public override string Sql
		{
			get
			{
				return dataContext.GetSelect(SqlSource);
			}
		}

		public TableManagementDescription(IDataContext dataContext)
		{
			this.dataContext = dataContext;
			// Load always fills this same instance, so consumers can hold on to Table across
			// loads.
			Table = new DataTable();
		}

		public override void Load()
		{
			dataContext.Fill(Table, SqlSource);
		}
	}
}
