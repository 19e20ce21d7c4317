/*
 * Lookup loader over an UmsatzsteuerModel created in the constructor. Editors display the Name
 * column and store the ID column. Unlike the other loaders here, ForeignColumns returns null
 * rather than an empty collection. The member setters discard their input.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using System.Collections.Specialized;

namespace VELVORA.GEObüro.Editors
{
    public class UmsatzsteuerLoader:IRepositoryItemLoader
    {
        /// <summary>
        /// The cast relies on Model being set only by the constructor, which the private setter
        /// ensures.
        /// </summary>
        public object? DataSource => ((UmsatzsteuerModel)Model).DataSource;

        public string DisplayMember
        {
            get { return "Name"; }
            set { }
        }

        public StringCollection? ForeignColumns
        {
            get { return null; }
        }

        public LoaderModel Model
        {
            get;
            private set;
        }

        public string ValueMember
        {
            get { return "ID"; }
            set { }
        }

        public UmsatzsteuerLoader()
        {
            Model = new UmsatzsteuerModel();
        }

        public void AddEdit(RepositoryItem editor)
        {
            var lookupEdit = (RepositoryItemLookUpEditBase)editor;
            lookupEdit.DataSource = DataSource;
            lookupEdit.DisplayMember = DisplayMember;
            lookupEdit.ValueMember = ValueMember;
            lookupEdit.NullText = "";
        }
    }
}
