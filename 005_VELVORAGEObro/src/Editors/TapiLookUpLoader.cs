/*
 * Lookup loader whose rows are the address names returned by the main form's tapiManager, wrapped
 * in a StringArrayModel. The Lazy defers that call until the model first reads its data, so
 * constructing the loader does not touch GEObüroMain.gbform. The form must exist by the time the
 * data is read. The Name column serves as both display and value.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections.Specialized;

namespace VELVORA.GEObüro.Editors
{
    public class TapiLookUpLoader : IRepositoryItemLoader
    {
        public StringCollection ForeignColumns { get;  } = new StringCollection();

        public TapiLookUpLoader()
        {
            // Lazy caches its first result, so any later reload of the model gets the same array.
            Lazy<string[]> tapiAddressNames = new Lazy<string[]>(() => GEObüroMain.gbform.tapiManager.GetAdressNames());
            Model = new StringArrayModel(() => tapiAddressNames.Value);
        }

        #region IRepositoryItemLoader Members

        public object? DataSource
        {
            // The cast expects Model to still hold the StringArrayModel set in the constructor;
            // assigning another model type through the public setter makes this throw.
            get { return ((StringArrayModel?)Model).Table; }
        }

        public string DisplayMember
        {
            get { return "Name"; }
            set { }
        }

        public string ValueMember
        {
            get { return "Name"; }
            set { }
        }
        

        public LoaderModel Model
        {
            get;
            set;
        }

        public void AddEdit(DevExpress.XtraEditors.Repository.RepositoryItem editor)
        {
            // The cast throws for non-lookup editors; empty NullText shows nothing when no name is
            // chosen.
            var lookupEdit = (RepositoryItemLookUpEditBase)editor;
            lookupEdit.DataSource = DataSource;
            lookupEdit.DisplayMember = DisplayMember;
            lookupEdit.ValueMember = ValueMember;
            lookupEdit.NullText = "";
        }

        #endregion
    }
}
