/*
 * Holds one fixed error message; ToString returns it so the object can be shown directly.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class ErrorInfo
	{
		public readonly string Error;

		public ErrorInfo(string error)
		{
			Error = error;
		}

		public override string ToString()
		{
			return Error;
		}
	}
}
