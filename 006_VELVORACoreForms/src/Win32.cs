using System.Media;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Small calls to the operating system.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Plays the system's beep, as for a refused key.
        /// </summary>
        public static void Beep()
        {
            SystemSounds.Beep.Play();
        }
    }
}
