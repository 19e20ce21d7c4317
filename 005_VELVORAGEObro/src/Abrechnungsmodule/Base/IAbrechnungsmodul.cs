/*
 * Module contract bundling identity (ID, Kurzname, Name, Klassenname), Konfiguration and Optionen,
 * licensing and lock state, default account IDs, an optional Buchungsart, GUID lists and XML file
 * names. Calculations are created from a GUID passed either as a string or as a Guid.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using KoStat.Data;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IAbrechnungsmodul
	{
		IOptionen Optionen { get; set; }

		void ResetBerechnungen();

		/// <summary>
		/// The dictionary defaults to null, so implementations must also handle an Init call that
		/// has no database configuration.
		/// </summary>
		void Init(System.Collections.Generic.Dictionary<string, string> konfigurationFromDbDict = null);

		int ID { get; set; }
		string Datum { get; }
		string Land { get; }

		AbrechnungsmodulKonfiguration Konfiguration { get; }

		ImageList IconImageList { get; }
		string Klassenname { get; }

		string Kurzname { get; set; }

		string Name { get; set; }


		bool IsLizenziert { get; }

		/// <summary>
		/// A locked module offers no services for new estimates.
		/// </summary>
		bool IsGesperrt { get; }

		int? KontoId { get; set; }

		int? AbschlagskontoId { get; set; }

		/// <summary>
		/// Nullable: null leaves the booking kind unset.
		/// </summary>
		Buchungsart? Buchungsart { get; set; }


		#region RBC - Vorbelegungs-Vermessungstyps
		string GesetzUndVerordnungsblattDatum { get; }

		string DatumInkraft { get; }

		/// <summary>
		/// 	Wenn die Guids hier drin sind dann sind die Berechnungen im Abrechnungsmodul immer ausgeblendet
		/// </summary>
		string[] HiddenGuids { get; }


		string[] UnlicensedGuids { get; }

		string[] VisibleGuids { get; }

		string XmlFileName { get; }

		string AmtXmlFileName { get; }

		bool ShowArtikel { get; }

		bool IsMitarbeiterInnenUstFrei();

		AbrechnungsartBerechnung CreateBerechnung(string guid);

		AbrechnungsartBerechnung CreateBerechnung(Guid guid);

		#endregion
	}
}
