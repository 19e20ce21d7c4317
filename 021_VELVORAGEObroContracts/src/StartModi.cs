/*
 * Two start modes, Standard and Tagebucheingabe, valued 0 and 1.
 */
namespace VELVORA.GEObüro.Contracts
{
    public enum StartModi
    {
        Standard,
        Tagebucheingabe
    }
}
