// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the open documents.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Documents : IEnumerable
    {
        private readonly List<Document> documents = new List<Document>();

        public int Count => documents.Count;

        /// <summary>
        /// Reads no file and never fails on a missing path, unlike Word; it only adds a Document
        /// named by fileName (null if not a string).
        /// </summary>
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible, ref object openAndRepair,
            ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            var document = new Document { FullName = fileName as string };
            documents.Add(document);
            return document;
        }

        /// <summary>
        /// The older signature, as Word 2000 (version 9) offers it.
        /// </summary>
        public Document OpenOld(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format)
        {
            var document = new Document { FullName = fileName as string };
            documents.Add(document);
            return document;
        }

        public IEnumerator GetEnumerator() => documents.GetEnumerator();
    }
}
