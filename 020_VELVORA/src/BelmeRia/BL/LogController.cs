/*
 * Passes log text and log-entry cleanup straight to a LogRepository, which also serves as the base
 * item controller's store for LogItem records keyed by int.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.BelmeRia.Contracts.Data;
using VELVORA.BelmeRia.DAL;

namespace VELVORA.BelmeRia.BL
{
    public class LogController : ItemController<LogItem, ILogItem, int>
    {
        #region Private Members

        private readonly LogRepository repository;
      #endregion
        #region CTOR

        public LogController(LogRepository repository) : base(repository, -1, null)
        {
            this.repository = repository;
         }

        #endregion
        #region Public Methods

        public void Write(string message)
        {
            repository.Write(message);
        }
        public void WriteDeleteMessage(string typ, string id, string name)
        {
            // Builds one fixed line from the three parts, so typ "Order", id "42", name "Spring"
            // gives "gelöscht: Order ID 42 NAME Spring"; any null part becomes empty.
            var text = "gelöscht: " + typ + " ID " + id + " NAME " + name;
            this.Write(text);
        }


        public void DeleteNlogEntries()
        {
            repository.DeleteNlogEntries();
        }

        #endregion
    }
}
