/*
 * The choice to make when a value exceeds the table limit: extrapolate, or agree the fee freely.
 */
namespace VELVORA.GEObüro.HOAI.Enums
{
    public enum GrenzwertÜberschrittenVerhalten
    {
        Extrapolieren,
        FreiVereinbaren
    }
}
