/*
 * Builds the SELECT for the order list table, restricted to one row when an Id is set.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Auftragsliste
{
	public class AuftragslisteQuery : ISelectQuery, IIdSupporting
	{
		public object Id { get; set; }

		public System.Collections.Generic.IEnumerable<object> Parameters => null;

		public string Select
		{
			get
			{
				string sql = "SELECT * FROM GBAuftragsliste";

				ConditionBuilder cond = new ConditionBuilder();
				// With a null Id no condition is added and all rows are read; otherwise the ID
				// condition is appended after WHERE.
				if (Id != null)
				{
					cond.AddBedingung(string.Format("ID = {0}", Id));
				}

				if (cond.ToConditionWithAND().Length > 0)
				{
					sql += $" WHERE {cond.ToConditionWithAND()}";
				}
				return sql;
			}
		}

		public string TableSelect => null;
	}
}
