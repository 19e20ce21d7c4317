/*
 * Separator line calculation: BuchungAktiv is false from construction, and it prints no VAT.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;


public class TrennlinienBerechnung : StandardAbrechnungsartBerechnung
{
    public TrennlinienBerechnung()
    {
        BuchungAktiv = false;
    }

    public override bool UstAusgeben => false;
}
