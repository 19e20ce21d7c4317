/*
 * Exposes quick-access entries to the UI by loading them through SchnellzugriffRepository and
 * holding them as a BindingList. Schnellzugriffe stays null until Load runs. Save writes back
 * through the same repository instance.
 */
using System.ComponentModel;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Schnellzugriffe.Models;

namespace VELVORA.GEObüro.Schnellzugriffe
{
    public class SchnellzugriffController
    {
        private readonly SchnellzugriffRepository schnellzugriffRepository;
        private readonly IUserCommunicator userCommunicator;
        public BindingList<ISchnellzugriff> Schnellzugriffe { get; private set; }
        public SchnellzugriffController(SchnellzugriffRepository schnellzugriffRepository, IUserCommunicator userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.schnellzugriffRepository = schnellzugriffRepository;
        }

        public void Load()
        {
            schnellzugriffRepository.Load();
            // Each Load replaces the list with a new instance, so anything bound to the previous
            // list must rebind.
            Schnellzugriffe = schnellzugriffRepository.ToBindingList();
        }

        public void Save()
        {
            schnellzugriffRepository.Save();
        }
    }
}
