/*
 * Drives Word through COM to run a mail merge. A hidden Word instance opens the letter template,
 * merges it with an address data file into a new document, and saves that result over the
 * template's path. Merge creates the instance, performs the merge and then either shows the result
 * (preview) or closes it; every step uses the shared word field, so CreateWord must run first.
 * Dispose quits Word only outside preview mode, so in preview Word stays open for the user, and it
 * drops the COM reference in both cases.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace VELVORA.GEObüro.IO
{
    public class SerienbriefCreator : ISerienbriefCreator, IDisposable
    {
        Word.Application word;
        private bool disposed;
        /// <summary>
        /// When true, the merged document is shown in Word and Word is not quit on dispose.
        /// </summary>
        private bool voransicht;

        public SerienbriefCreator(bool voransicht)
        {
            this.voransicht = voransicht;
        }

        /// <summary>
        /// The file at intoRtfFile is the template, and it is replaced by the merge result; datFile
        /// is the merge data source.
        /// </summary>
        public void Merge(string datFile, string intoRtfFile)
        {
            CreateWord();
            ProcessSerienbrief(intoRtfFile, datFile);
            InformWord();
        }

        void ProcessSerienbrief(string outFile, string Adressdatei)
        {
            object missing = Type.Missing;
            object executeTrue = true;
            object False = false;
            object Datei = outFile;
            object openFormat = Word.WdOpenFormat.wdOpenFormatAuto;
            object saveOptions = Word.WdSaveOptions.wdDoNotSaveChanges;

            // The arguments are positional COM parameters; Type.Missing leaves a parameter at
            // Word's default.
            Word.Document Doc = word.Documents.OpenOld(ref Datei,
                ref False, ref False, ref False, ref missing, ref missing, ref False, ref missing, ref missing, ref missing);

            // Word 2000 takes a shorter OpenDataSource parameter list (14 arguments instead of
            // 16), so the call is chosen by version; the same applies to SaveAs below.
            if (IsWord2000())
            {
                Doc.MailMerge.OpenDataSource2000(Adressdatei,
                ref openFormat, ref False, ref False, ref executeTrue, ref False, ref missing, ref missing,
                ref False, ref missing, ref missing, ref missing, ref missing, ref missing);
            }
            else
            {
                Doc.MailMerge.OpenDataSource(Adressdatei,
                ref openFormat, ref False, ref False, ref executeTrue, ref False, ref missing, ref missing,
                ref False, ref missing, ref missing, ref missing, ref missing, ref missing, ref False, ref missing);
            }
            // The merge output goes to a new document. It becomes Word's active document, and that
            // is what gets saved below.
            Doc.MailMerge.Destination = Word.WdMailMergeDestination.wdSendToNewDocument;
            Doc.MailMerge.MailAsAttachment = false;
            Doc.MailMerge.MailAddressFieldName = "";
            Doc.MailMerge.MailSubject = "";
            Doc.MailMerge.SuppressBlankLines = true;
            Doc.MailMerge.DataSource.FirstRecord = 1;
            Doc.MailMerge.DataSource.LastRecord = -16;
            Doc.MailMerge.Execute(ref executeTrue);
            // The template is closed unsaved and its file deleted, so the merged document can be
            // saved under the same path in Datei.
            Doc.Close(ref saveOptions, ref missing, ref missing);
            File.Delete(outFile);

            if (IsWord2000())
            {
                word.ActiveDocument.SaveAs2000(ref Datei, ref missing,
                        ref False, ref missing, ref False, ref missing,
                    ref False, ref False, ref False, ref False, ref False);
            }
            else
            {
                word.ActiveDocument.SaveAs(ref Datei, ref missing,
                        ref False, ref missing, ref False, ref missing,
                        ref False, ref False, ref False, ref False, ref False,
                    ref False, ref False, ref executeTrue, ref False, ref False);
            }
        }

        /// <summary>
        /// Word 2000 reports a version string beginning with "9.".
        /// </summary>
        private bool IsWord2000()
        {
            return word.Version.StartsWith("9.");
        }

        void CreateWord()
        {
            word = new Word.ApplicationClass();
            // Word stays hidden during the merge; InformWord makes it visible only in preview
            // mode.
            word.Application.Visible = false;
        }

        void InformWord()
        {
            object missing = Type.Missing;
            object False = false;

            if (voransicht)
            {
                word.Application.Visible = true;
                object unit = Word.WdUnits.wdStory;
                // wdStory moves the cursor to the very start of the merged document.
                word.Selection.HomeKey(ref unit, ref False);
            }
            else
            {
                object saveOptions = Word.WdSaveOptions.wdDoNotSaveChanges;
                // The result was already saved in ProcessSerienbrief, so it is closed without
                // saving it again.
                word.ActiveDocument.Close(ref saveOptions, ref missing, ref False);
            }
        }

        void ReleaseWord()
        {
            if (word != null)
            {
                Marshal.ReleaseComObject(word);
                word = null;
            }
        }

        private void QuitWord()
        {
            if (word != null)
            {

                object dontSave = false;
                object missing = Type.Missing;
                word.Quit(ref dontSave, ref missing, ref missing);
            }
        }

        /// <summary>
        /// In preview mode Word is not quit, so the visible document stays open for the user; the
        /// COM reference is released in both cases.
        /// </summary>
        void Release()
        {
            if (!voransicht)
            {
                QuitWord();
            }
            ReleaseWord();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases Word; the finalizer path only sets the flag.
            if (!disposed)
            {
                if (disposing)
                {
                    Release();
                }
            }
            disposed = true;
        }
        ~SerienbriefCreator()
        {
            Dispose(false);
        }
    }
}
