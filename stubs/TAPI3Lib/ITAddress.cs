// Stand-in for TAPI3Lib's ITAddress, a telephone line.
namespace TAPI3Lib
{
    public interface ITAddress
    {
        ADDRESS_STATE State { get; }

        string AddressName { get; }
    }
}
