namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// The row filter that keeps the rows of one land registry level to choose from.
    /// </summary>
    public interface IGemarkungFilterGenerator
    {
        string GetFilter();
    }
}
