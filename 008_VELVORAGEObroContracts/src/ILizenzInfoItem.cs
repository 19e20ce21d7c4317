/*
 * Licence entry: status, name, label, licence end as text, maintenance end as DateTime, and a
 * settable in-use text.
 */
using System;

namespace VELVORA.GEObüro.Contracts
{
    public interface ILizenzInfoItem
    {
        LizenzStatus Status { get; }
        string Name { get; }
        string Bezeichnung { get; }
        string LizenzBis { get; }
        DateTime WartungBis { get; }

        string InBenutzung { get; set; }
    }
}
