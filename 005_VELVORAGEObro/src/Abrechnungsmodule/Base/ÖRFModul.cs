/*
 * An ÖRF module that behaves exactly like KostenordnungsModul and adds nothing.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class ÖRFModul : KostenordnungsModul
	{
	}
}
