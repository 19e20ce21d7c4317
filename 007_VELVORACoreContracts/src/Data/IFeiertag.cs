/*
 * Declares a settable DateTime Datum, a boolean Frei and a Name string.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{
    public interface IFeiertag
    {
        DateTime Datum { get; set; }
        bool Frei { get; set; }
        string Name { get; set; }

    }
}
