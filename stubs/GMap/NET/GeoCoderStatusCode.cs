// Stand-in for GMap.NET's GeoCoderStatusCode.
namespace GMap.NET
{
    public enum GeoCoderStatusCode
    {
        UNKNOWN_ERROR,
        OK,
        ZERO_RESULTS,
        ExceptionInCode,
    }
}
