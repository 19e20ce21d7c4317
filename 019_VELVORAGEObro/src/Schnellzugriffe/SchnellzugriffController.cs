/*
 * Exposes quick-access entries for binding: Load reads the repository and then takes its binding
 * list, and Save writes the repository back.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Schnellzugriffe.Models;

namespace VELVORA.GEObüro.Schnellzugriffe
{
    public class SchnellzugriffController
    {
        private readonly SchnellzugriffRepository schnellzugriffRepository;
        private readonly IUserCommunicator userCommunicator;
        /// <summary>
        /// Stays null until Load runs.
        /// </summary>
        public BindingList<ISchnellzugriff> Schnellzugriffe { get; private set; }

        public SchnellzugriffController(SchnellzugriffRepository schnellzugriffRepository, IUserCommunicator userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.schnellzugriffRepository = schnellzugriffRepository;
        }

        public void Load()
        {
            // The repository must be loaded before ToBindingList is called, or the list would be
            // built from data not yet read.
            schnellzugriffRepository.Load();
            this.Schnellzugriffe = schnellzugriffRepository.ToBindingList();
        }

        public void Save()
        {
            schnellzugriffRepository.Save();
        }
    }
}
