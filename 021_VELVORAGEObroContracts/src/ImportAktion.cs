/*
 * Enum with two import actions, umbenennen and löschen, valued 0 and 1.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Contracts
{
    public enum ImportAktion
    {
        umbenennen,

        löschen
    }
}
