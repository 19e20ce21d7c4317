/*
 * Module flags and counts; BSSINGLE can only be read, and every other member is settable.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IModulInfo
    {
        bool BSTAGE { get; set; }
        int CountBsMulti { get; set; }
        int CountBsLizenz { get; set; }
        bool BSSQLRECH { get; set; }
        bool BSSINGLE { get; }
    }
}
