/*
 * Copies each bound data column's MaxLength onto its TextEdit, so the editor refuses text longer
 * than the column allows.
 */
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms {
    public class TextEditMaxLengthSetterByBinding {

        public TextEditMaxLengthSetterByBinding(System.Data.DataColumnCollection columns, params TextEdit[] edits) {
            this.edits = edits;
            this.columns = columns;

            foreach (var item in edits) {
                // Each edit needs at least one data binding, and only the first binding's field is
                // matched against the columns.
                string field = item.DataBindings[0].BindingMemberInfo.BindingField;

                if (columns.Contains(field)) {
                    int length = columns[field].MaxLength;

                    // A column with no length limit reports -1, so only positive lengths are
                    // applied.
                    if (length > 0) {
                        item.Properties.MaxLength = length;
                    }
                }
            }
        }

        private readonly System.Data.DataColumnCollection columns;
        private readonly TextEdit[] edits;
    }
}
