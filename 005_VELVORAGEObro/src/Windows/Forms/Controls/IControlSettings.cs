/*
 * Pairs a WinForms Control with reading its settings as a string and restoring them from XML.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public interface IControlSettings
    {
        Control Control { get; }

        string ReadSettings();

        void RestoreSettings(string xml);
    }
}
