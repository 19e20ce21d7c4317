namespace VELVORA.Core
{
    /// <summary>
    /// Marks an entity whose rows the program may delete.
    /// </summary>
    public interface IDeleteable
    {
    }
}
