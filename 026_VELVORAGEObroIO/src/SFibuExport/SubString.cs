/*
 * Cuts a fixed slice from a text: offset 2 and length 3 turn "ABCDEFG" into "CDE", and a text that
 * is too short throws.
 */
namespace VELVORA.GEObüro.IO.SFibuExport
{
    internal class SubString
    {
        private readonly int länge;
        private readonly int offsetStart;

        public SubString(int offsetStart, int länge)
        {
            this.länge = länge;
            this.offsetStart = offsetStart;
        }

        public string GetTextFrom(string text)
        {
            return text.Substring(offsetStart, länge);
        }
    }
}
