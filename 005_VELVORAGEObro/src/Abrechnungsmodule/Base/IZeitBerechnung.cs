/*
 * Time-billing contract with Innen and Aussen flags, a position name, a float Dauer, a decimal
 * Stundensatz and the Mitarbeitergruppe type. It also holds separate Innen and Aussen
 * ZeitabrechnungsPosition lists and a memberwise clone method.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Alle Berechnungsobjekt die eine Zeitabrechnung generieren können.
	/// </summary>
	public interface IZeitBerechnung
	{
		#region Properties
		bool Innen { get; set; }
		bool Aussen { get; set; }
		string PositionsName { get; set; }
		/// <summary>
		/// Dauer is a float while Stundensatz is a decimal, so multiplying them needs a conversion.
		/// </summary>
		float Dauer { get; set; }
		decimal Stundensatz { get; set; }

		AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP GruppenTyp { get; set; }

		List<ZeitabrechnungsPosition> ZeitabrechnungInnen { get; set; }

		List<ZeitabrechnungsPosition> ZeitabrechnungAussen { get; set; }
		#endregion Properties

		#region Methods
		AbrechnungsartBerechnung CloneBerechnungMemberwise();
		#endregion Methods
	}
}
