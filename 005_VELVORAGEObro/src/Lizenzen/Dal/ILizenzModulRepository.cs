/*
 * Returns module names as a list of strings, filtered by the licensed flag passed in.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.Lizenzen.Dal
{
    public interface ILizenzModulRepository
    {
        List<string> GetModule(bool licensed);
    }
}
