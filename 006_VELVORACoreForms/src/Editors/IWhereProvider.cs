namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// implementieren die ihr nen Where clausel bereitstellen wollt
    /// </summary>
    public interface IWhereProvider
    {
        /// <summary>
        /// Returns the where clause used to restrict the data.
        /// </summary>
        string GetWhere();
    }
}
