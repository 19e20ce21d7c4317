namespace VELVORA.Core.Contracts
{
    /// <summary>
    /// The service that checks that the system meets the program's requirements when it is resolved at start.
    /// </summary>
    public interface IRequirements
    {
    }
}
