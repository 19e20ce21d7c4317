/*
 * Sets a process's Frist from its process type's day count, measured from EditDatum.
 */
using VELVORA.GEObüro.Data.Models;
using System;

namespace VELVORA.GEObüro.DAL
{
    public class VorgangsartManager
    {
        private readonly Lazy<VorgangsartRepository> vorgangsartRepository;

        public VorgangsartManager(Lazy<VorgangsartRepository> vorgangsartRepository)
        {
            this.vorgangsartRepository = vorgangsartRepository;
        }

        public void SetAutoFrist(Vorgang vorgang)
        {
            if(vorgang.EditDatum != null)
            {
                // A count of 14 gives EditDatum plus 14 days, and 0 or less clears Frist. A null
                // EditDatum leaves Frist unchanged.
                int frist = vorgangsartRepository.Value.GetFrist(vorgang.VorgangsartId);
                //Wenn frist > 0
                vorgang.Frist = frist > 0 ? vorgang.EditDatum.Value.AddDays(frist) : (DateTime?)null;
            }
        }
    }
}
