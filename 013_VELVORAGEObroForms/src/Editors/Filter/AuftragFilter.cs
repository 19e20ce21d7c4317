/*
 * Find filter for order lists that limits rows according to the current user's order right. A
 * department right limits by responsible employee IDs, and an own-orders right by the user's ID.
 * Any other right limits by the selected company, unless it is a diary context with other
 * companies allowed, in which case there is no restriction. Archived orders can also be excluded.
 * All inputs are read through delegates each time filtering begins, and the result is ANDed onto
 * the view's current RowFilter.
 */
using System;
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class AuftragFilter : IFindFilter
	{
		/// <summary>
		/// When true, together with the delegate allowing other companies in the diary, the company
		/// restriction is dropped for rights other than department and own orders.
		/// </summary>
		public bool IsTagebuch { get; set; }
		private readonly DefaultFilter defaultFilter;
		private readonly IFirmaSelection firmaSelection;
		private readonly Func<bool> getInTagebuchAuchFremdfirmenAllowed;
		private readonly Func<Auftragsrecht> getAuftragsrecht;
		private readonly Func<int> getMitarbeiterId;
		private readonly Func<string> getAbteilungMitarbeiterId;
		/// <summary>
		/// Defaults to true, so archived orders are shown unless the caller turns this off.
		/// </summary>
		public bool ShowArchivierte { get; set; } = true;

		public AuftragFilter(IFirmaSelection firmaSelection,
			Func<bool> getInTagebuchAuchFremdfirmenAllowed,
			Func<Auftragsrecht> getAuftragsrecht,
			Func<int> getMitarbeiterId,
			Func<string> getAbteilungMitarbeiterId)
		{
			this.defaultFilter = new DefaultFilter();
			this.firmaSelection = firmaSelection;
			this.getInTagebuchAuchFremdfirmenAllowed = getInTagebuchAuchFremdfirmenAllowed;
			this.getAuftragsrecht = getAuftragsrecht;
			this.getMitarbeiterId = getMitarbeiterId;
			this.getAbteilungMitarbeiterId = getAbteilungMitarbeiterId;
		}

		#region IFindFilter Members

		public string GetFindFilterColumns(string filterText)
		{
			return null;
		}

		#endregion

		private string GetAuftragFilter()
		{
			string filterByAuftragsrecht = GetFilterByAuftragsrecht();

			// The archive condition is added after the right-based condition, never instead of it.
			return HideArchivierteAufträge(filterByAuftragsrecht);
		}

		private string HideArchivierteAufträge(string filterByAuftragsrecht)
		{
			if(!ShowArchivierte)
			{
				// " AND " is inserted only when there is already a condition. An empty or null
				// input gives just "[archiviert] = 0".
				if (filterByAuftragsrecht != null && filterByAuftragsrecht.Length > 0)
				{
					filterByAuftragsrecht += " AND ";
				}
				filterByAuftragsrecht += "[archiviert] = 0";
			}
			return filterByAuftragsrecht;
		}

		private string GetFilterByAuftragsrecht()
		{
			Auftragsrecht recht = getAuftragsrecht();

			switch (recht)
			{
				case Auftragsrecht.EigeneAbteilung:
					// The delegate must return a comma-separated ID list. "3,7" gives
					// "[#Mitarbeiter#verantwortlich] in (3,7)". An empty string would leave "in
					// ()".
					return "[#Mitarbeiter#verantwortlich] in (" + getAbteilungMitarbeiterId() + ")";
				case Auftragsrecht.EigeneAufträge:
					// For employee 12 this gives "[#Mitarbeiter#verantwortlich]=12".
					return string.Format("[#Mitarbeiter#verantwortlich]={0}", getMitarbeiterId());
				default:
					// This is reached for every right other than the two above. String.Empty means
					// no restriction from the right.
					if(IsTagebuch && getInTagebuchAuchFremdfirmenAllowed())
					{
						return String.Empty;
					}

					return GetFirmaFilter();
			}
		}

		private string GetFirmaFilter()
		{
			// A missing company or any negative ID gives no company restriction.
			if (!firmaSelection.FirmaId.HasValue || firmaSelection.FirmaId < 0)
			{
				return String.Empty;
			}

			// For company 5 this gives "([#Firma]=5 OR [#Firma] IS NULL)", so orders without a
			// company stay visible.
			return string.Format("([#Firma]={0} OR [#Firma] IS NULL)", firmaSelection.FirmaId);
		}

		#region IFilter Members

		public void BeginFiltering(object dataSource)
		{
			// The DefaultFilter runs first. The order condition is then combined with the
			// RowFilter the view holds at that point.
			defaultFilter.BeginFiltering(dataSource);
			DataView view = (DataView)dataSource;
			// ConditionBuilder starts from the view's existing RowFilter, and the order condition
			// is added to it. The AND-combined result replaces the RowFilter.
			ConditionBuilder builder = new ConditionBuilder(view.RowFilter);
			builder.AddBedingung(GetAuftragFilter());
			view.RowFilter = builder.ToConditionWithAND();
		}

		public void EndFiltering(object dataSource)
		{
			defaultFilter.EndFiltering(dataSource);
		}

		public string GetInitFilterInput()
		{
			return null;
		}

		public string GetFilterInput(string inputText, object dataSource)
		{
			return defaultFilter.GetFilterInput(inputText, dataSource);
		}

		#endregion

		/// <summary>
		/// Always false. Input is never given custom filtering by this filter.
		/// </summary>
		public bool CustomFilter(string inputText, object dataSource)
		{
			return false;
		}
	}
}
