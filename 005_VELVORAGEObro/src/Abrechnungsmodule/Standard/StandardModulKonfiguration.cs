/*
 * Configuration of the standard billing module. Its display name comes from ml_string with text ID
 * 1098 and default text "Standard".
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;


namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;

public class StandardModulKonfiguration : AbrechnungsmodulKonfiguration
{
    public override string DisplayName
    {
        get
        {
            return GEObüro.ML.ml.ml_string(1098, "Standard");
        }
    }

    public StandardModulKonfiguration()
    {
    }
}
