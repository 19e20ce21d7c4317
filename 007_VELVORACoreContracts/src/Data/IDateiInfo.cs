/*
 * Exposes read-only properties and nothing else: two DateTime values, five strings including
 * Größe, and an Image for ExtensionIcon.
 */
using System;
using System.Drawing;

namespace VELVORA.Core.Contracts.Data
{
    public interface IDateiInfo
    {
        DateTime Änderungsdatum { get; }
        string DateiEndung { get; }
        string DateiName { get; }
        DateTime Erstelldatum { get; }
        Image ExtensionIcon { get; }
        string Größe { get; }
        string Ordnerpfad { get; }
        string Pfad { get; }

    }

}
