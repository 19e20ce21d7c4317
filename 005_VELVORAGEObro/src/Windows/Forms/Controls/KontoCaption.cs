/*
 * Column caption provider that labels the KONTONUMMER and KONTONUMMER_ALT columns with the current
 * or the older VAT rates from the settings. Every other grid or lookup column is passed on to the
 * wrapped caption creator.
 */
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class KontoCaption : IColumnCaption
	{
		private readonly IColumnCaption columnCaption;
		private readonly IGEObüroEinstellungen einstellungen;

		public KontoCaption(ColumnCaptionCreator columnCaption, IGEObüroEinstellungen einstellungen)
		{
			this.einstellungen = einstellungen;
			this.columnCaption = columnCaption;

		}
		/// <summary>
		/// For rates 19 and 7 this gives "Kontonr. (UST 19 % | 7 %)". The floats are formatted with
		/// the current culture.
		/// </summary>
		private string GetCaption(float ust, float ustErmäßigt)
		{
			return string.Format("Kontonr. (UST {0} % | {1} %)", ust, ustErmäßigt);
		}
		private string GetCaptionKontonummer()
		{
			return GetCaption(einstellungen.Umsatzsteuer, einstellungen.UmsatzsteuerErmäßigt);
		}
		private string GetCaptionKontonummerAlt()
		{
			return GetCaption(einstellungen.UmsatzsteuerAlt, einstellungen.UmsatzsteuerErmäßigtAlt);
		}

		public string GetCaptionFor(GridColumn column)
		{
			// Field names are compared upper-cased, so "Kontonummer_Alt" also matches. The rates
			// are read on each call, so changed settings appear in captions requested afterwards.
			switch (column.FieldName.ToUpper())
			{
				case "KONTONUMMER":
					return GetCaptionKontonummer();
				case "KONTONUMMER_ALT":
					return GetCaptionKontonummerAlt();
				default:
					return columnCaption.GetCaptionFor(column);
			}
		}

		public string GetCaptionFor(LookUpColumnInfo columnInfo)
		{
			switch (columnInfo.FieldName.ToUpper())
			{
				case "KONTONUMMER":
					return GetCaptionKontonummer();
				case "KONTONUMMER_ALT":
					return GetCaptionKontonummerAlt();
				default:
					return columnCaption.GetCaptionFor(columnInfo);
			}
		}
	}
}
