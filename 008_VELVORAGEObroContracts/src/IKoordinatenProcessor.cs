/*
 * Flag and method for trimming the prefix off a double coordinate.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IKoordinatenProcessor
    {
        bool KoordinatenprefixBeiAuswertungEntfernen { get;  }
        double TrimKoordinatePrefix(double koordinate);
    }
}
