using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
    /// <summary>
    /// Inserts, die auf IDs verweisen, können diese Schnittstelle bedienen.
    /// </summary>
    public interface IReferencedInsert
    {
        /// <summary>
        /// Builds the insert query that copies referenced ids for the given result type.
        /// </summary>
        Query GetInsertQuery(AuskunftResultType searchType);
    }
}
