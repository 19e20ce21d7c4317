using System;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auftrag.Adresse;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    /// <summary>
    /// Presents the order and address rows of the master repository and keeps the tables of the
    /// details, the remarks and the inherited rows in the same data set, under the names that
    /// AuftragAdresseDataSetHandler reads. Loading, saving and rejecting cover every table.
    /// </summary>
    public class AuftragAdresseAdapterRepository : IDataTableRepository
    {
        private readonly MasterAuftragAdresseRepository master;
        private readonly Repositories repositories;

        public AuftragAdresseAdapterRepository(MasterAuftragAdresseRepository master,
                                               DetailsGBAuftragAdresseRepository details,
                                               AuftragAdresseInfoRepository infos,
                                               GBAuftragAdresseGemarkungRepository gemarkungen,
                                               GBAuftragAdresseFilteredByHauptauftragRepository hauptaufträge)
        {
            this.master = master;
            repositories = new Repositories(master, master, details, infos, gemarkungen, hauptaufträge);
            master.DataTable.TableName = MasterAuftragAdresseRepository.AuftragAdresseTableName;
            details.DataTable.TableName = DetailsGBAuftragAdresseRepository.AuftragAdresseDetailsTableName;
            infos.DataTable.TableName = AuftragAdresseInfoRepository.AuftragAdresseInfoTableName;
            gemarkungen.DataTable.TableName = GBAuftragAdresseGemarkungRepository.AuftragAdresseGemarkungTableName;
            hauptaufträge.DataTable.TableName = GBAuftragAdresseFilteredByHauptauftragRepository.AuftragAdresseHauptauftragTableName;
        }

        /// <summary>
        /// The repositories of all its tables; the verifier clears their errors.
        /// </summary>
        public Repositories Repositories => repositories;

        public event EventHandler Loaded
        {
            add => master.Loaded += value;
            remove => master.Loaded -= value;
        }

        public event EventHandler Saved
        {
            add => master.Saved += value;
            remove => master.Saved -= value;
        }

        public event EventHandler Initialized
        {
            add => master.Initialized += value;
            remove => master.Initialized -= value;
        }

        public event EventHandler<OleDbDataAdapterEventArgs> Saving
        {
            add => master.Saving += value;
            remove => master.Saving -= value;
        }

        public bool ReadUncommited
        {
            get => master.ReadUncommited;
            set => repositories.Items.ForEach(r => r.ReadUncommited = value);
        }

        public ISelectQuery Query => master.Query;

        public DataTable DataTable => master.DataTable;

        public object DataSource => master.DataSource;

        public IDbConnectorTransaction CreateTransaction() => master.CreateTransaction();

        /// <summary>
        /// The other tables are loaded first, so that the master's Loaded finds them filled.
        /// </summary>
        public void Load()
        {
            foreach (var repository in repositories.Items.Where(r => r != master))
                repository.Load();
            master.Load();
        }

        public bool HasChanges() => repositories.Items.Any(r => r.HasChanges());

        public void RejectChanges() => repositories.Items.ForEach(r => r.RejectChanges());

        public bool HasErrors() => repositories.Items.Any(r => r.HasErrors());

        public void ResetErrors() => repositories.ClearErrors();

        /// <summary>
        /// The master rows are saved first, then the rows of the other tables.
        /// </summary>
        public void Save()
        {
            master.Save();
            foreach (var repository in repositories.Items.Where(r => r != master && r.HasChanges()))
                repository.Save();
        }

        public int GetKeyIndexOf(string id) => master.GetKeyIndexOf(id);

        public void MarkAllRowsDeleted() => repositories.DeleteAll();
    }
}
