/*
 * Builds repository items, loaders and configurators for a resolve name from the Autofac context.
 * Each lookup tries the full name, then the base name before the first "#", then a default
 * registration, so "Customer#Billing" falls back to "Customer". CreateLoader chains the query, a
 * FilteredQueryBuilder, the DataTableModel and the loader, passing each one as a typed parameter
 * to the next. It then sets the loader's display member from the descriptor.
 */
using System;
using Autofac;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors.Descriptors;

namespace VELVORA.Core.Forms.Editors
{
    public class RepositoryItemForForeignKeyFactory : IRepositoryItemFactory
    {
        protected readonly IComponentContext context;

        public RepositoryItemForForeignKeyFactory(IComponentContext context) {
            this.context = context;
        }

        protected bool ExistRepositoryItem(string fieldName) {
            return fieldName.StartsWith("#");
        }
        /// <summary>
        /// With a field name, only names starting with "#" get an item and all others get null;
        /// without a field name, the item is always resolved. The inner call binds to the protected
        /// one-parameter overload, not back to this method.
        /// </summary>
        public RepositoryItem CreateRepositoryItem(string resolveName, string fieldName = null)
        {
            if (fieldName != null && !ExistRepositoryItem(fieldName)) {
                return null;
            }
            
            return CreateRepositoryItem(resolveName);
        }
    
        /// <summary>
        /// Never returns null: the final unnamed Resolve throws when no RepositoryItem is
        /// registered at all.
        /// </summary>
        protected virtual RepositoryItem CreateRepositoryItem(string resolveName) {
            return context.ResolveOptionalNamed<RepositoryItem>(resolveName)
                          // AlternativeResolveName:
                          ?? ResolveByBaseName(resolveName, (baseName) => context.ResolveOptionalNamed<RepositoryItem>(baseName))
                          // DefaultResolveName:
                          ?? context.Resolve<RepositoryItem>();
        }

        /// <summary>
        /// The fallback is the descriptor that IoC registers keyed by
        /// typeof(IRepositoryItemDescriptor).
        /// </summary>
        private IRepositoryItemDescriptor GetDescriptor(string resolveName) {
            return context.ResolveOptionalNamed<IRepositoryItemDescriptor>(resolveName)
                // AlternativeResolveName:
                   ?? ResolveByBaseName(resolveName, (baseName) => context.ResolveOptionalNamed<IRepositoryItemDescriptor>(baseName))
                // DefaultResolveName:
                   ?? context.ResolveKeyed<IRepositoryItemDescriptor>(typeof(IRepositoryItemDescriptor));
        }

        /// <summary>
        /// The descriptor is looked up on its own, so a named loader can be paired with the default
        /// descriptor and the other way round.
        /// </summary>
        public IRepositoryItemLoader CreateLoader(string resolveName) {
            var loader = CreateLoaderIntern(resolveName);
            var descriptor = GetDescriptor(resolveName);
            loader.DisplayMember = descriptor.GetDisplayMember(resolveName);
            return loader;
        }
        
        public IRepositoryItemConfigurator CreateConfigurator(string resolveName) {
            return CreateConfiguratorIntern(resolveName);
        }
        
        /// <summary>
        /// The fallback is the DefaultLookUpEditConfigurator that IoC keys by
        /// typeof(IRepositoryItemConfigurator), built new on each call.
        /// </summary>
        protected virtual IRepositoryItemConfigurator CreateConfiguratorIntern(string resolveName)
        {
            return context.ResolveOptionalNamed<IRepositoryItemConfigurator>(resolveName)
                // AlternativeResolveName:
                ?? ResolveByBaseName(resolveName, (baseName) => context.ResolveOptionalNamed<IRepositoryItemConfigurator>(baseName))
                // DefaultResolveName:
                ?? context.ResolveKeyed<IRepositoryItemConfigurator>(typeof(IRepositoryItemConfigurator));
        }
        
        protected virtual ILoaderQuery CreateLoaderQueryIntern(string resolveName) {
            return context.ResolveOptionalNamed<ILoaderQuery>(resolveName)
                // AlternativeResolveName:
                   ?? ResolveByBaseName(resolveName, (baseName) => context.ResolveOptionalNamed<ILoaderQuery>(baseName))
                // DefaultResolveName:
                   ?? CreateDefaultLoaderQuery(resolveName);
        }

        /// <summary>
        /// The table name comes from EditorName and is passed as the constructor parameter named
        /// "tabellenName".
        /// </summary>
        private ILoaderQuery CreateDefaultLoaderQuery(string resolveName) {
            var tableName = EditorName.GetTableNameFromResolveName(resolveName);
            return context.ResolveKeyed<ILoaderQuery>(typeof(ILoaderQuery), new NamedParameter("tabellenName", tableName));
        }
        
        /// <summary>
        /// The query feeds the FilteredQueryBuilder, the builder feeds the DataTableModel, and all
        /// three go to the loader, whose constructor may take any of them.
        /// </summary>
        protected virtual IRepositoryItemLoader CreateLoaderIntern(string resolveName) {
            var tableName = EditorName.GetTableNameFromResolveName(resolveName);
            var query = CreateLoaderQueryIntern(resolveName);
            var parameterQuery = new TypedParameter(typeof(ILoaderQuery), query);
            var queryBuilder = CreateFilteredQueryBuilder(parameterQuery);
            var parameterFilter = new TypedParameter(typeof(FilteredQueryBuilder), queryBuilder);
            var source = CreateDataTableModel(parameterFilter, resolveName);
            var parameterDataTableModel = new TypedParameter(typeof(DataTableModel), source);

            return context.ResolveOptionalNamed<IRepositoryItemLoader>(resolveName, parameterDataTableModel, parameterQuery, parameterFilter)
                // AlternativeResolveName:
                ?? ResolveByBaseName(resolveName, (baseName) => context.ResolveOptionalNamed<IRepositoryItemLoader>(baseName, parameterDataTableModel, parameterQuery, parameterFilter))
                // DefaultResolveName:
                ?? context.ResolveKeyed<IRepositoryItemLoader>(typeof(IRepositoryItemLoader), parameterDataTableModel, parameterQuery, parameterFilter);
        }

        private FilteredQueryBuilder CreateFilteredQueryBuilder(TypedParameter parameterQuery) {
            return context.Resolve<FilteredQueryBuilder>(parameterQuery);
        }
        
        private DataTableModel CreateDataTableModel(TypedParameter parameterFilter, string resolveName) {
            return context.ResolveOptionalNamed<DataTableModel>(resolveName, parameterFilter)
                // AlternativeResolveName:
                ?? ResolveByBaseName(resolveName, (baseName) => context.ResolveOptionalNamed<DataTableModel>(baseName, parameterFilter))
                // DefaultResolveName:
                ?? context.Resolve<DataTableModel>(parameterFilter);
        }

        /// <summary>
        /// Returns null when the name has no "#", letting the caller's ?? chain go on to the
        /// default.
        /// </summary>
        private T ResolveByBaseName<T>(string name, Func<string, T> resolver) where T : class {
            var baseName = CreateBaseName(name);
            if (baseName != null) {
                return resolver(baseName);
            }
            return default;
        }

        /// <summary>
        /// Cuts at the first "#": "A#B#C" gives "A", and "#B" gives an empty base name that is
        /// still tried.
        /// </summary>
        private string CreateBaseName(string name) {
            var index = name.IndexOf("#");
            if (index != -1) {
                return name.Substring(0, index);
            }
            return null;
        }

        /// <summary>
        /// Checks RepositoryItem, loader and configurator registrations under the name, then under
        /// its base name; descriptor, query and model registrations do not count.
        /// </summary>
        public bool CanResolveName(string name)
        {
            bool canResolveName = context.IsRegisteredWithName(name, typeof(RepositoryItem)) || context.IsRegisteredWithName(name, typeof(IRepositoryItemLoader)) || context.IsRegisteredWithName(name, typeof(IRepositoryItemConfigurator));
            if (!canResolveName) {
                var baseName = CreateBaseName(name);
                canResolveName = baseName != null && (context.IsRegisteredWithName(baseName, typeof(RepositoryItem)) || context.IsRegisteredWithName(baseName, typeof(IRepositoryItemLoader)) || context.IsRegisteredWithName(baseName, typeof(IRepositoryItemConfigurator)));
            }
            return canResolveName;
        }
    }
}
