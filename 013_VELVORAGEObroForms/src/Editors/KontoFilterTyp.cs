namespace VELVORA.GEObüro.Forms.Editors
{
    /// <summary>
    /// Which account types KontoFilter lets through.
    /// </summary>
    public enum KontoFilterTyp
    {
        Alle,
        ErlösOderAufwand,
        NichtBank,
        TypeFilter
    }
}
