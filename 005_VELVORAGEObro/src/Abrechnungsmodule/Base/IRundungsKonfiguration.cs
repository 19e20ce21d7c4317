/*
 * Rounding settings from the StundenRundungsEngine enums, plus a flag that rounds Außen and Innen
 * separately.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IRundungsKonfiguration
	{
		StundenRundungsEngine.RUNDUNGSTYP Rundungstyp { get; set; }
		StundenRundungsEngine.RUNDUNGSART Rundungsart { get; set; }
		bool RundungAußenInnenGetrennt { get; set; }
	}
}
