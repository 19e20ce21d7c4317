/*
 * Static RTF helpers built on a RichEditDocumentServer. Each conversion uses a new server that is
 * disposed afterward, and any failure is wrapped in an Exception with a German message and the
 * original exception as its inner exception.
 */
using System;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace VELVORA.GEObüro.IO
{
	public class RtfTools
	{
		public static bool IsValidRtf(string text)
		{
			// Only the "{\rtf1" prefix is checked; the rest of the content is not parsed.
			return !string.IsNullOrEmpty(text) && text.StartsWith(@"{\rtf1");
		}

		public static string ConvertTextToRtf(string text)
		{
			try
			{
				using (RichEditDocumentServer server = new RichEditDocumentServer())
				{
					// Setting plain text and then reading RtfText yields the RTF for that text.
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
					server.RtfText = rtfText;
					// textToAppend is added as plain text at the end of the loaded document.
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
					// rtfTextToAppend is parsed as RTF and inserted at the end, so its formatting
					// is kept.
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
