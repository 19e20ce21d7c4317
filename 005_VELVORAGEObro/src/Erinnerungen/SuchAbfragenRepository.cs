/*
 * Lists the saved search queries from the database as a bindable list and keeps three flags per
 * query: open during start, open if data exist, and notify if data exist. Each flag is read and
 * written as an array of query names. The Set methods store the array and apply it to the loaded
 * items by name. Load captures the current flags, rebuilds the list and applies them again, so the
 * flags survive a reload. HasChanges and HasErrors return false, and Save does nothing. ExistData
 * runs a given SELECT to test whether it returns a row.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.Erinnerungen
{
    public class SuchAbfragenRepository : IBaseRepository, INotifyPropertyChanged
    {
        private readonly IDbConnector connector;
        public SuchAbfragenRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public object DataSource { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Saving, Saved and Initialized have empty accessors, so handlers attached to them are not
        /// stored and never called.
        /// </summary>
        public event EventHandler<OleDbDataAdapterEventArgs> Saving { add { } remove { } }

        public event EventHandler Loaded;

        public event EventHandler Saved { add { } remove { } }

        public event EventHandler Initialized { add { } remove { } }

        /// <summary>
        /// Returns the position of the first item with that name. It returns -1 when no item
        /// matches, because IndexOf finds no null item.
        /// </summary>
        public int GetKeyIndexOf(string name)
        {
            var saveUnter = GetAbfrage(name);
            return suchAbfragenList.IndexOf(saveUnter);
        }

        private IAbfrageItem GetAbfrage(string name)
        {
            return suchAbfragenList.Where(a => a.Name == name).FirstOrDefault();
        }

        public bool HasChanges()
        {
            return false;
        }

        public bool HasErrors()
        {
            return false;
        }

        /// <summary>
        /// An empty list counts as not loaded, which makes the Get methods return the arrays last
        /// set. This also happens after Load when the database holds no saved queries.
        /// </summary>
        private BindingList<IAbfrageItem> suchAbfragenList = new BindingList<IAbfrageItem>();
        public void Load()
        {
            // DataSource stays null while loading. Loaded is raised before DataSource is set
            // again, so Loaded handlers still see null.
            DataSource = null;

            // On a reload the flags are first read back from the current items, because the list
            // is replaced below and the new items only get a name.
            if (!IsNotLoaded())
            {
                DefaultOpenDuringApplicationStart = GetOpenDuringApplicationStart();
                DefaultOpenIfDataExist = GetOpenIfDataExist();
                DefaultNotifyIfDataExist = GetNotifyIfDataExist();
            }

            // Items are sorted by query name; the Cast throws if a saved query is not a
            // SuchAbfrage.
            var suchAbfragen = SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase().GespeicherteAbfragen.ToArray().Cast<SuchAbfrage>().OrderBy(o => o.AbfrageName).ToList()
                .Select(suchAbfrage => new AbfrageItem() { Name = suchAbfrage.AbfrageName, }).ToList<IAbfrageItem>();

            suchAbfragenList = new BindingList<IAbfrageItem>(suchAbfragen);

            // Reapplies the flags by name. For example, if "A" was flagged and the reloaded list
            // holds "A" and "B", only "A" gets the flag again.
            SetOpenDuringApplicationStart(DefaultOpenDuringApplicationStart);
            SetOpenIfDataExist(DefaultOpenIfDataExist);
            SetNotifyIfDataExist(DefaultNotifyIfDataExist);

            Loaded?.Invoke(this, EventArgs.Empty);
            DataSource = suchAbfragenList;
        }

        public void RejectChanges() { }

        public void ResetErrors() { }

        public void Save() { }

        private string[] DefaultOpenDuringApplicationStart = new string[] { };
        public string[] GetOpenDuringApplicationStart()
        {
            if (IsNotLoaded())
            {
                return DefaultOpenDuringApplicationStart;
            }
            return suchAbfragenList.Where(abfrage => abfrage.OpenDuringApplicationStart).Select(abfrage => abfrage.Name).ToArray();
        }

        public void SetOpenDuringApplicationStart(string[] value)
        {
            DefaultOpenDuringApplicationStart = value;
            // value must not be null, because the List constructor throws on null. Names without a
            // matching item stay in the stored array but set no flag.
            var openDuringApplicationStart = new List<string>(value);

            foreach (var abfrage in suchAbfragenList)
            {
                abfrage.OpenDuringApplicationStart = openDuringApplicationStart.Contains(abfrage.Name);
            }
        }

        private bool IsNotLoaded()
        {
            return suchAbfragenList.Count == 0;
        }

        private string[] DefaultOpenIfDataExist = new string[] { };
        public string[] GetOpenIfDataExist()
        {
            if (IsNotLoaded())
            {
                return DefaultOpenIfDataExist;
            }
            return suchAbfragenList.Where(abfrage => abfrage.OpenIfDataExist).Select(abfrage => abfrage.Name).ToArray();
        }

        public void SetOpenIfDataExist(string[] value)
        {
            DefaultOpenIfDataExist = value;
            var openIfDataExist = new List<string>(value);

            foreach (var abfrage in suchAbfragenList)
            {
                abfrage.OpenIfDataExist = openIfDataExist.Contains(abfrage.Name);
            }
        }

        private string[] DefaultNotifyIfDataExist = new string[] { };
        public string[] GetNotifyIfDataExist()
        {
            if (IsNotLoaded())
            {
                return DefaultNotifyIfDataExist;
            }
            return suchAbfragenList.Where(abfrage => abfrage.NotifyIfDataExist).Select(abfrage => abfrage.Name).ToArray();
        }

        public void SetNotifyIfDataExist(string[] value)
        {
            DefaultNotifyIfDataExist = value;
            var notifyIfDataExist = new List<string>(value);

            foreach (var abfrage in suchAbfragenList)
            {
                abfrage.NotifyIfDataExist = notifyIfDataExist.Contains(abfrage.Name);
            }
        }

        /// <summary>
        /// Prüft ob zu einem SELECT statement daten vorhanden sind.
        /// </summary>
        public bool ExistData(string select)
        {
            using (var conn = connector.CreateConnection())
            {
                conn.SetIsolationLevelToReadWithNoLock();
                using (var cmd = connector.CreateCommand(select, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Reads at most one row: the result is true when the query yields any row
                        // and false for an empty result.
                        return reader.Read();
                    }
                }
            }
        }

        public IDbConnectorTransaction CreateTransaction()
        {
            // Each call creates a new transaction object on the same connector.
            return new Core.Data.DbConnectorTransaction(connector);
        }
    }
}
