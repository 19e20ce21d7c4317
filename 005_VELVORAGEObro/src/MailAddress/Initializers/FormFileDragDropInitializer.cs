/*
 * Makes a form accept files dragged from the shell. While dragging, the cursor shows Copy only if
 * the data holds a non-empty file list, and None otherwise. On drop, the same check gates passing
 * the path array to the supplied callback, so empty or non-file drops do nothing.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.MailAddress.Initializers
{
    class FormFileDragDropInitializer
    {
        public FormFileDragDropInitializer(XtraForm form, Action<string[]> addFilePaths)
        {
            // Without AllowDrop, the form raises neither DragOver nor DragDrop.
            form.AllowDrop = true;
            SetEffectForDraggingFiles(form);
            SetDropActionForFiles(form, addFilePaths);
        }

        private void SetDropActionForFiles(XtraForm form, Action<string[]> addFilePaths)
        {
            form.DragDrop += (sender, args) =>
            {
                string[] paths = GetPaths(args);

                if (ExistFilePaths(paths))
                {
                    addFilePaths.Invoke(paths);
                }
            };
        }

        private void SetEffectForDraggingFiles(XtraForm form)
        {
            form.DragOver += (sender, args) =>
            {
                string[] paths = GetPaths(args);
                SetDragOverEffectForFilePaths(args, paths);
            };
        }

        private void SetDragOverEffectForFilePaths(DragEventArgs args, string[] filePaths)
        {
            args.Effect = GetDragFilesEffect(filePaths);
        }

        private bool ExistFilePaths(string[] filePaths)
        {           
            if (filePaths == null)
            {
                return false;
            }

            return filePaths.Length > 0;
        }

        private DragDropEffects GetDragFilesEffect(string[] filePaths)
        {
            if (filePaths == null || filePaths.Length == 0)
            {
                return DragDropEffects.None;
            }
            
            return DragDropEffects.Copy;
        }

        private string[] GetPaths(DragEventArgs args)
        {
            // With autoConvert false, only data stored as FileDrop is returned. When none is
            // present the cast gives null, which both checks treat as no files.
            return (string[])args.Data.GetData(DataFormats.FileDrop, autoConvert: false);
        }
    }
}
