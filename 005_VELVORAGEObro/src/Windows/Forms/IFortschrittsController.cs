/*
 * Drives a progress display: set it up with a maximum value, advance it one step at a time, and
 * reset it.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    public interface IFortschrittsController
    {
        void InitFortschritt(int maxWert);

        void NextStepFortschritt();

        void ResetFortschritt();
    }
}
