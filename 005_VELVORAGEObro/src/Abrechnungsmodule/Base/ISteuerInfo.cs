/*
 * Exposes the current and old Umsatzsteuer rates, normal and reduced, as floats. Only the two
 * old-rate cache properties are settable.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Info zu Steuern
	/// </summary>
	public interface ISteuerInfo
	{
		#region Properties
		float UmsatzsteuerErmäßigtAltCache { get; set; }
		float UmsatzsteuerAltCache { get; set; }
		float UmsatzsteuerAlt { get; }
		float UmsatzsteuerErmäßigtAlt { get; }
		float Umsatzsteuer { get; }
		float UmsatzsteuerErmäßigt { get; }
		#endregion Properties
	}
}
