/*
 * Exposes a process remark and a price, both typed as object, together with Load and Save.
 */
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Controller
{
    public interface IAutoNebenkostenErfassungsController
    {
        object VorgangsBemerkung { get; set; }

        object Preis { get; set; }

        void Load();

        void Save();
    }
}
