/*
 * Holds detachable objects and, on Detach, calls DetachEvents on each in the order they were
 * added, then empties the list so a second Detach does nothing.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.Events
{
    public class EventDisposer
    {
        private List<IEventDetachable> detacherList = new List<IEventDetachable>();

        public void Add(IEventDetachable detacher)
        {
            detacherList.Add(detacher);
        }

        public void Detach()
        {
            foreach (var detacher in detacherList)
                detacher.DetachEvents();

            detacherList.Clear();
        }
    }
}
