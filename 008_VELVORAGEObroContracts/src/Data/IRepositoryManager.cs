/*
 * Two single-method contracts, AdjustCondition and Delete, both without arguments or a result.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IConditionManager
    {
        void AdjustCondition();
    }

    public interface IDelete
    {
        void Delete();
    }
}
