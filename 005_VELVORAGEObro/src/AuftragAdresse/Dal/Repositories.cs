/*
 * Groups several table repositories so that they share one DataSet and can be loaded, cleared of
 * errors or marked deleted together; the main repository only identifies which table is the
 * master.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    public class Repositories
    {
        /// <summary>
        /// Used only to tell the master table apart; it is not added to Items here.
        /// </summary>
        private readonly IDataTableRepository mainRepository;
        private readonly List<DataTableRepository> items = new List<DataTableRepository>();

        public Repositories(IDataTableRepository mainRepository,
                            params DataTableRepository[] additionalRepositories)
        {
            this.mainRepository = mainRepository;
            this.DataSet = new DataSet();

            Add(additionalRepositories);

            // Runs after all repositories are added, so each receives the same DataSet instance.
            SetDataSetForAllRepositories();
        }

        /// <summary>
        /// Returns every table in Items except the main repository's table, compared by reference.
        /// </summary>
        public DataTable[] GetDetailsDataTables()
        {
            var res = this.Items
                          .Where(i => i.DataTable != mainRepository.DataTable)
                          .Select(r => r.DataTable)
                          .ToArray();

            return res;
        }

        public DataSet DataSet { get; }

        public List<DataTableRepository> Items => items;

        public void ClearErrors()
        {
            foreach (var r in this.Items)
            {
                r.ResetErrors();
            }
        }

        private void SetDataSetForAllRepositories()
        {
            this.Items.ForEach(r => r.DataSet = this.DataSet);
        }

        private void Add(DataTableRepository[] additionalRepositories)
        {
            foreach (var r in additionalRepositories)
            {
                this.Items.Add(r);
            }
        }

        /// <summary>
        /// Loads repositories in the order they were passed to the constructor.
        /// </summary>
        public void LoadAllRepositories()
        {
            this.Items.ForEach(r => r.Load());
        }

        /// <summary>
        /// Marks rows deleted in every repository rather than removing them.
        /// </summary>
        public void DeleteAll()
        {
            this.Items.ForEach(r => r.MarkAllRowsDeleted());
        }
    }
}
