/*
 * Registers under the name "GBAdresstyp" a popup-container repository item, plus its multi-select
 * configurator and loader; the configurator is also registered under "BaseGBAdresstyp".
 */
using Autofac;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Editors.AutofacModule
{
	public class AdresstypModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<RepositoryItemPopupContainerEdit>()
                .Named<RepositoryItem>("GBAdresstyp")
                .OnActivated(c => new MultiSelectEdit(c.Instance));

            builder.RegisterType<MultiSelectConfigurator>()
                .Named<IRepositoryItemConfigurator>("GBAdresstyp")
                .Named<IRepositoryItemConfigurator>("BaseGBAdresstyp");

            builder.RegisterType<MultiSelectLoader>()
                .Named<IRepositoryItemLoader>("GBAdresstyp");
        }
    }
}
