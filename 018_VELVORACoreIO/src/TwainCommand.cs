/*
 * Integer-backed command codes, running from Not at -1 to Failure at 5.
 */
namespace VELVORA.Core.IO
{
    public enum TwainCommand : int
    {
        Not = -1,
        Null = 0,
        TransferReady = 1,
        CloseRequest = 2,
        CloseOk = 3,
        DeviceEvent = 4,
        Failure = 5
    }
}
