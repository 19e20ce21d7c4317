using System.Collections.Generic;
using System.Collections.Specialized;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors.Loaders
{
    /// <summary>
    /// Provides a DataSource of type Dictionary&lt;string, object&gt;
    /// for use in DevExpress LookupEdits. Needed to provide a known amount
    /// of possible LookupEdit Values, while still being able to define any kind of IRepositoryItemConfigurator 
    /// via SetLoader(IRepositoryItemLoader loader, IRepositoryItemConfigurator configurator)
    /// </summary>
    public class DictionaryLoader : IRepositoryItemLoader
    {
        private readonly Dictionary<string, object> values;

        public DictionaryLoader(Dictionary<string, object> values)
        {
            this.values = values;
            // DummyModel never reloads, because the data is the fixed dictionary passed in.
            this.Model = new DummyModel();
        }

        #region IRepositoryItemLoader Members

        /// <summary>
        /// No foreign columns; the collection stays empty.
        /// </summary>
        public StringCollection ForeignColumns
        {
            get;
        } = new StringCollection();

        public object DataSource
        {
            get { return values; }
        }

        public string DisplayMember
        {
            // Key and Value are the properties of the dictionary's KeyValuePair entries.
            // Assignments to the setters are ignored.
            get { return "Key"; }
            set
            {
                //guaranteed by VELVORA.GEObüro.Contracts.KontrollartDisplayDictionary, that "Key" is always the display member. 
                //⇒ nothing to do.
            }
        }

        public string ValueMember
        {
            get { return "Value"; }
            set
            {
                //guaranteed by VELVORA.GEObüro.Contracts.KontrollartDisplayDictionary, that "Value" is always the value member. 
                //⇒ nothing to do.
            }
        }

        public LoaderModel Model { get; }

        public void AddEdit(RepositoryItem editor)
        {
            // Editors that are not lookup edits throw an InvalidCastException here.
            var lookUp = (RepositoryItemLookUpEditBase)editor;
            lookUp.DataSource = DataSource;
            lookUp.DisplayMember = DisplayMember;
            lookUp.ValueMember = ValueMember;
            // An empty NullText shows nothing when no value is selected.
            lookUp.NullText = "";
        }
        #endregion
    }

    public class DummyModel : LoaderModel
    {
        public DummyModel() { }

        protected override void ReloadData()
        {
            //do nothing
        }
    }
}
