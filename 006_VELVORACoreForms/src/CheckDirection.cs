/*
 * Flags for which way check propagation runs; All combines both.
 */
using System;

namespace VELVORA.Core.Forms
{
    [Serializable, Flags]
    enum CheckDirection
    {
        None = 0,
        Upwards = 1,
        Downwards = 2,
        All = Upwards + Downwards
    }
}
