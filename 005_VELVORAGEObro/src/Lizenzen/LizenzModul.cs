/*
 * Holds one licensed flag, fixed at construction and read-only from outside.
 */
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Lizenzen
{
    public class LizenzModul : ILizenzModul
    {
        public bool IsLizensiert { get; private set; }

        public LizenzModul(bool isLizensiert)
        {
            IsLizensiert = isLizensiert;
        }
    }
}
