// Stand-in for TAPI3Lib's ITCollection, a collection of TAPI objects.
using System.Collections;

namespace TAPI3Lib
{
    public interface ITCollection : IEnumerable
    {
        int Count { get; }
    }
}
