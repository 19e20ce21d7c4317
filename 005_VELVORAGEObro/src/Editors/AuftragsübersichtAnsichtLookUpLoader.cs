/*
 * A lookup-edit loader for the order overview view that only passes its table model on to
 * LookUpEditLoader.
 */
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Editors
{
    public class AuftragsübersichtAnsichtLookUpLoader : LookUpEditLoader
    {
        public AuftragsübersichtAnsichtLookUpLoader(DataTableModel dataTableModel) : base(dataTableModel)
        {
        }
    }
}
