/*
 * Lets derived migration steps register saved SQL searches: each name and SELECT text becomes one
 * search query with a single criterion, which is added to the given container.
 */
using System.Collections;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Data
{
    public abstract class ErinnerungsMigrationsItem : MigrationItem
    {
        protected ErinnerungsMigrationsItem(System.Guid guid, string name) : base(guid, name) { }

        protected void AddToContainer(SuchabfragenContainer container, string name, string select)
        {
            var suchAbfrage = CreateSuchAbfrage(name, select);
            container.addSuchabfrage(suchAbfrage);
        }

        private SuchAbfrage CreateSuchAbfrage(string name, string select)
        {
            // The same SELECT text is stored both as the lone criterion value and as the query's
            // statement.
            var suchKriterium = new Suchkriterium("SQL_Statement", select);
            var suchKriterien = new ArrayList();
            suchKriterien.Add(suchKriterium);

            return new SuchAbfrage(name, "SQL", suchKriterien, select, false);
        }
    }
}
