namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    /// <summary>
    /// Settings for the SAP Garmeza export.
    /// </summary>
    public interface ISapGarmezaEinstellungen
    {
        bool InklusiveRechnungenOhneUmsatzsteuer { get ; set ; }

        int Haushaltsjahr { get ; set ; }

        int NummerAbgabe { get ; set ; }
    }
}
