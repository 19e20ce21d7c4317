// Stand-in for TAPI3Lib's ITMediaSupport, the media types a line supports.
namespace TAPI3Lib
{
    public interface ITMediaSupport
    {
        bool QueryMediaType(int mediaType);
    }
}
