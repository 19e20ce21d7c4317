/*
 * Builds a LizenzValidator from an ILizenzManager, reading every input at the moment Create is
 * called.
 */
using VELVORA.GEObüro.Contracts.IO;
using System.IO;

namespace VELVORA.GEObüro.BL
{
    public class LizenzValidatorFactory
    {
        private readonly ILizenzManager lizenzManager;
       

        public LizenzValidatorFactory(ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
        }

        public LizenzValidator Create()
        {
            // existModule is whether GetWartungsEnde has a value, istXorFormat is the negation of
            // IsIstFile for LizenzDateiPfad, and existDatei checks that same path on disk.
            return new LizenzValidator(lizenzManager.BueroKurzname, lizenzManager.GetWartungsEnde().HasValue, !lizenzManager.IsIstFile(lizenzManager.LizenzDateiPfad), File.Exists(lizenzManager.LizenzDateiPfad));
        }
    }
}
