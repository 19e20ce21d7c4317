using System;

namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Fills a letter template (RTF) for an order: the form letters run one parser for all their
    /// letters, set the order before each template, and close and dispose it when they end.
    /// </summary>
    public interface ISchriftverkehrsParser : IDisposable
    {
        /// <summary>
        /// Decides for an address whether a Vorgang is set; null allows every address.
        /// </summary>
        Func<int, bool> AllowVorgangSetzen { get; set; }

        int AuftragId { get; set; }

        /// <summary>
        /// Whether a preview is opened in the editor; false only writes the file.
        /// </summary>
        bool EnableEditor { get; set; }

        /// <summary>
        /// The document of the last letter.
        /// </summary>
        object DocumentID { get; }

        /// <summary>
        /// The file written by the last run.
        /// </summary>
        string LastOutFile { get; }

        /// <summary>
        /// Set by the template: creates the Vorgang of the letter for a document and an address.
        /// </summary>
        Action<int, int> VorgangSetzen { get; }

        /// <summary>
        /// Fills the template; false when it was not written.
        /// </summary>
        bool DoRtfFile(string vorlage, bool voransicht);

        void Close();
    }
}
