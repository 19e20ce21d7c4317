namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// One line of an XRechnung; lines below a main line name it by ParentIdent.
    /// </summary>
    public interface IXRechnungRechnungsposition
    {
        string Titel { get; }
        string Beschreibung { get; }
        decimal? EinheitStückzahl { get; }
        decimal AnzahlInRechnungGestellt { get; }
        decimal UstSatz { get; }
        decimal EinzelpreisUnrabattiert { get; }
        decimal EinzelpreisRabattiert { get; }
        bool IsAbschlag { get; }
        decimal BetragBerechnen { get; }
        int? UnitCodeInt { get; }

        string Ident { get; }
        string ParentIdent { get; }
        string ParentName { get; }
        string GetParentIdent();
    }
}
