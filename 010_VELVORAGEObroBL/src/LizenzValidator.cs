/*
 * Holds four flags captured at construction and derives license state from them.
 * InternetCompatible is recomputed on every read. LizenzAktiv and LizenzAktualisieren stay false
 * until Validate is called.
 */
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.BL
{
    public class LizenzValidator : ILizenzValidator
    {
        private readonly bool istXorFormat;
        private string kurzname;
        private readonly bool existModule;
        private readonly bool existDatei;

        public bool LizenzAktualisieren { get; private set; }

        public bool InternetCompatible
        {
            get
            {
                return existDatei && !string.IsNullOrEmpty(kurzname);
            }
        }

        public bool LizenzAktiv { get; private set; }

        public LizenzValidator(string kurzname, bool existModule, bool istXorFormat, bool existDatei)
        {
            this.existDatei = existDatei;
            this.existModule = existModule;
            this.kurzname = kurzname;
            this.istXorFormat = istXorFormat;
        }

        public void Validate()
        {
            LizenzAktiv = true;
            // True when istXorFormat is set or existModule is false; for example, istXorFormat
            // false and existModule true gives false.
            LizenzAktualisieren = istXorFormat || !existModule;
        }
    }
}
