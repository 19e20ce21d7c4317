using System;
using System.IO;

namespace VELVORA.GEObüro.Services
{
    /// <summary>
    /// Tells whether the editing of an opened document is over. With document monitoring
    /// (GBEinstellungen.Dokumentüberwachung, read through the delegate at each call) the edit is
    /// over once no program holds the file open any more; without it, only the user can say so.
    /// </summary>
    public class WaitForFileEditAction
    {
        private readonly Func<bool> überwachungAktiv;

        public WaitForFileEditAction(Func<bool> überwachungAktiv)
        {
            this.überwachungAktiv = überwachungAktiv ?? throw new ArgumentNullException(nameof(überwachungAktiv));
        }

        /// <summary>
        /// Whether the file is watched, so that the wait ends by itself.
        /// </summary>
        public bool Überwacht => überwachungAktiv();

        /// <summary>
        /// True when the file can be opened for exclusive reading and writing, i.e. no program
        /// holds it open, or when it no longer exists. False while it is locked or while
        /// monitoring is off.
        /// </summary>
        public bool IsEditFinished(string fileName)
        {
            if (!Überwacht)
                return false;
            if (!File.Exists(fileName))
                return true;
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
