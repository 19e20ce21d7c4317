/*
 * Contract that reports one error string and one warning string.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IAbrechnungsartValidator
	{
		string GetError();
		string GetWarning();
	}
}
