/*
 * Declares placing a call to a number string.
 */
namespace VELVORA.Core.Contracts.Phone
{
    public interface ITapiAccess
    {
        void Call(string number);
    }
}
