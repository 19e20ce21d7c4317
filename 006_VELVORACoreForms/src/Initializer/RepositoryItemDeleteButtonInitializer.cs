/*
 * A button action that clears the editor's value when the delete button is clicked. The button is
 * found by Kind (Delete by default) or by Index. Clearing writes the given nullValue, which is
 * null unless supplied, and is skipped while the editor is read-only or disabled.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Commands;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemDeleteButtonInitializer : RepositoryItemButtonActionInitializer
    {
        public const ButtonPredefines ButtonKind = ButtonPredefines.Delete;

        public RepositoryItemDeleteButtonInitializer(RepositoryItemButtonEdit repository, ButtonPredefines kind = ButtonPredefines.Delete, object nullValue = null) 
            : base(repository, kind, (edit => SetEditValueToNull(edit, nullValue)))
        {
        }

        public RepositoryItemDeleteButtonInitializer(RepositoryItemButtonEdit repository, int index, object nullValue = null)
            : base(repository, index, (edit => SetEditValueToNull(edit, nullValue)))
        {
        }

        private static void SetEditValueToNull(ButtonEdit edit, object nullValue)
        {
            if (!edit.ReadOnly && edit.Enabled)
            {
                edit.EditValue = nullValue;
            }
        }
    }
}
