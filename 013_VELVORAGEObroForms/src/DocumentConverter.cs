/*
 * Converts documents between formats through Word automation. The constructor starts Word if its
 * ProgID is registered and otherwise throws. Convert opens the input, saves it in the requested
 * format with UTF-8 encoding and closes it without saving changes. Dispose quits Word;
 * ConvertSingle wraps one conversion in a using block, and the finalizer calls Dispose if the
 * object is collected without it.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace VELVORA.GEObüro.Forms
{
    internal static class OfficeInterop
    {
        /// <summary>
        /// Shared boxed values for Word's COM methods, which take their optional parameters as ref
        /// object; Type.Missing leaves a parameter at Word's default.
        /// </summary>
        public static object MISSING = Type.Missing;
        public static object TRUE = true;
        public static object FALSE = false;
    }

    internal class DocumentConverter : IDisposable
    {
        private Application app;

        public DocumentConverter()
        {
            if (IsWordInstalled)
            {
                app = new ApplicationClass();
            }
            else
            {
                throw new Exception("Zum Konvertieren von Dokumenten muss Word installiert sein.");
            }
        }

        public void Convert(string inputFile, string outputFile, WdSaveFormat format)
        {
            object inputFileObject = inputFile;
            // The third argument (TRUE) opens the file read-only, and the twelfth (FALSE) keeps
            // the document window invisible.
            Document doc = app.Documents.Open(ref inputFileObject, ref OfficeInterop.MISSING, ref OfficeInterop.TRUE,
                                              ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                                              ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                                              ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                                              ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, ref OfficeInterop.FALSE, 
                                              ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                                              ref OfficeInterop.MISSING, ref OfficeInterop.MISSING);
            object outputFileObject = outputFile;
            object formatObject = format;
            object encodingObject = Microsoft.Office.Core.MsoEncoding.msoEncodingUTF8;
            // The twelfth SaveAs argument sets the encoding; the format argument selects the
            // output type.
            doc.SaveAs(ref outputFileObject, ref formatObject, ref OfficeInterop.MISSING, ref OfficeInterop.MISSING,
                       ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                       ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                       ref OfficeInterop.MISSING, ref encodingObject, ref OfficeInterop.MISSING, ref OfficeInterop.MISSING, 
                       ref OfficeInterop.MISSING, ref OfficeInterop.MISSING);
            // FALSE discards changes, so the input file is left untouched.
            doc.Close(ref OfficeInterop.FALSE, ref OfficeInterop.MISSING, ref OfficeInterop.MISSING);
        }

        public static void ConvertSingle(string inputFile, string outputFile, WdSaveFormat format)
        {
            using (var conv = new DocumentConverter())
            {
                conv.Convert(inputFile, outputFile, format);
            }
        }

        /// <summary>
        /// Checks only that the ProgID is registered, not that Word can actually start.
        /// </summary>
        public static bool IsWordInstalled => Type.GetTypeFromProgID("Word.Application") != null;

        public bool Disposed { get; private set; }

        ~DocumentConverter()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The flag turns repeated calls, including the finalizer's, into no-ops; app is null
            // when the constructor threw.
            if (!Disposed)
            {
                app?.Quit(ref OfficeInterop.FALSE, ref OfficeInterop.MISSING, ref OfficeInterop.MISSING);
                Disposed = true;
            }
        }
    }
}
