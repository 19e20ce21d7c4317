/*
 * Writes reminders for a list of dunning items, with a flag for preview.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Mahnungen
{
    public interface IMahnungWriter
    {
        void WriteReminders(List<IMahnlisteItem> reminderItems, bool voransicht);
    }
}
