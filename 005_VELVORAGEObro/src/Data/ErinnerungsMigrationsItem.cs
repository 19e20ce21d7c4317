/*
 * Base for migration steps that add saved searches. AddToContainer wraps a raw SQL select in a
 * SuchAbfrage with a single SQL_Statement criterion and adds it to the given container under the
 * given name.
 */
using System.Collections;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Data
{
	public abstract class ErinnerungsMigrationsItem : MigrationItem
	{
		protected ErinnerungsMigrationsItem(System.Guid guid, string name)
			: base(guid, name)
		{
		}

		protected void AddToContainer(SuchabfragenContainer container, string name, string select)
		{
			var suchAbfrage = CreateSuchAbfrage(name, select);

			container.addSuchabfrage(suchAbfrage);
		}

		private SuchAbfrage CreateSuchAbfrage(string name, string select)
		{
			var sk = new Suchkriterium("SQL_Statement", select);

			var list = new ArrayList();
			list.Add(sk);

			return new SuchAbfrage(name, "SQL", list, select, false);
		}


	}
}
