/*
 * Loader that feeds a lookup editor from an EnumModel built for one enum type, with fixed display
 * and value columns.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using System;
using System.Collections.Specialized;

namespace VELVORA.Core.Forms.Editors
{
    public class EnumLookUpLoader : IRepositoryItemLoader
    {
        public StringCollection ForeignColumns { get; } = new StringCollection();

        private EnumModel enumModel;
        

        public EnumLookUpLoader(Type enumType)
        {
            enumModel = new EnumModel(enumType);
        }

        public object DataSource => enumModel.TableEnum;

        /// <summary>
        /// The member names are fixed; assignments are ignored so they always match the EnumModel
        /// table columns.
        /// </summary>
        public string DisplayMember { get => "Name"; set { } }

        public string ValueMember { get => "ID"; set { } }

        public LoaderModel Model => enumModel;

        public void AddEdit(RepositoryItem editor)
        {
            // The cast throws unless the item is a lookup item.
            var item = (RepositoryItemLookUpEditBase)editor;
            item.DataSource = DataSource;
            item.DisplayMember = DisplayMember;
            item.ValueMember = ValueMember;
            item.NullText = "";
        }
    }
}
