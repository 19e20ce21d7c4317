/*
 * Exposes a settable DataTable, StundenTable, for hour-based calculations.
 */
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IStundenBerechnung
	{
		DataTable StundenTable { get; set; }
	}
}
