namespace VELVORA.GEObüro.Kontoauszüge
{
	using Data;
	using global::VELVORA.GEObüro.Data.OleDb;
	using DAL;

	using global::System;
	using global::System.CodeDom.Compiler;
	using global::System.ComponentModel;
	using global::System.Data;
	using global::System.Diagnostics;
	using global::System.Runtime.CompilerServices;

	using Core.BL;
	using Core.Commands;
	using Core.Contracts;
	using Core.Contracts.Data;

	using Contracts.Data;

	/// <summary>
	/// Provides a view model for the <see cref="BuchungenView" />.
	/// Shows that, buchungs are readonly, if accounting is already closed.
	/// </summary>
	public class BuchungsViewModel : IBuchungsViewModel, INotifyPropertyChanged
	{
		#region Fields

		readonly BuchungsVerteilungsController controller;
		#endregion                             

		#region Constructor

		public static IBuchungsViewModel CreateRechnungsBuchungen
		(
			int rechnungsId,
			int auftragsId,
			IFirmaSelection firma,
			int? lastBuchungId,
			decimal kontoauszugsBetrag
		)
		{
			var query = new RechnungsBuchungenQuery();
			return CreateModel(rechnungsId, auftragsId, firma, query, lastBuchungId, "#Vorgangsart > 1 AND #Vorgangsart < 10", kontoauszugsBetrag);
		}

		public static IBuchungsViewModel CreateEingangsdRechnungsBuchungen
		(
			int id,
			int auftragsId,
			IFirmaSelection firma,
			int? lastBuchungId,
			int eingangsRechnungVorgangsartId,
			decimal kontoauszugsBetrag
		)
		{
			var query = new EingangsRechnungsBuchungenQuery();
			var filter = $"#Vorgangsart = {eingangsRechnungVorgangsartId}";
			return CreateModel(id, auftragsId, firma, query, lastBuchungId, filter, kontoauszugsBetrag);
		}

		private static BuchungsViewModel CreateModel
		(
			int rechnungsId,
			int auftragsId,
			IFirmaSelection firma,
			ISelectQuery query,
			int? lastBuchungId,
			string filter,
			decimal kontoauszugsBetrag
		)
		{
			var filterDescriptions = new ColumnFilterDescription {ColumnName = "#Auftrag"};
			filterDescriptions.SetId(auftragsId);

			var vorgangsQuery = new VorgangsQuery(firma, filterDescriptions)
			{
				Filter = filter,
				KeineGeldbeträge = false,
				NurRechnungsVorgänge = true
			};

			var controller = new BuchungsVerteilungsController(
				new BuchungsSignRepository(GBDB.Instance, query),
				new VorgangsRepository(GBDB.Instance, vorgangsQuery));
			var model = new BuchungsViewModel(controller, new RowPolicyManager(lastBuchungId), kontoauszugsBetrag);

			controller.Load(rechnungsId);

			return model;
		}

		#endregion

		#region Properties

		[CompilerGenerated]
		private object dataSource;

		public object DataSource
		{
			[CompilerGenerated]
			get { return dataSource; }
			[CompilerGenerated]
			private set
			{
				if (Equals(dataSource, value)) return;

				dataSource = value;
				OnPropertyChanged(nameof(IBuchungsViewModel.DataSource));
            }
		}

		[CompilerGenerated]
		private object vorgangsDataSource;

		public object VorgangsDataSource
		{
			[CompilerGenerated]
			get { return vorgangsDataSource; }
			[CompilerGenerated]
			private set
			{
				if (Equals(vorgangsDataSource, value)) return;

				vorgangsDataSource = value;
				OnPropertyChanged(nameof(IBuchungsViewModel.VorgangsDataSource));
            }
		}

		public DefaultCommand SaveCommand { get; }
		public decimal KontoauszugsBetrag { get; }

		[CompilerGenerated]
		private decimal bestehenderBuchungsBetrag;

		public decimal BestehenderBuchungsBetrag
		{
			[CompilerGenerated]
			get { return bestehenderBuchungsBetrag; }
			[CompilerGenerated]
			private set
			{
				if (decimal.Equals(bestehenderBuchungsBetrag, value)) return;

				bestehenderBuchungsBetrag = value;
				OnPropertyChanged(nameof(IBuchungsViewModel.DiffBetrag));
				OnPropertyChanged(nameof(IBuchungsViewModel.BestehenderBuchungsBetrag));
            }
		}

		public decimal DiffBetrag => controller.GetSum() - this.BestehenderBuchungsBetrag;

		public IPolicyManager PolicyManager { get; }
		#endregion

		#region Ctor

		public BuchungsViewModel
		(
			BuchungsVerteilungsController controller,
			IPolicyManager policyManager,
			decimal kontoauszugsBetrag
        )
		{
			this.controller = controller;
			this.KontoauszugsBetrag = kontoauszugsBetrag;

			SaveCommand = new DefaultCommand(o => controller.Save(), _ => controller.VerifyInput());

			controller.Loading += (_, __) => UnSubscribeFromTableEvents();
			InitBetragNegieren(controller);
			InitBinding(controller);
			controller.Loaded += (_, __) => SubscribeToTableEvents();

			this.PolicyManager = policyManager;
		}

		private void InitBetragNegieren
		(BuchungsVerteilungsController controller) => controller.Loaded += (_, __) =>
		{
			var table = (DataTable) controller.DataSource;
			CreateColumnBetragNegiert(table);
			Negiere(table, "Betrag", "BetragNegiert");
			SetColumnToNotAllowNull(table);
		};

		private void SetColumnToNotAllowNull(DataTable table) => table.Columns["BetragNegiert"].AllowDBNull = false;

		private void InitBinding(BuchungsVerteilungsController controller) => controller.Loaded += (_, __) =>
		{
			DataSource = controller.DataSource;
			VorgangsDataSource = controller.VorgangsDataSource;

			BestehenderBuchungsBetrag = this.controller.GetSum() - this.KontoauszugsBetrag;
		};

		private void CreateColumnBetragNegiert(DataTable table)
		{
			if(!table.Columns.Contains("BetragNegiert"))
				table.Columns.Add("BetragNegiert", typeof(decimal));
		}

		private void Negiere(DataTable table, string vonColumn, string nachColumn)
		{
			foreach (DataRow row in table.Rows)
			{
				var unchanged = row.RowState == DataRowState.Unchanged;
				NegiereRow(row, vonColumn, nachColumn);
				if (unchanged) row.AcceptChanges();
			}
		}

		/// <remarks>
		/// This handler is only allowed to modify Entity rows,
		/// so that not <see cref="DataRow"/> properties
		/// are used in SaveCommand.CanExecute() to display if
		/// some changes have been made.
		/// Because the sum is used.
		/// </remarks>
		private void NegiereRow(DataRow row, string vonColumn, string nachColumn)
		{
			row[nachColumn] = row[vonColumn];
			if(row[nachColumn] is decimal) row[nachColumn] = (decimal) row[nachColumn] * -1M;
        }

		private void UnSubscribeFromTableEvents()
		{
			if (DataSource != null)
			{
				var table = (DataTable) DataSource;

				table.RowChanged -= Buchungen_RowChanged;
				table.RowDeleted -= DataTable_RowDeleted;
			}
		}

		private void SubscribeToTableEvents()
		{
			if (DataSource != null)
			{
				var table = (DataTable) DataSource;

				table.RowChanged += Buchungen_RowChanged;				
				table.RowDeleted += DataTable_RowDeleted;
			}
		}

		private void DataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			SaveCommand.RaiseCanExecuteChanged();
			OnPropertyChanged(nameof(IBuchungsViewModel.DiffBetrag));
		}

		private void Buchungen_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			try
			{
				UnSubscribeFromTableEvents();
				NegiereRow(e.Row, "BetragNegiert", "Betrag");
				SaveCommand.RaiseCanExecuteChanged();
				OnPropertyChanged(nameof(IBuchungsViewModel.DiffBetrag));
			}
			finally
			{
				SubscribeToTableEvents();
            }
		}

		#endregion

		#region INotifyPropertyChanged

		[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
		public event PropertyChangedEventHandler PropertyChanged;

		[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
		[DebuggerNonUserCode]
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
			=> OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

		[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
		[DebuggerNonUserCode]
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
			=> PropertyChanged?.Invoke(this, eventArgs);

		#endregion

		#region Inner classes

		class BuchungsPolicy : IPolicy
		{
			private readonly int? lastReadOnlyBuchungsId;

			public BuchungsPolicy(int? lastReadOnlyBuchungsId)
			{
				this.lastReadOnlyBuchungsId = lastReadOnlyBuchungsId;
			}

			public bool AllowAdd() => true;

			public bool IsDeletable(object value)
			{
				var row = GetRow(value);

				return row.Row.RowState == DataRowState.Added
					   || row.Row.RowState == DataRowState.Modified
					   || !this.IsReadOnly(row);
			}

			private DataRowView GetRow(object value) => value as DataRowView;

			public bool IsEditable(object value, string name, bool isNewRow)
			{
				var row = GetRow(value);

				return row == null
					   || row.IsNew
					   || row.Row.RowState == DataRowState.Added
					   || !this.IsReadOnly(row);
			}

			private bool IsReadOnly(DataRowView row)
			{
				var id = (int)row["ID"];
				var buchungsartId = (int)row["#Buchungsart"];

				if (lastReadOnlyBuchungsId.HasValue && id > 0 && id <= lastReadOnlyBuchungsId)
					return true;

				return buchungsartId == -1;
			}
		}

		class RowPolicyManager : IPolicyManager
		{
			private BuchungsPolicy policy;

			public RowPolicyManager(int? lastReadOnlyBuchungsId)
			{
                this.policy = new BuchungsPolicy(lastReadOnlyBuchungsId);
			}

			public IPolicy GetPolicyBy(object value) => this.policy;
		}
		#endregion
	}
}
