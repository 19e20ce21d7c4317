namespace VELVORA.Core.Contracts
{
    /// <summary>
    /// The service that initialises the program when it is resolved at start.
    /// </summary>
    public interface IInitialization
    {
    }
}
