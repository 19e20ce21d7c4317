/*
 * Exposes a read-only float; implementers decide how it is computed.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatStreckenlänge
	{
		#region Properties
		float KoStatStreckenlänge { get; }
		#endregion Properties
	}
}
