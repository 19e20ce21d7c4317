/*
 * Decides whether cost lines in the order cost view may be added, deleted or edited. Every check
 * first asks a default ID-selection policy built around the view model. Only when that policy
 * allows the action does this class apply its own rules about invoice data and the billed flag.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Dal;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten
{
	public class AuftragNebenkostenPolicy : IPolicy
	{
		private readonly IdSelectionsPolicy defaultMultiObjectViewPolicy;

		public AuftragNebenkostenPolicy([KeyFilter(ViewTypes.AuftragNebenkosten)] MultiObjektViewModel viewModel)
		{
			// The view model reaches the nested policy objects through a lambda that returns it.
			defaultMultiObjectViewPolicy = new(new(() => viewModel));
		}

		public bool AllowAdd()
		{
			return defaultMultiObjectViewPolicy.AllowAdd();
		}

		public bool IsDeletable(object value)
		{
			if (!defaultMultiObjectViewPolicy.IsDeletable(value))
				return false;

			AuftragNebenkostenItem? nebenkosten = GetItem(value);
			// A line that already has invoice data can't be deleted; values GetItem can't wrap
			// stay deletable if the default policy allows it.
			if (nebenkosten is not null && nebenkosten.Rechnungsdaten.HasValue)
				return false;

			return true;
		}

		public bool IsEditable(object value, string name, bool isNewRow)
		{
			if (!defaultMultiObjectViewPolicy.IsEditable(value, name, isNewRow))
				return false;

			bool isEditable = true;
			AuftragNebenkostenItem? nebenkosten = GetItem(value);
			switch (name)
			{
				// These two columns come from the joined invoice data and are never editable here.
				case "#Artikelstamm":
				case "#Rechnungsdaten":
					isEditable = false;
					break;
				case "Datum":
				case "Anzahl":
				case "Betrag":
					// Date, quantity and amount are locked once the line is billed; values that
					// can't be wrapped remain editable.
					isEditable = nebenkosten is null || !nebenkosten.Abgerechnet;
					break;
				case "abgerechnet":
					// The billed flag can only be changed while no invoice data is assigned.
					isEditable = nebenkosten is null || nebenkosten.Rechnungsdaten is null;
					break;
			}
			return isEditable;
		}

		/// <summary>
		/// Accepts either an item or a DataRowView, whose row it wraps in a new item; any other
		/// value gives null.
		/// </summary>
		private AuftragNebenkostenItem? GetItem(object value)
		{
			AuftragNebenkostenItem? nebenkosten = null;

			if (value is AuftragNebenkostenItem auftragNebenkosten)
				nebenkosten = auftragNebenkosten;
			else if (value is DataRowView row)
				nebenkosten = new AuftragNebenkostenItem(row.Row);

			return nebenkosten;
		}
	}
}
