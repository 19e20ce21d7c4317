/*
 * Exposes module flags and two counts; BSSINGLE is read-only and all other members are settable.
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
