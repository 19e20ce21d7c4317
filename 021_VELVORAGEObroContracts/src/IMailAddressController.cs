/*
 * Controller contract behind a mail compose view, keyed by int through IDataRowItemController. It
 * holds the sender name, the message, and To, Cc and Bcc address lists. Each list has a string
 * form and an edit command. Attachments are managed through open, remove, add-document, add-file
 * and rename commands.
 */
using System.Collections.Generic;
using System.Collections;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Commands;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{    
    public interface IMailAddressController : IDataRowItemController<int>
    {
        bool ShouldEditRecipients { get; }

        DefaultCommand EditBccEmail { get; }
        DefaultCommand EditCcEmail { get; }
        DefaultCommand EditEmail { get; }

        string Name { get; set; }
        string BccEmail { get; }
        string CcEmail { get; }
        string Email { get; }

        IEnumerable<IMailAddress> Recipients { get; set; }       
        IEnumerable<IMailAddress> CcRecipients { get; set; }
        IEnumerable<IMailAddress> BccRecipients { get; set; }        
        
        /// <summary>
        /// BindingList raises ListChanged, so UI controls bound to Anhänge refresh when attachments
        /// are added or removed.
        /// </summary>
        BindingList<IAnhang> Anhänge { get; }

        DefaultCommand OpenAnhangCommand { get; }
        DefaultCommand RemoveAnhangCommand { get; }
        DefaultCommand AddAnhangDokumentCommand { get; }
        DefaultCommand AddAnhangFileCommand { get; }
        DefaultCommand RenameAnhangCommand { get; }

        string Message { get; set; }        

        int[] GetSelectedDokumentAnhänge();

        /// <summary>
        /// Attachments can be seeded from file names when the view starts, or added later from an
        /// array of file paths.
        /// </summary>
        void InitAnhänge(IEnumerable<string> attachmentFileNames);
        void AddAnhangFromFile(string[] filePaths);
    }
}
