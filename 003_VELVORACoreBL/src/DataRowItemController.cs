/*
 * Loads, creates and deletes one row through the data table repository passed to the base
 * controller. Load(id) first stores the id and hands it to the repository query when that query
 * supports ids, then runs the base Load. New does the same with the id value fixed at
 * construction.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.BL
{
	public class DataRowItemController<TId> : DefaultController, IDataRowItemController<TId>
	{
		private readonly TId newIdValue;

		public DataRowItemController(IDataTableRepository repository, TId newIdValue) : base(repository, null)
		{
			this.newIdValue = newIdValue;
		}

		private TId id;
		public TId Id
		{
			get => id;
			protected set => Set(ref id, value);
		}

		public IDataTableRepository DataTableRepository => Repository as IDataTableRepository;

		/// <summary>
		/// Assigns a changed value; the change notification is woven into the calling setter.
		/// </summary>
		private void Set<T>(ref T field, T value)
		{
			if(!Equals(field, value)) field = value;
		}


		public virtual bool IsDeletable()
		{
			return true;
		}

		public bool Delete()
		{
			if(!IsDeletable()) return false;

			DataTableRepository.MarkAllRowsDeleted();
			Save();

			return true;
		}

		public void Load(TId id)
		{
			SetId(id);
			Load();
		}

		private void SetId(TId id)
		{
			// A null id keeps the previous Id, so the query is given the last loaded id again.
			if(id != null) Id = id;
			var idSupporting = DataTableRepository.Query as IIdSupporting;
			if(idSupporting != null) idSupporting.Id = Id;
		}

		public void New()
		{
			Load(newIdValue);
		}

		public void RejectChanges()
		{
			DataTableRepository.RejectChanges();
		}
	}
}
