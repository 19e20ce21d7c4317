/*
 * Collects calculations through Add, clears them with Reset, and reports AutoRemove and IsNeeded.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IStaticBerechnung
	{
		bool AutoRemove { get; }
		bool IsNeeded { get; }
		void Add(AbrechnungsartBerechnung berechnung);
		void Reset();
	}
}
