/*
 * Offers a read-only DefaultFilter string and CreateFilter, which returns a string.
 */
namespace VELVORA.GEObüro.Data
{
    public interface IFilterGenerator
    {
	    string DefaultFilter { get ; }

	    string CreateFilter();
    }
}
