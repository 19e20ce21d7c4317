// Stands in for the s2industries ZUGFeRD library: a note of the invoice or of a line.
namespace s2industries.ZUGFeRD
{
    public class Note
    {
        public Note(string content, SubjectCodes? subjectCode = null)
        {
            Content = content;
            SubjectCode = subjectCode;
        }

        public string Content { get; set; }
        public SubjectCodes? SubjectCode { get; set; }
    }
}
