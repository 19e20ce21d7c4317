/*
 * Adds find filters and per-table behaviours to the default repository item adapter. When an
 * adapter item is created, address lookups, GBKonto and GBRechnung each receive their own filter
 * instance. After the base class configures an editor, a behaviours object is resolved from the
 * container and applied to that editor.
 */
#nullable enable

using Autofac;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors;

namespace VELVORA.GEObüro.Editors
{
    public class GEObüroRepositoryItemAdapter : DefaultRepositoryItemAdapter
    {
        private readonly IServiceCreator<AdressFilter> adressFilter;
        private readonly IServiceCreator<KontoFilter> kontoFilter;
        private readonly IServiceCreator<RechnungFilter> rechnungFilter;

        public GEObüroRepositoryItemAdapter(
            IRepositoryItemFactory factory,
            IColumnCaption columnCaption, 
            IServiceCreator<IUserCommunicator> user,
            IServiceCreator<AdressFilter> adressFilter,
            IServiceCreator<KontoFilter> kontoFilter,
            IServiceCreator<RechnungFilter> rechnungFilter,
            IComponentContext context)
            : base(factory, columnCaption, user, context)
        {
            this.adressFilter = adressFilter;
            this.kontoFilter = kontoFilter;
            this.rechnungFilter = rechnungFilter;
        }
       
        protected override AdapterItem CreateAdapterItem(string tabellenName)
        {
            AdapterItem adapterItem = base.CreateAdapterItem(tabellenName);

            // Any address lookup configurator gets a new address filter, and the filter is linked
            // back to this adapter before it is assigned.
            if (adapterItem.Configurator is GBAdresseLookUpEditConfigurator lookup)
            {
                var filteredAdressView = adressFilter.Create();
                filteredAdressView.Adapter = this;

                lookup.FindFilter = filteredAdressView;
            }
            
            // For GBKonto an existing filter is kept, and the configurator must be a
            // DefaultLookUpEditConfigurator or the cast throws.
            if (tabellenName == "GBKonto" && ((DefaultLookUpEditConfigurator)adapterItem.Configurator).FindFilter == null)
            {
                var sperrdatumFilter = kontoFilter.Create();

                ((DefaultLookUpEditConfigurator)adapterItem.Configurator).FindFilter = sperrdatumFilter;
            }
            // For GBRechnung the filter is always replaced, with no check for one that already
            // exists.
            if (tabellenName == "GBRechnung")
            {
                var rechnungFilter = this.rechnungFilter.Create();
                ((DefaultLookUpEditConfigurator)adapterItem.Configurator).FindFilter = rechnungFilter;
            }

            return adapterItem;
        }

        protected override void ConfigureEditorIntern(RepositoryItem editor, string resolveName, string tabellenName, IRepositoryItemConfigurator configurator)
        {
            base.ConfigureEditorIntern(editor, resolveName, tabellenName, configurator);

            // Resolution order: a registration named after the table first, then one named after
            // resolveName if that name differs, then the unnamed default. Only the final Resolve
            // throws if nothing is registered.
            var behaviors = context.ResolveOptionalNamed<IRepositoryItemBehaviors>(tabellenName);

            if (behaviors == null && resolveName != tabellenName)
                behaviors = context.ResolveOptionalNamed<IRepositoryItemBehaviors>(resolveName);

            if (behaviors == null)
                behaviors = context.Resolve<IRepositoryItemBehaviors>();

            // Exactly one behaviours object is applied to each configured editor.
            behaviors.Add(editor, tabellenName, configurator);
        }        
    }
}
