/*
 * Invoice lookup filter that hands view filtering to a DefaultFilter and returns typed input
 * unchanged. GetFilter offers an extra condition chosen by FilterTyp.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class RechnungFilter : IFindFilter
	{
		private readonly DefaultFilter filter;

		public bool NurKontenMitKontotyp { get; set; } = false;

		public RechnungFilterTyp FilterTyp { get; set; }

		public string GetFindFilterColumns( string filterText )
		{
			return null;
		}

		public string GetInitFilterInput()
		{
			return null;
		}

		public RechnungFilter()
		{
			filter = new DefaultFilter();
		}

		public void BeginFiltering( object dataSource )
		{
			filter.BeginFiltering( dataSource );
		}

		public void EndFiltering( object dataSource )
		{
			filter.EndFiltering( dataSource );
		}

		public string GetFilterInput( string inputText, object dataSource )
		{
			return inputText;
		}

		/// <summary>
		/// Only OffeneRechnungenFilter produces a condition: rows with no ENDE and a #Vorgangsart
		/// other than 5. Alle and any other value return an empty string.
		/// </summary>
		public string GetFilter()
		{
			switch ( FilterTyp )
			{
				case RechnungFilterTyp.Alle:
					break;

				case RechnungFilterTyp.OffeneRechnungenFilter:
					return $"[ENDE] IS NULL and [#Vorgangsart] <> 5";
			}

			return string.Empty;
		}
	}
}
