/*
 * Controls the Tagezeile grid data, extending the generic data-row controller with a verifier and
 * Tagezeile-specific actions. It moves selected rows to another Auftrag, but only after checking
 * that none are billed. It opens the Tagebuch for a row's employee and date. It reacts to edits of
 * "Soll#Dauer" by copying that value into the actual duration and recomputing the cost. All of
 * this state lives in the repository's DataTable, and the column listener is attached once in the
 * constructor.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.Auftragsarten.Models;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL.Tagebuch;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	public class TagezeileController : DataRowItemController<int[]>
	{
		private readonly TätigkeitsartRepository tätigkeitsartRepository;
		private readonly AuftragsartMitarbeitergruppeRepository mitarbeitergruppeRepository;
		private readonly TagezeileCalculator tagezeileCalculator;
		private readonly ITagebuchParameter tagebuchParameter;
		private readonly GEObüro.Contracts.IGEObüroParameter geobüroParameter;
		private readonly IExecutor executor;
		private readonly Func<bool> allowMitarbeiterChanging;
		private readonly Lazy<IAuftragSelectService> auftragSelectServiceFactory;

		public TagezeileController(
			TagezeileRepository tagezeileRepository,
			TätigkeitsartRepository tätigkeitsartRepository,
			AuftragsartMitarbeitergruppeRepository mitarbeitergruppeRepository,
			TagezeileVerifier verifier,
			TagezeileCalculator tagezeileCalculator,
			ITagebuchParameter tagebuchParameter,
			GEObüro.Contracts.IGEObüroParameter geobüroParameter,
			IExecutor executor,
			Func<bool> allowMitarbeiterChanging,
			Lazy<IAuftragSelectService> auftragSelectServiceFactory)
			: base(tagezeileRepository, new int[] { -1 })
		{
			Verifier = verifier;
			this.tätigkeitsartRepository = tätigkeitsartRepository;
			this.mitarbeitergruppeRepository = mitarbeitergruppeRepository;
			this.auftragSelectServiceFactory = auftragSelectServiceFactory;
			this.tagezeileCalculator = tagezeileCalculator;
			this.tagebuchParameter = tagebuchParameter;
			this.geobüroParameter = geobüroParameter;
			this.executor = executor;
			this.allowMitarbeiterChanging = allowMitarbeiterChanging;
			// Subscribing here means every column change in the shared DataTable passes through
			// DataTable_ColumnChanged for the controller's whole lifetime.
			this.DataTableRepository.DataTable.ColumnChanged += DataTable_ColumnChanged;
		}

		public List<int> GetHiddenTätigkeitsartenFor(int auftragId)
		{
			return tätigkeitsartRepository.GetHiddenTätigkeitsartenFor(auftragId);
		}

		public List<int> GetHiddenMitarbeitergruppenFor(int auftragId)
		{
			return mitarbeitergruppeRepository.GetMitarbeitergruppenFromAuftrag(auftragId);
		}

		/// <summary>
		/// A null or empty selection, or a cancelled dialog, returns without touching any row.
		/// Otherwise every row receives the chosen Auftrag id.
		/// </summary>
		public void MoveTagezeilenToAuftrag(DataRow[] rows)
		{
			if(rows == null)
			{
				return;
			}

			if(rows.Length == 0)
			{
				return;
			}

			// The Lazy wrapper means the select service is only built the first time a move
			// actually needs the dialog.
			var auftragId = auftragSelectServiceFactory.Value.ChooseAuftragId();

			if(!auftragId.HasValue)
			{
				return;
			}

			foreach(var item in rows)
			{
				item["#Auftrag"] = auftragId.Value;
			}
		}

		/// <summary>
		/// New rows and rows belonging to another employee are ignored. The second check is skipped
		/// when allowMitarbeiterChanging returns true.
		/// </summary>
		public void ExecuteTagebuch(object obj)
		{
			var item = new TagezeileItem((DataRow)obj);
			if(item.IsNew())
			{
				return;
			}

			if(!IsCurrentMitarbeiter(item))
			{
				return;
			}

			// Passes the employee id and date as a tuple to the executor under the key "Tagebuch".
			executor.Execute("Tagebuch", (item.MitarbeiterId, item.Datum));
		}

		private bool IsCurrentMitarbeiter(TagezeileItem item)
		{
			return allowMitarbeiterChanging() || geobüroParameter.MitarbeiterID == item.MitarbeiterId;
		}

		/// <summary>
		/// This runs only when "Soll#Dauer" changes and AuftragsMitarbeiterstundenTrennen is false.
		/// If the employee's day is not yet evaluated, the actual duration takes over the target
		/// duration. For example, Soll 3.5 becomes Ist 3.5, and the cost is then recalculated from
		/// that Ist value.
		/// </summary>
		private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if(e.Column.ColumnName == "Soll#Dauer"
				&& tagebuchParameter.AuftragsMitarbeiterstundenTrennen == false)
			{
				var item = new TagezeileItem(e.Row);
				if(tagezeileCalculator.GetAusgewertet(item.MitarbeiterId, item.Datum) == false)
				{
					item.IstDauer = item.SollDauer;
					item.Kosten = tagezeileCalculator.GetKosten(item.MitarbeiterId, e.Row, "_Kosten", "_Ist#Dauer", Convert.ToDecimal(item.IstDauer));
				}
			}
		}

		/// <summary>
		/// Returns false as soon as any row is billed or linked to Rechnungsdaten. An empty array
		/// yields true.
		/// </summary>
		public bool CanMoveToAuftrag(DataRow[] rows)
		{
			foreach(var row in rows)
			{
				var item = new TagezeileItem(row);
				if(item.Abgerechnet)
				{
					return false;
				}

				if(item.RechnungsdatenId != null)
				{
					return false;
				}
			}

			return true;
		}
	}
}
