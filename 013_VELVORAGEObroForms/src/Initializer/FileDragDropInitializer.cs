/*
 * Lets controls accept dropped files and passes one file path to the receivedFile callback. Add
 * enables dropping on a control and returns the instance, so several controls can be chained. A
 * normal file drop hands over the first dropped path. A drop offering FileGroupDescriptor is
 * treated as a mail attachment: its name comes from the descriptor, and its FileContents stream is
 * written to the temp folder; when that stream is missing, the getFileFromOutlook delegate
 * produces the file instead. The path is passed on only if the file then exists; otherwise the
 * user gets an error.
 */
using VELVORA.Core.Contracts;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer;

public class FileDragDropInitializer
{
    private readonly Func<string, string> getFileFromOutlook;
    private readonly IUserCommunicator userCommunicator;
    private readonly Action<string> receivedFile;

    public FileDragDropInitializer(Func<string, string> getFileFromOutlook, IUserCommunicator userCommunicator,
                                   Action<string> receivedFile)
    {
        this.receivedFile = receivedFile;
        this.userCommunicator = userCommunicator;
        this.getFileFromOutlook = getFileFromOutlook;
    }

    public FileDragDropInitializer Add(Control control)
    {
        control.AllowDrop = true;
        control.DragEnter += Control_DragEnter;
        control.DragDrop += Control_DragDrop;
        return this;
    }

    private void Control_DragDrop(object sender, DragEventArgs e)
    {
        string imageData = null;

        if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
        {
            imageData = GetFileName(e);
        }
        //überprüfung von Mailanhang von Outlook
        //https://www.codeproject.com/Articles/18533/Dragging-amp-Dropping-Attachments-from-Microsoft-O
        else if (e.Data.GetDataPresent("FileGroupDescriptor"))
        {
            // Path.GetFileName strips any folder parts from the descriptor name, so the attachment
            // lands directly in the temp folder.
            var fileName = Path.GetFileName(GetFileNameFromOutlookMailAttachement(e).ToString());
            // GetTempPath ends with a separator, so plain concatenation gives a full path.
            var attFilePath = Path.GetTempPath() + fileName;
            using (var fileContents = (MemoryStream)e.Data.GetData("FileContents", autoConvert: true))
            {
                if (fileContents != null)
                {
                    WriteFileData(fileContents, attFilePath);
                }
                else
                {
                    // Without a FileContents stream, the delegate is given the intended path, and
                    // the path it returns is used instead.
                    attFilePath = getFileFromOutlook(attFilePath);
                }
            }
            if (File.Exists(attFilePath))
            {
                imageData = attFilePath;
            }
            else
            {
                userCommunicator.Error("Drag & Drop", "Die Datei '" + attFilePath + "' konnte nicht gespeichert werden");
            }
        }
        // Nothing is reported when neither format matched or when the dropped file list was empty.
        if (imageData != null)
        {
            receivedFile(imageData);
        }
    }

    private void WriteFileData(MemoryStream ms, string toFile)
    {
        var bts = new byte[ms.Length];
        // Rewinds first, since the stream's position may not be at the start; FileMode.Create then
        // replaces any existing file of that name.
        ms.Position = 0;
        ms.Read(bts, 0, (int)ms.Length);
        using (var wr = new FileStream(toFile, FileMode.Create))
        {
            wr.Write(bts, 0, bts.Length);
        }
    }

    private void Control_DragEnter(object sender, DragEventArgs e)
    {
        //Datei beim Drag&Drop (von außen)
        if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
        {
            e.Effect = DragDropEffects.All;
        }
        //Mailanhang beim Drag&Drop von Outlook
        else if (e.Data.GetDataPresent("FileGroupDescriptor"))
        {
            e.Effect = DragDropEffects.All;
        }
    }

    private static StringBuilder GetFileNameFromOutlookMailAttachement(DragEventArgs e)
    {
        StringBuilder _fileName;
        using (var _fileGroup = (Stream)e.Data.GetData("FileGroupDescriptor"))
        {
            byte[] _temp = new byte[512];
            // Only the first 512 bytes are read. The name is taken from offset 76 up to the first
            // zero byte, with each byte appended as one char.
            _fileGroup.Read(_temp, 0, 512);
            _fileName = new StringBuilder();
            for (int j = 76; _temp[j] != 0; j++)
            {
                _fileName.Append(Convert.ToChar(_temp[j]));
            }
        }

        return _fileName;
    }

    private string GetFileName(DragEventArgs e)
    {
        // Only the first dropped path is used; an empty list gives null.
        var imageFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
        string imageData = null;
        if (imageFiles.Length > 0)
        {
            imageData = imageFiles[0];
        }
        return imageData;
    }
}
