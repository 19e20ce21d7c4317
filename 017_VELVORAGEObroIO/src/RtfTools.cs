/*
 * Static helpers that check, create and join RTF text, using a new DevExpress
 * RichEditDocumentServer for each call. Errors are rethrown with a German message, with the
 * original exception as the inner one.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using System;

namespace VELVORA.GEObüro.IO
{
    public class RtfTools
    {
        public static bool IsValidRtf(string text)
        {
            // Only checks the "{\rtf1" prefix without parsing the rest; null or empty input gives
            // false.
            return !string.IsNullOrEmpty(text) && text.StartsWith("{\\rtf1");
        }

        public static string ConvertTextToRtf(string text)
        {
            try
            {
                using (RichEditDocumentServer server = new RichEditDocumentServer())
                {
                     server.Text = text;
                     return server.RtfText;
                }
            }
            catch (Exception ex) 
            {
                throw new Exception("Beim Konvertieren von Text zu RTF ist ein Fehler aufgetreten.", ex);
            }
        }

        public static string AppendTextToRtf(string rtfText, string textToAppend)
        {
            try
            {
                using (RichEditDocumentServer server = new RichEditDocumentServer())
                {
                    // The existing RTF is loaded first, so the plain text lands after its content,
                    // and the whole document is then read back as RTF.
                    server.RtfText = rtfText;
                    server.Document.AppendText(textToAppend);
                    return server.RtfText;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Zusammenführen der Rtf-Texte trat ein Fehler auf.", ex);
            }
        }

        public static string AppendRtfToRtf(string rtfText, string rtfTextToAppend)
        {
            try
            {
                using (RichEditDocumentServer server = new RichEditDocumentServer())
                {
                    server.RtfText = rtfText;
                    // Unlike AppendTextToRtf, the appended string is parsed as RTF, so its
                    // formatting is kept.
                    server.Document.AppendRtfText(rtfTextToAppend);
                    return server.RtfText;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Zusammenführen der Rtf-Texte trat ein Fehler auf.", ex);
            }
        }
    }
}
