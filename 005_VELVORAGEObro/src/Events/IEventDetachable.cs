/*
 * Lets an object unhook its event subscriptions when asked to.
 */
namespace VELVORA.GEObüro.Events
{
    public interface IEventDetachable
    {
        void DetachEvents();
    }
}
