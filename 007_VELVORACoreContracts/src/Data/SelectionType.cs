namespace VELVORA.Core.Contracts.Data
{
    public enum SelectionType
    {
        /// <summary>
        /// These decide how the ids are used when selecting.
        /// </summary>
        All,
        Recursive,
        Single
    }
}
