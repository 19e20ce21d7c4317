/*
 * Drives a mail-compose view. It holds the To, Cc and Bcc candidate address lists loaded from the
 * repository, the address text of each line, a message and a list of attachments, and it exposes
 * commands for the view to bind to. After a load, OnLoaded fills the three lists, resets their
 * selections, derives the To text and decides whether the user should pick recipients. Editing a
 * line opens a MailAddressAuswahl view and turns its result back into text. Attachments come from
 * standard files, picked files or documents chosen in a MailDokumentAuswahl view, and each file
 * must exist on disk when it is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.IO;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.DAL;
 
namespace VELVORA.GEObüro.BL
{
    public class MailAddressController : ItemController<MailAddress, IMailAddress, int>, IMailAddressController
    {
        private readonly IServiceCreator<IView> iView;
        private readonly MailAddressHelper mailAddressHelper;
        private readonly IMailAdressRepository mailAdressRepository;
        private readonly Func<IEnumerable<string>> getAnhangFilesToAdd;
        private readonly IMailAddressQuery query;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly Func<string, string, string> renameFile;
        private readonly IUserCommunicator userCommunicator;
        private bool shouldEditRecipients;
        private IEnumerable<IMailAddress> recipients;
        private IEnumerable<IMailAddress> ccRecipients;
        private IEnumerable<IMailAddress> bccRecipients;
        private string email;
        private string ccEmail;
        private string bccEmail;
        private string name;
        private DefaultCommand editEmail;
        private DefaultCommand editCcEmail;
        private DefaultCommand editBccEmail;
        private BindingList<IAnhang> attachments;
        private BindingList<IDokumentAnhang> attachmentsOfDokuments;
        private string message;

        /// <summary>
        /// Only OnLoaded sets this. It is true when the To candidates span more than one AdresseId,
        /// or when candidates exist but no To text was derived.
        /// </summary>
        public bool ShouldEditRecipients
        {
            get => shouldEditRecipients;
            private set
            {
                if (shouldEditRecipients == value) return;
                shouldEditRecipients = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<IMailAddress> Recipients 
        { 
            get => recipients; 
            set
            {
                if (Equals(recipients, value)) return;
                recipients = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<IMailAddress> CcRecipients 
        { 
            get => ccRecipients;
            set
            {
                if (Equals(ccRecipients, value)) return;
                ccRecipients = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<IMailAddress> BccRecipients 
        { 
            get => bccRecipients;
            set
            {
                if (Equals(bccRecipients, value)) return;
                bccRecipients = value;
                OnPropertyChanged();
            }
        }

        public string Email 
        { 
            get => email; 
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so assigning the
                // same text again raises no notification.
                if (string.Equals(email, value)) return;
                email = value;
                OnPropertyChanged();
            }
        }

        public string CcEmail 
        { 
            get => ccEmail; 
            set
            {
                if (string.Equals(ccEmail, value)) return;
                ccEmail = value;
                OnPropertyChanged();
            }
        }

        public string BccEmail 
        { 
            get => bccEmail; 
            set
            {
                if (string.Equals(bccEmail, value)) return;
                bccEmail = value;
                OnPropertyChanged();
            }
        }

        public string Name 
        { 
            get => name; 
            set
            {
                if (string.Equals(name, value)) return;
                name = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand EditEmail 
        { 
            get => editEmail;
            private set
            {
                if (Equals(editEmail, value)) return;
                editEmail = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand EditCcEmail 
        {
            get => editCcEmail;
            private set
            {
                if (Equals(editCcEmail, value)) return;
                editCcEmail = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand EditBccEmail
        {
            get => editBccEmail ;
            private set
            {
                if (Equals(editBccEmail, value)) return;
                editBccEmail = value;
                OnPropertyChanged();
            }
        }

        public BindingList<IAnhang> Anhänge 
        { 
            get => attachments;
            set
            {
                if (Equals(attachments, value)) return;
                attachments = value;
                OnPropertyChanged();
            }
        }

        public BindingList<IDokumentAnhang> AnhangDokumente 
        { 
            get => attachmentsOfDokuments; 
            set
            {
                if (Equals(attachmentsOfDokuments, value)) return;
                attachmentsOfDokuments = value;
                OnPropertyChanged();
            }
        }
        public string Message 
        { 
            get => message; 
            set
            {
                if (string.Equals(message, value)) return;
                message = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand OpenAnhangCommand { get; }
        public DefaultCommand RemoveAnhangCommand { get; }
        public DefaultCommand AddAnhangDokumentCommand { get; }
        public DefaultCommand AddAnhangFileCommand { get; }
        public DefaultCommand RenameAnhangCommand { get; }

        /// <summary>
        /// getAnhangFilesToAdd supplies the paths for AddAnhangFileCommand. renameFile takes a path
        /// and a new name and returns the path to use from then on.
        /// </summary>
        public MailAddressController(IMailAdressRepository mailAdressRepository, IMailAddressQuery query, IServiceCreator<IView> iView, Func<IEnumerable<string>> getAnhangFilesToAdd, IDokumentenManagement dokumentenManagement, Func<string, string, string> renameFile, IUserCommunicator userCommunicator)
            : base(mailAdressRepository)
        {
            this.userCommunicator = userCommunicator;
            this.renameFile = renameFile;
            this.dokumentenManagement = dokumentenManagement;
            this.query = query;
            this.getAnhangFilesToAdd = getAnhangFilesToAdd;
            this.iView = iView;
            this.mailAdressRepository = mailAdressRepository;

            mailAddressHelper = new MailAddressHelper();
            // Anhänge starts out empty. AnhangDokumente is not assigned in this class, which is
            // why OnLoading clears it through ?.
            Anhänge = new BindingList<IAnhang>();

            // Each edit command replaces its line's text with the dialog result. When
            // EditRecipients returns null after a cancel, the old text is kept.
            EditEmail = new DefaultCommand(o =>
            {
                Email = EditRecipients(Recipients) ?? Email;
            });
            EditCcEmail = new DefaultCommand(o =>
            {
                CcEmail = EditRecipients(CcRecipients) ?? CcEmail;
            });
            EditBccEmail = new DefaultCommand(o =>
            {
                BccEmail = EditRecipients(BccRecipients) ?? BccEmail;
            });
            // Open and Rename are enabled only for an Anhang parameter. Remove also excludes
            // Standard attachments, so files passed to InitAnhänge cannot be removed through the
            // command.
            OpenAnhangCommand = new DefaultCommand(o => OpenAnhang((Anhang)o), o => o is Anhang);
            RemoveAnhangCommand = new DefaultCommand(o => RemoveAnhang((Anhang) o), o => CanRemoveAnhang(o));
            AddAnhangFileCommand = new DefaultCommand(o => AddAnhangFromFile());
            AddAnhangDokumentCommand = new DefaultCommand(o => EditDokumentAnhänge());
            RenameAnhangCommand = new DefaultCommand(o => RenameAnhang((Anhang)o), o => o is Anhang);
        }

        public int[] GetSelectedDokumentAnhänge()
        {
            // Returns the DokumentIds of selected entries; entries {5 selected, 7 not, 9 selected}
            // give [5, 9].
            return AnhangDokumente.Cast<IDokumentAnhang>().Where(dateianhang => dateianhang.Selected).Select(dateianhang => dateianhang.DokumentId).ToArray();
        }

        protected override void OnLoading()
        {
            base.OnLoading();
            // Cleared before each load so that document entries from the previous record do not
            // remain.
            AnhangDokumente?.Clear();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // The order matters here. Selections are normalised before Email is derived from
            // Recipients, and ShouldEditRecipients reads that Email.
            Recipients = mailAdressRepository.Items;
            CcRecipients = mailAdressRepository.ToBindingList();
            BccRecipients = mailAdressRepository.ToBindingList();
            
            SetRecipientsAuswahl();
            SetCcRecipientsAuswahl();
            SetBccRecipientsAuswahl();

            Email = mailAddressHelper.GetTextFrom(Recipients);
            ShouldEditRecipients = ExistMehrAlsEineAdresse() || WurdeVonVorhandenenNochKeineAusgewählt();

            // Each cast requires the list to implement IList<IMailAddress>, otherwise it throws
            // InvalidCastException. SelectSameMailAddresses then runs the To selector on every To
            // entry that is still selected.
            AutoMailAddressSelector recMailAddressSelector = new AutoMailAddressSelector((IList<IMailAddress>)Recipients);
            AutoMailAddressSelector bccMailAddressSelector = new AutoMailAddressSelector((IList<IMailAddress>)BccRecipients);
            AutoMailAddressSelector ccMailAddressSelector = new AutoMailAddressSelector((IList<IMailAddress>)CcRecipients);
            SelectSameMailAddresses(recMailAddressSelector);
        }

        private void SetBccRecipientsAuswahl()
        {
            // Cc and Bcc always start with nothing selected.
            BccRecipients.ToList().ForEach(rec => rec.Auswahl = false);
        }

        private void SetCcRecipientsAuswahl()
        {
            CcRecipients.ToList().ForEach(rec => rec.Auswahl = false);
        }

        private void SetRecipientsAuswahl()
        {
            // The To preselection survives only while the selected entries share at most one
            // distinct Mail. Two selected entries with the same Mail stay selected, but two
            // selected entries with different Mails clear every To selection.
            if (Recipients.Where(o => o.Auswahl).GroupBy(o => o.Mail).Count() > 1)
            {
                Recipients.ToList().ForEach(rec => rec.Auswahl = false);
            }
        }

        private void SelectSameMailAddresses(AutoMailAddressSelector recMailAddressSelector)
        {
            // ToList takes the selected entries first, so Execute does not run while Recipients is
            // still being enumerated.
            Recipients.Where(rec => rec.Auswahl).ToList().ForEach(rec => recMailAddressSelector.Execute(rec));
        }

        private bool ExistMehrAlsEineAdresse()
        {
            // Counts distinct AdresseId values; entries with ids 4, 4 and 8 give 2, so the user is
            // asked to choose.
            return Recipients.Select(a => a.AdresseId).Distinct().Count() > 1;
        }

        private bool WurdeVonVorhandenenNochKeineAusgewählt()
        {
            // True when candidates exist but the derived To text is null or empty.
            return string.IsNullOrEmpty(Email) && Recipients.Count() > 0;
        }

        /// <summary>
        /// Hands the list to the MailAddressAuswahl controller, shows the view, then converts the
        /// controller's AdressMails back into text. An OperationCanceledException while creating or
        /// showing the view returns null, which the edit commands read as "keep the old text".
        /// </summary>
        public string EditRecipients(IEnumerable<IMailAddress> recipients)
        {
            try
            {
                IView mailAddressAuswahlView = iView.CreateByName("MailAddressAuswahl");
                IMailAddressAuswahlController controller = (IMailAddressAuswahlController)mailAddressAuswahlView.Controller;
                controller.AdressMails = recipients;
                mailAddressAuswahlView.Show();

                return mailAddressHelper.GetTextFrom(controller.AdressMails);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Shows the document picker for query.Id with the current document attachments
        /// preselected, then reconciles the two. Documents that were deselected are removed, and
        /// newly selected ones are fetched, renamed to their stored file name and added. For
        /// example, {3, 5} before and {5, 8} selected in the picker removes 3, adds 8 and keeps 5.
        /// </summary>
        public void EditDokumentAnhänge()
        {
            try
            {
                var mailDokumentAuswahlView = iView.CreateByName("MailDokumentAuswahl");
                var mailDokumentAuswahlController = (IMailDokumentAuswahlController)mailDokumentAuswahlView.Controller;

                // This query is deferred, so it reads Anhänge afresh each time it is enumerated.
                // DokumentId.Value relies on every Dokument attachment carrying an id, which
                // AddAnhang receives from this method.
                var previouslySelectedDokumentIds = Anhänge.Cast<IAnhang>()
                    .Where(anhang => anhang.Typ == AnhangTyp.Dokument)
                    .Select(anhang => anhang.DokumentId.Value);

                mailDokumentAuswahlController.Load((int)query.Id);
                mailDokumentAuswahlController.SetSelected(previouslySelectedDokumentIds);
                mailDokumentAuswahlView.Show();

                // ToArray fixes the cancelled ids before any removal changes Anhänge.
                var idsOfCancelled = previouslySelectedDokumentIds.Where(dokumentId => !mailDokumentAuswahlController.Items.Any(anhang => anhang.Selected && anhang.DokumentId == dokumentId)).ToArray();
                // Also deferred: each picker entry is tested against the document ids in Anhänge
                // at the moment it is reached, which is after the cancelled ones have been
                // removed.
                var idsOfNewlySelected = mailDokumentAuswahlController.Items.Cast<IDokumentAnhang>().Where(anhang => anhang.Selected && !previouslySelectedDokumentIds.Contains(anhang.DokumentId)).Select(anhang => anhang.DokumentId);


                // First throws if no attachment has the id. The ids come from Anhänge itself, so
                // one exists, and only the first match is removed.
                foreach (var idToRemove in idsOfCancelled) Anhänge.Remove(Anhänge.First(a => a.DokumentId == idToRemove));


                foreach (var id in idsOfNewlySelected)
                {
                    var anhangPath = dokumentenManagement.GetDokumentFilePath(id, false, false, "Datei wird als E-Mail-Anhang versendet.");
                    // A null or empty path means no file was obtained, and that document is
                    // skipped without a message.
                    if (!String.IsNullOrEmpty(anhangPath))
                    {
                        var name = dokumentenManagement.DokumentRepository.GetDateiname(id);
                        // renameFile receives the stored file name and returns the path that is
                        // actually attached.
                        anhangPath = renameFile(anhangPath, name);
                        this.AddAnhang(anhangPath, AnhangTyp.Dokument, id);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // A cancel ends the method without an error. Attachments already changed before it
                // stay changed.
                return;
            }
        }

        /// <summary>
        /// Asks for a new base name and keeps the extension. renameFile turns report.pdf plus Final
        /// into the returned path, which becomes Pfad, and its file name becomes Name. Any
        /// exception is shown to the user instead of being thrown.
        /// </summary>
        private void RenameAnhang(Anhang anhang)
        {
            try
            {
                var pfad = anhang.Pfad;
                var originalDateiname = System.IO.Path.GetFileNameWithoutExtension(pfad);
                var dateiErweiterung = System.IO.Path.GetExtension(pfad);

                var neuerDateiname = originalDateiname;
                string message = null;
                do
                {
                    neuerDateiname = userCommunicator.Input("Neuer Datei-Name für Anhang eingeben", $"Bitte geben Sie einen neuen Namen für die Datei \"{originalDateiname}\" an.", originalDateiname);
                    // An empty or null entry leaves the loop, and the rename is skipped.
                    if (String.IsNullOrEmpty(neuerDateiname)) break;
                    // An entry without characters from Path.GetInvalidFileNameChars is accepted.
                    if (!neuerDateiname.Any(n => Path.GetInvalidFileNameChars().Contains(n))) break;

                    // message keeps the rejected entry, so the while condition is true and the
                    // prompt repeats.
                    message = neuerDateiname;
                }
                while (message.Any(n => Path.GetInvalidFileNameChars().Contains(n)));


                if (!String.IsNullOrEmpty(neuerDateiname))
                {
                    var path = renameFile(pfad, neuerDateiname + dateiErweiterung);
                    anhang.Pfad = path;
                    anhang.Name = Path.GetFileName(path);
                    // ResetItem raises ListChanged for this row so that bound views show the new
                    // name.
                    Anhänge.ResetItem(Anhänge.IndexOf(anhang));
                }
            }
            catch (Exception ex)
            {
                userCommunicator.Error("Datei-Anhang umbenennen", "Das Umbenennen der Datei schlug fehl. Bitte überprüfen Sie, ob der gewünschte Dateiname zulässig ist.", ex);
            }
        }

        /// <summary>
        /// Adds each name as a Standard attachment. A missing file throws in AddAnhang and stops
        /// the loop, and the attachments added before it remain.
        /// </summary>
        public void InitAnhänge(IEnumerable<string> attachmentFileNames)
        {
            foreach (string attachmentFileName in attachmentFileNames)
            {
                AddStandardAnhang(attachmentFileName);
            }
        }

        private void OpenAnhang(Anhang anhang)
        {
            System.Diagnostics.Process.Start(anhang.Pfad);
        }

        private bool CanRemoveAnhang(object o)
        {
            var anhang = o as Anhang;
            return anhang != null && anhang.Typ != AnhangTyp.Standard;
        }

        private void RemoveAnhang(Anhang anhang)
        {
            if (Anhänge.Contains(anhang))
            {
                Anhänge.Remove(anhang);
            }
        }

        /// <summary>
        /// Adds every picked path as Datei. Unlike the array overload, it does not skip duplicates,
        /// and a missing file throws.
        /// </summary>
        private void AddAnhangFromFile()
        {
            foreach (var filePath in getAnhangFilesToAdd())
            {
                AddAnhang(filePath, AnhangTyp.Datei);
            }
        }

        private void AddAnhang(string filePath, AnhangTyp typ, int? dokumentId = null)
        {
            // FileInfo resolves the path, so Pfad stores the full path even when the input is
            // relative.
            var fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                var anhang = new Anhang
                {
                    Name = fileInfo.Name,
                    Pfad = fileInfo.FullName,
                    Typ = typ,
                    DokumentId = dokumentId
                };
                Anhänge.Add(anhang);
            }
            else
            {
                // Throws instead of skipping, so callers that loop over paths stop at the first
                // missing file.
                throw new Exception($"Der Datei-Anhang für die E-Mail konnte nicht gefunden werden.");
            }
        }

        private void AddStandardAnhang(string attachmentFileName)
        {
            AddAnhang(attachmentFileName, AnhangTyp.Standard);
        }

        public void AddAnhangFromFile(string[] filePaths)
        {
            // Drops null or empty paths, missing files and paths already attached (compared
            // case-insensitively with Pfad). In normal use this overload therefore adds only new
            // existing files and does not throw for missing ones.
            string[] validFilePaths = filePaths.Cast<string>().Where(filePath => !string.IsNullOrEmpty(filePath) && File.Exists(filePath) && !Anhänge.Any(a => a.Pfad.Equals(filePath, StringComparison.OrdinalIgnoreCase))).ToArray();
            foreach (string validFile in validFilePaths)
            {
                AddAnhang(validFile, AnhangTyp.Datei);
            }
        }
    }
}
