namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Marks a view that loads its data as soon as its window opens.
    /// </summary>
    public interface ITryToLoadAtOpen
    {
    }
}
