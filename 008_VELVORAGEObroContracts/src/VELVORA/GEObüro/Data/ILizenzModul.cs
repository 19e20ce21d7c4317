/*
 * Has a single read-only bool property, IsLizensiert.
 */
namespace VELVORA.GEObüro.Data
{
	public interface ILizenzModul
	{
		bool IsLizensiert { get ; }
	}
}
