/*
 * Contract for composing a mail tied to an int row id. Recipients, CcRecipients and BccRecipients
 * hold IMailAddress sequences, and each is mirrored by a read-only string (Email, CcEmail,
 * BccEmail) and an Edit command. Attachments are kept in Anhänge and change through the Anhang
 * commands, through InitAnhänge with file names, or through AddAnhangFromFile with paths.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts.Data;
using System.Collections.Generic;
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
        /// BindingList raises ListChanged when items are added or removed, so bound views follow
        /// attachment changes without a manual refresh.
        /// </summary>
        BindingList<IAnhang> Anhänge { get; }
        DefaultCommand OpenAnhangCommand { get; }
        DefaultCommand RemoveAnhangCommand { get; }
        DefaultCommand AddAnhangDokumentCommand { get; }
        DefaultCommand AddAnhangFileCommand { get; }
        DefaultCommand RenameAnhangCommand { get; }

        string Message { get; set; }

        int[] GetSelectedDokumentAnhänge();
        void InitAnhänge(IEnumerable<string> attachmentFileNames);
        void AddAnhangFromFile(string[] filePaths);
    }
}
