using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Control bei dem man den KontrolldatenWert bei SetBerechnungFromGUI ind der Berechnung
	/// BindingPathEnum zuordnen kann
	/// </summary>
	public interface IAutoBindControl
	{
		/// <summary>
		/// Implementers raise this event whenever BindValue changes.
		/// </summary>
		event EventHandler BindValueChanged;
		/// <summary>
		/// Typed as object, so readers must cast to the type the bound calculation property
		/// expects.
		/// </summary>
		object BindValue { get; set; }

		/// <summary>
		/// Ruft einfach nur BindValueChanged auf falls nicht null
		/// </summary>
		void OnBindValueChanged();
	}
}
