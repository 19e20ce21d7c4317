/*
 * Read-only view of existing calculations. It exposes the originating ÖRF module, the Auftragsart
 * account and Kurzname, and the calculations as plain, output and ordered collections. It also
 * exposes Kostenträger items and IDs, invoice IDs, the UstAbrechnung mode, the output, and flags
 * that choose where fees are billed.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// 	Informationen zu einer vorhandenen Berechnung: Hilfsklasse für Stanadardmodul
	/// </summary>
	public interface IBerechnungsInfo
	{
		/// <summary>
		/// 	(ÖRF)Modul in dem die Berechnung erzeugt wurde
		/// </summary>
		IAbrechnungsmodul ÖrfModul { get; }

		/// <summary>
		/// Nullable, so the account ID can be absent.
		/// </summary>
		int? AuftragsartKontoId { get; }

		string AuftragsartKurzname { get; }

		AbrechnungsartBerechnung[] Berechnungen { get; }

		AufteilungsManager.AUFTEILUNGSART Aufteilungsart { get; }

		AbrechnungsartBerechnung[] AusgabeBerechnungen { get; }

		/// <summary>
		/// Unlike the two arrays, this is an IEnumerable, so it can be evaluated anew on each
		/// enumeration.
		/// </summary>
		IEnumerable<AbrechnungsartBerechnung> OrderedBerechnungen { get; }

		int AuftragsID { get; }

		IKostenträgerItem[] KostenträgerItems { get; }

		bool IsÖrf { get; }

		bool IsERechnungAktiv { get; }

		int KostenträgerID { get; }

		int KostenträgerAdressID { get; }

		int RechnungsID { get; }

		int[] RechnungsIDs { get; }

		UstAbrechnung UstAbrechnung_ { get; }
		RechnungsAusgabe Ausgabe { get; }

		bool ÜbernahmegebührenFromKostenordnungAbrechnen { get; }
		bool UnterlagengebührFromKostenordnungAbrechnen { get; }

		bool ÜbernahmegebührenFromNebenkostenAbrechnen { get; }
		bool UnterlagengebührFromNebenkostenAbrechnen { get; }

		bool RabattausgabeVorbelegungAktiv { get; }

		bool IsAddingAuswahlToList { get; }

		bool IsKostenträgerAusgewählt();
	}
}
