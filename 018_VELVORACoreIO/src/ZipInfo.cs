/*
 * Holds one zip entry's name and size, with the size split into a low part and the library's high
 * part, as used by Zip and Unzip.
 */
namespace VELVORA.Core.IO
{
    public class ZipInfo
    {
        public int FileSize { get; private set; }

        public int FileSizeH { get; private set; }

        public string FileName { get; private set; }

        public ZipInfo(string fileName, int size, int sizeH)
        {
            this.FileName = fileName;
            this.FileSize = size;
            this.FileSizeH = sizeH;
        }
    }
}
