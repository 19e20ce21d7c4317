/*
 * Binds lookup editors to the loader's table. After base registration, each lookup edit gets its
 * own DataView over Table, the loader's display and value members, and empty text for a null
 * value.
 */
using System.Data;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Editors {
	public class LookUpEditLoader : DataTableLoader {

		public LookUpEditLoader(DataTableModel dataTableModel) : base(dataTableModel) {
		}

		public override void AddEdit(RepositoryItem editor) {
			base.AddEdit(editor);
			if (editor is RepositoryItemLookUpEditBase lookUpEdit) {
				lookUpEdit.DataSource = new DataView(this.Table);
				lookUpEdit.DisplayMember = DisplayMember;
				lookUpEdit.ValueMember = ValueMember;
                lookUpEdit.NullText = "";
			}
		}
	}
}
