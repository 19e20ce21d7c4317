using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Dokumente.Data
{
    /// <summary>
    /// Represents one row of <see cref="IDokumentenVerlaufItem"/>
    /// </summary>
    public class DokumentenVerlaufItem : DataRowItem, IDokumentenVerlaufItem
    {

        #region Properties

        /// <summary>
        /// ID
        /// </summary>
        public int Id => GetValue<int>("ID");

        #endregion

        #region Constructors

        /// <inheritdoc />
        public DokumentenVerlaufItem(DataRow row) : base(row)
        {
        }

        #endregion
    }
}
