/*
 * Plain splittable billing calculation that never reports itself empty, because isEmpty always
 * returns false.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;

public class StandardAbrechnungsartBerechnung : AufteilbareBerechnung
{
    public StandardAbrechnungsartBerechnung()
    {
    }

    protected override bool isEmpty()
    {
        return false;
    }
}
