namespace VELVORA.GEObüro.Forms.Behaviors
{
    /// <summary>
    /// Values of the rows selected when a context menu opens, looked up by column or parameter name.
    /// </summary>
    public interface INameValue
    {
        object[] SelectedRows { get; }

        object GetValue(string name);
    }
}
