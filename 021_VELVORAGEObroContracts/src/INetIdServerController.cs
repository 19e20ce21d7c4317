/*
 * Controller contract for setting up a server connection by NetId, computer, IP address and port,
 * with browse and accept commands and an Init step.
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
