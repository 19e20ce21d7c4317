/*
 * Gives the lookup-edit loader a concrete type whose constructor passes the DataTableModel
 * unchanged to the LookUpEditLoader base.
 */
namespace VELVORA.Core.Forms.Editors
{
    using Core.Data;
    using Core.Extensions;
    using Data;

    public class DefaultLookUpEditLoader : LookUpEditLoader
    {
        #region Constructors

        public DefaultLookUpEditLoader(DataTableModel dataTableModel) : base(dataTableModel)
        { }

        #endregion Constructors
    }
}
