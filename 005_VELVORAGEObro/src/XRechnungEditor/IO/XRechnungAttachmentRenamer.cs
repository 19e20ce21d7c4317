/*
 * Renames an attachment of an e-invoice after asking the user for a new base name. The prompt
 * repeats until the user clears the name, which aborts, or enters one with no invalid file or path
 * characters. The original extension is kept, and the file is moved into a fresh GUID-named
 * subfolder of the configured temp directory. A file outside the temp directory is copied into it
 * first, so only the copy is moved, and the IXRechnungFile's name and path are then set to the
 * moved file.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.XRechnungEditor.IO
{
    public class XRechnungAttachmentRenamer
    {
        private readonly IGEObüroParameter parameter;
        private readonly IServiceCreator<IUserCommunicator> userCommunicator;

        public XRechnungAttachmentRenamer(IGEObüroParameter parameter, IServiceCreator<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.parameter = parameter;
        }

        public void RenameFile(IXRechnungFile file)
        {
            var oldFilePath = file.Pfad;
            var oldFileName = Path.GetFileNameWithoutExtension(oldFilePath);
            var extension = Path.GetExtension(oldFilePath);

            var newFileName = oldFileName;
            // The prompt repeats while the answer is non-empty but invalid, and an empty or null
            // answer leaves the loop at once. For example, entering "a/b" asks again, because '/'
            // is an invalid file name character.
            do
            {
                newFileName = userCommunicator.Create().Input(
                    "Neuer Datei-Name für Anhang eingeben",
                    $"Bitte geben Sie einen neuen Namen für die Datei \"{oldFileName}\" an.",
                    oldFileName,
                    false,
                    false);

            } while (!IsAbortingNameChange(newFileName) && !IsValidFileName(newFileName));

            // An empty or null answer means the user aborted, and the file and its properties stay
            // untouched.
            if (!string.IsNullOrEmpty(newFileName))
            {
                // The typed name gets the old extension back: old path "C:\x\Rechnung.pdf" with
                // input "Beleg" gives "Beleg.pdf".
                var newFileNameWithExtension = newFileName + extension;
                var newFilePath = RenameFile(oldFilePath, newFileNameWithExtension);

                file.Name = newFileNameWithExtension;
                file.Pfad = newFilePath;
            }
        }

        private bool IsAbortingNameChange(string fileName)
        {
            return string.IsNullOrEmpty(fileName);
        }

        private bool IsValidFileName(string fileName)
        {
            // Empty names are rejected here too, but the loop checks for an abort first, so this
            // test only decides for non-empty input.
            return !string.IsNullOrEmpty(fileName) &&
                        !fileName.Any(n => Path.GetInvalidFileNameChars().Contains(n)) &&
                            !fileName.Any(n => Path.GetInvalidPathChars().Contains(n));
        }

        /// <summary>
        /// The file is moved into a new folder instead of being renamed in place, so a file of the
        /// same target name already in the temp directory cannot collide. The method returns the
        /// new full path.
        /// </summary>
        public string RenameFile(string oldFilePath, string newFileNameWithoutExtension)
        {
            // A path that starts with the temp directory string is moved directly. Any other file
            // is copied into the temp directory first, so the original keeps its place.
            var tempFilePath = oldFilePath.StartsWith(parameter.TempVerzeichnis) ? oldFilePath : CreateTempFile(oldFilePath);
            var tempPath = CreateTempPath();
            // Only the name part of the first argument is kept, and the extension comes from the
            // temp file. The caller passes "v1.2.pdf" for input "v1.2", and this still yields
            // "v1.2.pdf".
            var newFileName = CombineFileNameAndExtension(newFileNameWithoutExtension,  tempFilePath);
            var newFilePath = Path.Combine(tempPath, newFileName);

            // The GUID folder has to exist before File.Move runs, because File.Move does not
            // create directories.
            Directory.CreateDirectory(tempPath);
            File.Move(tempFilePath, newFilePath);

            return newFilePath;

        }

        private string CreateTempPath()
        {
            return Path.Combine(parameter.TempVerzeichnis, System.Guid.NewGuid().ToString());
        }

        private string CreateTempFile(string filePath)
        {
            // The copy keeps the source file name and overwrites a file of that name already in
            // the temp directory.
            var tempFilePath = Path.Combine(parameter.TempVerzeichnis, Path.GetFileName(filePath));
            File.Copy(filePath, tempFilePath, true);
            return tempFilePath;
        }

        private string CombineFileNameAndExtension(string filePathForName, string filePathForExtension)
        {
            return Path.GetFileNameWithoutExtension(filePathForName) + Path.GetExtension(filePathForExtension);

        }
    }
}
