/*
 * Contract for editing a server endpoint: NetId, Computer, IpAddress, Address and an int Port,
 * with browse and accept commands and an Init call.
 */
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Contracts
{
    public interface INetIdServerController
    {
        DefaultCommand ComputerBrowseCommand { get; }
        string Address { get; set; }
        DefaultCommand AcceptCommand { get; }
        string NetId { get; set; }
        string Computer { get; set; }
        string IpAddress { get; set; }
        int Port { get; set; }
        void Init();
    }
}
