/*
 * Loads a set of booking rows through the base item controller, together with a separate Vorgang
 * repository. After loading, it records the total of the Betrag column, and input counts as valid
 * only while the current total still equals that recorded total.
 */
namespace VELVORA.GEObüro.Kontoauszüge
{
	using System.Data;
	using System.Linq;

	using Core.Contracts.Controller;
	using Core.BL;
	using Core.Contracts.Data;
	using Data;

    public class BuchungsVerteilungsController : ItemController<Core.Data.DataRowItem, IDataRow, int>
	{
	    private readonly VorgangsRepository vorgangsRepository;

	    public object VorgangsDataSource => vorgangsRepository.DataTable;

		public BuchungsVerteilungsController(BuchungsSignRepository repository, VorgangsRepository vorgangsRepository)
			: base(repository, -1, null)
		{
		    this.vorgangsRepository = vorgangsRepository;
		}

		protected override void OnLoaded()
		{
			vorgangsRepository.Load();
		    base.OnLoaded();
			sum = this.GetSum();
		}

		public decimal GetSum()
			=> this.DataTableRepository.DataTable
				.AsEnumerable()
				.Where(row => row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
				.Select(row => (decimal) row["Betrag"])
				.Sum();

		#region Validate
		decimal sum;

		/// <summary>
		/// For example, if the total was 100 at load time and the rows are re-split as 60 and 40,
		/// the input is still valid; 60 and 30 is not.
		/// </summary>
		public bool VerifyInput() => sum == GetSum();

		#endregion
	}
}
