/*
 * Loads and saves Mitarbeitergruppe rows through the generic repository and keeps
 * GBMitarbeitergruppeStundensatz in step with them. Before a group row is deleted, its rate rows
 * are removed. After a group row is inserted, one zero-rate row is added per GBStundensatz entry.
 * InitEvents hooks the delete handler into every adapter the base creates, while OnSaving resets
 * the counter and hooks the insert handler for that save.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL
{
	public class MitarbeitergruppeRepository : DataRowItemRepository<MitarbeitergruppeItem, IMitarbeitergruppeItem>
	{
		public MitarbeitergruppeRepository(
			IDbConnector connector,
			[KeyFilter(VELVORA.GEObüro.Contracts.ViewTypes.Mitarbeitergruppe)] ISelectQuery query) : base(connector, query)
		{
			this.ReadOnlyColumnNames.Add("ID");
		}

		int newMitarbeitergruppeStundensatzRows;
		/// <summary>
		/// Holds the number of rate rows inserted for a new group during the current save. Each
		/// insert overwrites it, so after several new groups it holds the last group's count.
		/// </summary>
		public int NewMitarbeitergruppeStundensatzRows
		{
			get => this.newMitarbeitergruppeStundensatzRows;
			set
			{
				if (this.newMitarbeitergruppeStundensatzRows == value)
					return;
				this.newMitarbeitergruppeStundensatzRows = value;
				OnPropertyChanged(nameof(NewMitarbeitergruppeStundensatzRows));
			}
		}

		protected override void InitEvents()
		{
			base.InitEvents();
			base.AdapterCreated += (sender, e) =>
			{
				e.Adapter.RowUpdating += this.OnRowUpdating;
			};
		}

		protected override void OnSaving(OleDbDataAdapter adapter)
		{
			NewMitarbeitergruppeStundensatzRows = 0;
			// Added after the base handler that reads the new identity, so an inserted group's rows
			// get its database ID.
			adapter.RowUpdated += this.OnRowUpdated;
			base.OnSaving(adapter);
		}

		private void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
		{
			switch (e.StatementType) 
			{
				// Runs before the group's DELETE executes, so the dependent rate rows are removed
				// first.
				case StatementType.Delete:
					DeleteStundensatzRowsFromMitarbeitergruppe(e); 
					break;
			}
		}

		private void OnRowUpdated(object sender, OleDbRowUpdatedEventArgs e)
		{
			// Only an insert that succeeded gets rate rows; a failed or skipped row gets none.
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				AddStundensatzRowsForMitarbeitergruppe(e);
		}

		private void DeleteStundensatzRowsFromMitarbeitergruppe(OleDbRowUpdatingEventArgs e)
		{
			var sql = $@"
DELETE FROM GBMitarbeitergruppeStundensatz
where #Mitarbeitergruppe={e.Row["ID", DataRowVersion.Original]}";
			this.connector.ExecuteNonQuery(sql);
		}

		private void AddStundensatzRowsForMitarbeitergruppe(OleDbRowUpdatedEventArgs e)
		{
			var sql = $@"
INSERT INTO GBMitarbeitergruppeStundensatz([#Mitarbeitergruppe],[#Stundensatz],[StundensatzInnen],[StundensatzAussen])
SELECT {e.Row["ID", DataRowVersion.Current]},GBStundensatz.ID,0,0
FROM GBStundensatz";
			this.NewMitarbeitergruppeStundensatzRows = this.connector.ExecuteNonQuery(sql);
		}
	}
}
