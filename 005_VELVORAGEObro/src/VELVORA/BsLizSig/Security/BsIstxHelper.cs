/*
 * Signs a file by writing a detached signature next to it, and verifies that file against such a
 * signature. Both paths read the whole file into memory and pass its bytes to Signierer. By
 * default the signature path is the file name with .sig appended.
 */
using System.IO;

namespace VELVORA.BsLizSig.Security
{
    class BsIstxHelper
    {

        public string FileName { get; private set; }
        public BsIstxHelper(string fileName)
        {
            FileName = fileName;
        }

        private string GetSigFileName()
        {
            string sigFile = FileName + ".sig";
            return sigFile;
        }

        public void CreateSignaturFile()
        {
            string sig = GetSigFileName();
            var inhalt = ReadData(FileName);
            var sig1 = new Signierer(inhalt);
            inhalt = sig1.GetSignatur();
            WriteData(inhalt, sig);
        }

        public bool VerifySignaturFile()
        {
            return VerifySignaturFile(GetSigFileName());
        }

        /// <summary>
        /// Lets a signature stored under another name be checked; the parameterless overload uses
        /// FileName plus .sig.
        /// </summary>
        public bool VerifySignaturFile(string sigFile)
        {
            var inhalt = ReadData(FileName);
            var signatur = ReadData(sigFile);

            var sig1 = new Signierer(inhalt);
            return sig1.Verify(signatur);
        }

        private void WriteData(byte[] data, string outFile)
        {
            // FileMode.Create truncates an existing signature file before writing.
            using (System.IO.FileStream osigFile = new System.IO.FileStream(outFile, System.IO.FileMode.Create))
            {
                osigFile.Write(data, 0, data.Length);
            }
        }

        private byte[] ReadData(string fileName)
        {
            byte[] ret = null;
            using (System.IO.FileStream isigFile = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                ret = new byte[isigFile.Length];
                isigFile.Read(ret, 0, (int)isigFile.Length);
            }
            return ret;
        }
    }
}
