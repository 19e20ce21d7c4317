/*
 * Extends the foreign-key repository item factory so that every grid lookup editor it creates also
 * gets a settings initializer. That initializer is built for the table name and the injected
 * settings controller.
 */
using Autofac;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts.Settings;    
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Editors
{    
	public class GBRepositoryItemFactory : RepositoryItemForForeignKeyFactory
    {
        private readonly ISettingsController settingsController;

        public GBRepositoryItemFactory(IComponentContext context, ISettingsController settingsController) 
            : base(context)
        {
            this.settingsController = settingsController;            
        }

        protected override RepositoryItem CreateRepositoryItem(string tabellenName)
        {
            RepositoryItem item = base.CreateRepositoryItem(tabellenName);

            // Only grid lookup items get the initializer; all other item types are returned as the
            // base created them.
            if (item is RepositoryItemGridLookUpEditBase itemGridLookup )
                new RepositoryItemGridLookUpEditBaseSettingInitializer(itemGridLookup, settingsController, tabellenName);
            
            return item;            
        }
    }
}
