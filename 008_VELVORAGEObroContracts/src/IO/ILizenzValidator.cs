namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Judges the licence state captured from the licence manager.
    /// </summary>
    public interface ILizenzValidator
    {
        bool LizenzAktiv { get; }
        bool LizenzAktualisieren { get; }
        bool InternetCompatible { get; }

        void Validate();
    }
}
