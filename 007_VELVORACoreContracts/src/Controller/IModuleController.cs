namespace VELVORA.Core.Contracts.Controller
{
    /// <summary>
    /// This is the controller of a module that the main controller holds.
    /// </summary>
    public interface IModuleController : IControllerBase
    {
    }
}
