namespace VELVORA.Core.Contracts.Settings
{
    /// <summary>
    /// A view shown in a detail form whose settings the form keeps in its detail settings store.
    /// </summary>
    public interface IDetailSettingsView
    {
    }
}
