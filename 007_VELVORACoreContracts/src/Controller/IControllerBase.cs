namespace VELVORA.Core.Contracts.Controller
{
    /// <summary>
    /// This marks every controller, so that views and containers can hold any of them.
    /// </summary>
    public interface IControllerBase
    {
    }
}
