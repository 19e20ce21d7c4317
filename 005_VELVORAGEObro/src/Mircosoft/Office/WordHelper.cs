using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Word;

namespace VELVORA.GEObüro.Mircosoft.Office
{
    /// <summary>
    /// Starts Word through its interop and opens documents in it. Where Word cannot be started
    /// (not installed), WordInstance is null and OpenDocument returns null.
    /// </summary>
    public class WordHelper
    {
        private readonly bool eigeneInstanz;
        private Application wordInstance;

        /// <summary>
        /// With eigeneInstanz a Word of its own is started, which the caller quits when done;
        /// otherwise a running Word is used when there is one.
        /// </summary>
        public WordHelper(bool eigeneInstanz)
        {
            this.eigeneInstanz = eigeneInstanz;
        }

        public Application WordInstance
        {
            get
            {
                if (wordInstance == null)
                {
                    wordInstance = (eigeneInstanz ? null : GetRunningWord()) ?? StartWord();
                }

                return wordInstance;
            }
        }

        private static Application GetRunningWord()
        {
            try
            {
                return Marshal.GetActiveObject("Word.Application") as Application;
            }
            catch (COMException)
            {
                return null;
            }
        }

        private static Application StartWord()
        {
            try
            {
                return new ApplicationClass();
            }
            catch (COMException)
            {
                return null;
            }
        }

        public Document OpenDocument(string fileName)
        {
            var word = WordInstance;

            if (word == null)
            {
                return null;
            }

            object file = fileName;
            object missing = Missing.Value;
            object readOnly = false;
            object visible = true;

            return word.Documents.Open(ref file, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref visible, ref missing, ref missing, ref missing, ref missing);
        }
    }
}
