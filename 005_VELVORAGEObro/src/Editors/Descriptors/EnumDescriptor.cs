/*
 * Describes a lookup editor for one enum type. It creates a plain RepositoryItemLookUpEdit, an
 * EnumLookUpEditConfigurator, and an EnumLookUpLoader bound to the enum type given at
 * construction. The table name, connector and query builder arguments are ignored, so every table
 * gets the same kind of objects. No loader query is supplied, and appearance is not changed per
 * value.
 */
using System;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Descriptors;

namespace VELVORA.GEObüro.Editors.Descriptors
{
	public class EnumDescriptor : IRepositoryItemDescriptor
    {
        /// <summary>
        /// Used only by CreateLoader; it is not checked to be an enum here.
        /// </summary>
        private readonly Type enumType;

        public EnumDescriptor(Type enumType)
        {
            this.enumType = enumType;
        }

        public IRepositoryItemConfigurator CreateConfigurator(string tabellenName)
        {
            return new EnumLookUpEditConfigurator();
        }

        public IRepositoryItemLoader CreateLoader(string tabellenName, IDbConnector connector, FilteredQueryBuilder queryBuilder)
        {
            return new EnumLookUpLoader(enumType);
        }

        public ILoaderQuery CreateLoaderQuery(string tabellenName)
        {
            // Callers receive null instead of a query for every table name.
            return null;
        }

        public RepositoryItem CreateRepositoryItem(string name)
        {
            return new RepositoryItemLookUpEdit();
        }

        public string GetDisplayMember(string tabellenName)
        {
            // The fixed column name "Value" is returned whatever the table.
            return "Value";
        }

        public void SetAppearanceByValue(RepositoryItem item, object value)
        {
        }
    }
}
