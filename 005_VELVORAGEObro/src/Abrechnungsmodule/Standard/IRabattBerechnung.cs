/*
 * Keeps a Rabatt both as a decimal unit price and as a float percentage. CalcRabattProzent and
 * CalcRabattEinzelpreis recompute each value, and ProzentDefinition is a settable flag.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	/*
	 * Ein abstrakter Prozentwert x eines Summenbetrages
	 */

	public interface IRabattBerechnung
	{
		#region Properties
		decimal RabattEinzelpreis { get; set; }
		float RabattProzent { get; set; }
		bool ProzentDefinition { get; set; }
		#endregion Properties

		#region Methods
		void CalcRabattProzent();
		void CalcRabattEinzelpreis();
		#endregion Methods
	}
}
