/*
 * Presets a new Vorgang from its type id, address id, date and remark.
 */
using System;

namespace VELVORA.GEObüro.Phone
{
    public interface IPresetVorgang
    {
        void PresetNewVorgang(int vorgangsartId, int adressId, DateTime datum, string bemerkung);
    }
}
