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
        TypeFilter,

        // the filters of the program's account combo box: balance and profit accounts, all but block
        // accounts, only the box's own account type; Invalid sets no filter
        BilanzErfolg,
        Buchung,
        SingleType,
        Invalid
    }
}
