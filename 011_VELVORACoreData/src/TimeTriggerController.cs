/*
 * Wraps a time trigger with a nesting counter so that paired stop and start calls pause automatic
 * loading, and the trigger restarts only once every stop has been matched by a start.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Data
{
    public class TimeTriggerController : ITimeTriggerController
    {
        private readonly ITimeTrigger timeTrigger;
        public ITimeTrigger Trigger { get { return timeTrigger; } }
        private int autoLoadCounter = 0;

        public TimeTriggerController(ITimeTrigger timeTrigger)
        {
            this.timeTrigger = timeTrigger;
        }

        public bool IsAutoLoadActive()
        {
            return autoLoadCounter == 0;
        }

        public void StartAutoLoad()
        {
            // Surplus starts clamp the counter at zero; after two stops and one start the counter
            // is 1, so the trigger stays stopped.
            if (autoLoadCounter > 0)
                autoLoadCounter--;
            if (autoLoadCounter <= 0)
            {
                autoLoadCounter = 0;
                timeTrigger.Start();
            }
        }

        public void StopAutoLoad()
        {
            autoLoadCounter++;
            timeTrigger.Stop();
        }
    }
}
