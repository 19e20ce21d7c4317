/*
 * Adds nothing to AufteilbareBerechnung; it only names a distinct calculation type.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class EinzelPositionsBerechnung : AufteilbareBerechnung
	{
	}
}
