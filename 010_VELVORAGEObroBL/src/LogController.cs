/*
 * Writes plain log messages through LogRepository, builds a fixed-format deletion message, and
 * clears NLog entries, on top of the generic item controller.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.BL
{
    public class LogController : ItemController<LogItem, ILogItem, int>
    {
        /// <summary>
        /// Kept typed so the log-specific repository methods can be called.
        /// </summary>
        private readonly LogRepository repository;


		#region constructor

		public LogController(LogRepository repository) : base(repository, -1)
		{
			this.repository = repository;
		}

		#endregion

		#region public methods

        public void Write(string message)
        {   
            repository.Write(message);
        }
        public void WriteDeleteMessage(string typ, string id, string name)
        {
            // For example, "Kunde", "5", "Muster" gives "gelöscht: Kunde ID 5 NAME Muster".
            var info = "gelöscht: " + typ + " ID " + id + " NAME " + name;
            Write(info);
        }
        public void DeleteNlogEntries()
        {
            repository.DeleteNlogEntries();
        }

        #endregion public methods
    }
}
