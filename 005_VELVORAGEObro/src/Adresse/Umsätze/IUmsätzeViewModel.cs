/*
 * View-model flags for showing Auftraggeber, details and Kostenträger, plus a check for
 * Unteradressen.
 */
namespace VELVORA.GEObüro.Adresse.Umsätze
{
	public interface IUmsätzeViewModel
	{
		#region Properties
		bool ShowAuftraggeber { get; set; }
		bool ShowDetails { get; set; }
		bool ShowKostenträger { get; set; }
		#endregion Properties

		#region Methods
		bool HasUnteradressen();
		#endregion Methods
	}
}
