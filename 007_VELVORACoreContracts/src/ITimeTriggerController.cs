/*
 * Declares starting, stopping and checking auto-load around an ITimeTrigger.
 */
namespace VELVORA.Core.Contracts
{
    public interface ITimeTriggerController
    {
        ITimeTrigger Trigger { get; }
        bool IsAutoLoadActive();
        void StartAutoLoad();
        void StopAutoLoad();
    }
}
