namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Source of the random challenges the licence check sends.
    /// </summary>
    public interface IAllwanzaListener
    {
    }
}
