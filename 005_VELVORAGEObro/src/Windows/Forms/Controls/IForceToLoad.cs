namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Marks a view that the main window lets load even while its window is hidden.
    /// </summary>
    public interface IForceToLoad
    {
    }
}
