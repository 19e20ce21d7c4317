/*
 * Shows the calendar dialog for one IVorgangsartItem.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IKalenderDialogService
    {
        void Show(Data.IVorgangsartItem vorgangsartItem);
    }
}
