/*
 * Exposes a read-only flag, IsMindestgebühr, for use by calculators.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
	public interface IMindestgebühr
	{
		#region Properties
		bool IsMindestgebühr { get; }
		#endregion Properties
	}
}
