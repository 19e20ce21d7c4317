/*
 * Decides add, delete and edit rights for Tagezeile rows. The generic IdSelections policy always
 * decides first, and this class can only narrow its answer. Deletion is refused for rows that have
 * Rechnungsdaten or already-evaluated hours. Editing is restricted per column name.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	/// <summary>
	/// Regelt allgemeine Bearbeitungsrechte dieser Ansicht.
	/// Prüft IdSelections.
	/// </summary>
	public class TagezeilePolicy : IPolicy
	{
		private readonly IdSelectionsPolicy defaultMultiObjectViewPolicy;
		private readonly TagezeileCalculator tagezeileCalculator;
		private readonly ITagebuchParameter tagebuchParameter;

		public TagezeilePolicy(
			[KeyFilter(ViewTypes.Tagebuch)]
			MultiObjektViewModel viewModel,
			TagezeileCalculator tagezeileCalculator,
			ITagebuchParameter tagebuchParameter)
		{
			// The view model is wrapped in a Lazy, so the generic policy reads its selections only
			// when a check runs.
			defaultMultiObjectViewPolicy = new IdSelectionsPolicy(new Lazy<IIdSelections>(() => viewModel));
			this.tagezeileCalculator = tagezeileCalculator;
			this.tagebuchParameter = tagebuchParameter;
		}

		public bool AllowAdd()
		{
			return defaultMultiObjectViewPolicy.AllowAdd();
		}

		public bool IsDeletable(object value)
		{
			if(defaultMultiObjectViewPolicy.IsDeletable(value) == false)
			{
				return false;
			}

			TagezeileItem item = GetItem(value);

			return !ExistsRechnungsdaten(item)
				&& !IsAusgewertet(item);
		}

		public bool IsEditable(object value, string name, bool isNewRow)
		{
			if(defaultMultiObjectViewPolicy.IsEditable(value, name, isNewRow) == false)
			{
				return false;
			}

			bool editable = true;

			TagezeileItem item = GetItem(value);
			if(item != null)
			{
				// A row that reports itself as new also counts as new, even if the caller passed
				// false.
				isNewRow = isNewRow || item.IsNew();
			}

			// Columns not listed here stay editable. With a null item, "abgerechnet" stays
			// editable because ExistsRechnungsdaten returns false.
			switch(name)
			{
				case "abgerechnet":
					// Nur freigeben, wenn kein Rechnungsdatensatz
					editable = !ExistsRechnungsdaten(item);
					break;
				case "Datum":
				case "#Mitarbeiter":
					// Nur änderbar, wenn neu
					editable = isNewRow;
					break;
				case "#Rechnungsdaten":
				case "außerorts":
				case "Bis":
				case "#Artikelstamm":
				case "Start_Uhrzeit":
				case "_Ist#Dauer":
				case "Pause":
					editable = false;
					break;
			}

			return editable;
		}

		private bool ExistsRechnungsdaten(TagezeileItem item)
		{
			return item != null
				&& item.RechnungsdatenId != null;
		}

		/// <summary>
		/// Accepts a TagezeileItem or a DataRowView. Any other value yields null.
		/// </summary>
		private TagezeileItem GetItem(object value)
		{
			TagezeileItem item = null;
			if(value is TagezeileItem tzItem)
			{
				item = tzItem;
			}
			else if(value is DataRowView rowView)
			{
				item = new TagezeileItem(rowView.Row);
			}

			return item;
		}

		private bool IsAusgewertet(TagezeileItem item)
		{
			if(item == null)
			{
				return false;
			}

			// Hours count as evaluated only if Ist is non-zero. Then either
			// AuftragsMitarbeiterstundenTrennen is set, or the calculator reports the employee's
			// day as evaluated; with the flag set, the calculator is not called.
			return item.IstDauer != 0
				&& (tagebuchParameter.AuftragsMitarbeiterstundenTrennen
				|| tagezeileCalculator.GetAusgewertet(item.MitarbeiterId, item.Datum));
		}
	}
}
