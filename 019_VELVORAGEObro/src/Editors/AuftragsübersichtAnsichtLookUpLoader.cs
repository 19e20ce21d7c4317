/*
 * Subclasses LookUpEditLoader without adding behavior, so all of its work is inherited.
 */
using VELVORA.Core.Forms.Editors;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Editors
{
    public class AuftragsübersichtAnsichtLookUpLoader : LookUpEditLoader
    {
        /// <summary>
        /// An omitted editorName reaches the base constructor as null.
        /// </summary>
        public AuftragsübersichtAnsichtLookUpLoader(DataTableModel dataTableModel, string editorName = null) : base(dataTableModel, editorName)
        {
        }               
    }
}
