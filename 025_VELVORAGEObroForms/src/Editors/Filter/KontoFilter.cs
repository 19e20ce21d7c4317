/*
 * Account lookup filter that returns typed search unchanged for the columns Kontonummer and
 * Kontoname. GetFilter builds a condition with ConditionBuilder from FilterTyp, KontoTyp,
 * NurKontenMitKontotyp and GesperrteKontenAnzeigen.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class KontoFilter : IFindFilter
	{
		private readonly DefaultFilter filter;

		private const string auswahlFilter = "[gesperrt] = False";

		public bool NurKontenMitKontotyp { get; set; } = false;

		public KontoFilterTyp FilterTyp { get; set; }

		public bool GesperrteKontenAnzeigen { get; set; }

		public string GetFindFilterColumns( string filterText )
		{
			return "Kontonummer;Kontoname";
		}

		public string GetInitFilterInput()
		{
			return auswahlFilter;
		}

		/// <summary>
		/// GetFilter reads this only for FilterTyp.TypeFilter.
		/// </summary>
		public KontoTyp KontoTyp { get; set; } = KontoTyp.ErlöskontoOderAufwandskonto;


		public KontoFilter()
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
		/// Type conditions are ORed inside subCb, and that group is ANDed with the not-locked
		/// condition. Example: NichtBank with NurKontenMitKontotyp false gives the Bank exclusion
		/// OR "[#Kontotyp] IS NULL", plus "[gesperrt] = False" unless GesperrteKontenAnzeigen is
		/// set.
		/// </summary>
		public string GetFilter()
		{
			var cb = new ConditionBuilder();
			var subCb = new ConditionBuilder();

			switch ( FilterTyp )
			{
				case KontoFilterTyp.ErlösOderAufwand:
					subCb.AddBedingung( $"[#Kontotyp] IN ({(int)KontoTyp.Erlöskonto}, {(int)KontoTyp.Aufwandskonto})" );
					break;

				case KontoFilterTyp.NichtBank:
					subCb.AddBedingung( $"[#Kontotyp] != {(int)KontoTyp.Bank}" );
					break;

				case KontoFilterTyp.TypeFilter:
					subCb.AddBedingung( $"[#Kontotyp] = {(int)KontoTyp}" );
					break;

				case KontoFilterTyp.Alle:
					break;
			}

			// Accounts without a type are included unless only typed accounts are wanted; with
			// Alle no type condition is added at all.
			if ( FilterTyp != KontoFilterTyp.Alle && !NurKontenMitKontotyp )
			{
				subCb.AddBedingung( "[#Kontotyp] IS NULL" );
			}

			cb.AddBedingung( subCb.ToConditionWithOR( true ) );

			if ( !GesperrteKontenAnzeigen )
			{
				cb.AddBedingung( auswahlFilter );
			}

			return cb.ToConditionWithAND();
		}
	}
}
