/*
 * Supplies a booking mark from the letter parameters, or an empty string when no SFibu instance is
 * set. The parameter object gets two callbacks: one validates a candidate and one checks whether
 * it already exists.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SFibuInfo : ISFibuInfo
    {
        private readonly ISchriftverkehrsParameter parameter = null;
        private readonly ISFibu sFibu = null;

        public SFibuInfo(ISchriftverkehrsParameter parameter, ISFibu sFibu)
        {
            this.sFibu = sFibu;
            this.parameter = parameter;
        }

        public string GetBuchzeichen()
        {
            if (this.sFibu == null)
                return string.Empty;
            return parameter.GetBuchzeichen(
                buchZeichen => this.sFibu.IsBuchZeichenValid(buchZeichen),
                buchZeichen => this.sFibu.ExistsBuchZeichen(buchZeichen, true));
        }
    }
}
