/*
 * Lookup loader backed by a fixed dictionary. AddEdit binds the dictionary to a lookup editor that
 * shows Key and stores Value. There is no data to reload, so the model is a DummyModel, and
 * ForeignColumns starts empty.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace VELVORA.GEObüro.Forms.Editors.Loaders
{
	public class DictionaryLoader : IRepositoryItemLoader
	{
		readonly Dictionary<string, object> values;

		public StringCollection ForeignColumns { get; } = new StringCollection();

		public DictionaryLoader( Dictionary<string, object> values )
		{
			this.values = values;
			Model = new DummyModel();
		}

		public object DataSource => values;

		public string DisplayMember
		{
			// The setters ignore assignments, so Key and Value always remain the bound members.
			get => "Key";
			set { }
		}

		public string ValueMember
		{
			get => "Value";
			set { }
		}

		public LoaderModel Model { get; }


		public void AddEdit( RepositoryItem editor )
		{
			// editor must derive from RepositoryItemLookUpEditBase, otherwise the cast throws.
			// NullText "" shows an empty field when no value is selected.
			var lookUpEdit = ( RepositoryItemLookUpEditBase ) editor;
			lookUpEdit.DataSource = DataSource;
			lookUpEdit.DisplayMember = DisplayMember;
			lookUpEdit.ValueMember = ValueMember;
			lookUpEdit.NullText = "";
		}
	}
}
