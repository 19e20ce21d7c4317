/*
 * Packs a license file and its detached signature into one zip archive, and unpacks such archives
 * again. The constructor resolves both paths against the directory of the given path. It then
 * hands the license path to BsIstxHelper, which signs and verifies. Create first has the helper
 * write the .sig file and then zips the license file and that .sig file side by side, so the
 * signature must exist before Compress runs. Decompress extracts only the known entries into the
 * archive's directory.
 */
using System.IO;
using VELVORA.IO.Compression;
using VELVORA.BsLizSig.Security;

namespace VELVORA.BsLizSig.IO
{
    class BsIstxFile
    {
        private const string STR_ISTx = "BS.ISTX";
        private const string STR_IST = "BS.IST";
        private const string STR_SIG = "BS.IST.SIG";
        private const string STR_PDF = "LIZENZBESTIMMUNGEN.PDF";

        readonly BsIstxHelper helper;

        public BsIstxFile(string pfad) : this(pfad, null) { }


        readonly string istXFileName = "BS.ISTX";
        readonly string istFileName = "BS.IST";

        public BsIstxFile(string pfad, ParameterReader parameter)
        {
            // Only the directory of the given path is kept, so callers pass a file path; for
            // C:\lic\prog.exe, later bare names land in C:\lic.
            pfad = Path.GetDirectoryName(pfad);


            if (parameter != null)
            {
                if (parameter.OutFile != null)
                {
                    this.istXFileName = parameter.OutFile;
                }
                if (parameter.BsIstFile != null)
                {
                    this.istFileName = Path.Combine(pfad, parameter.BsIstFile);
                }
            }

            istXFileName = AddPfad(pfad, istXFileName);
            istFileName = AddPfad(pfad, istFileName);

            helper = new BsIstxHelper(istFileName);
        }

        private string AddPfad(string pfad, string filePath)
        {
            // A bare name such as BS.ISTX equals its own GetFileName and gets the directory
            // prefixed; a name that already holds a directory is returned unchanged.
            if (Path.GetFileName(filePath) == filePath)
            {
                filePath = Path.Combine(pfad, filePath);
            }
            return filePath;
        }

        public void Create()
        {
            helper.CreateSignaturFile();
            Compress();
        }

        public bool VerifySignatureFile()
        {
            return helper.VerifySignaturFile();
        }

        private void Compress()
        {
            using (ZipStorer zip = ZipStorer.Create(istXFileName, "GEObüro Lizenzdatei"))
            {
                var fi = istFileName;

                zip.AddFile(ZipStorer.Compression.Deflate, fi, Path.GetFileName(fi), "");
                // Matches the name BsIstxHelper gives the signature, which is the license path
                // plus .sig.
                var fi1 = istFileName + ".sig";
                zip.AddFile(ZipStorer.Compression.Deflate, fi1, Path.GetFileName(fi1), "");
            }
        }

        public void Decompress()
        {
            var ausgabeDir = Path.GetFullPath(istXFileName);
            // Strips the file name but keeps the trailing separator, e.g. C:\lic\BS.ISTX becomes
            // C:\lic\.
            ausgabeDir = ausgabeDir.Substring(0, ausgabeDir.Length - Path.GetFileName(istXFileName).Length);
            var fileName = string.Empty;
            do
            {
                using (ZipStorer zip = ZipStorer.Open(istXFileName, FileAccess.Read))
                {
                    foreach (var item in zip.ReadCentralDir())
                    {
                        var fileNameInZip = item.FilenameInZip;
                        fileName = item.FilenameInZip.ToUpper();
                        if (fileName == STR_ISTx)
                        {
                            // An inner BS.ISTX is extracted under a _temp name so it does not
                            // overwrite the archive that is still open for reading.
                            fileNameInZip += "_temp";
                        }

                        if (fileName == STR_ISTx || fileName == STR_IST || fileName == STR_SIG || fileName == STR_PDF)
                        {
                            zip.ExtractFile(item, Path.Combine(ausgabeDir, fileNameInZip));
                        }
                    }
                }
                // The loop repeats only when the last entry read was BS.ISTX: the inner archive
                // replaces BS.ISTX in the output directory and the archive is opened again, so
                // nested archives unpack level by level.
                if (fileName == STR_ISTx)
                {
                    var ziel = Path.Combine(ausgabeDir, STR_ISTx);
                    File.Delete(ziel);
                    File.Move(Path.Combine(ausgabeDir, STR_ISTx + "_temp"), ziel);
                }
            } while (fileName == STR_ISTx);
        }
    }
}
