/*
 * Shows a document's version history as a list of view models and lets the user restore an older
 * version. Load(int) stores the document id, then a fresh database context supplies the
 * original-document id, the info rows, the read-only flag and the name. GetList numbers the rows
 * into versions, and the highest number becomes the current version. The restore command is
 * enabled only for a selected versioned row that differs from the current version while the
 * document is writable. Running it copies that row and reloads, and each selection change
 * refreshes the command state and its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using PropertyChanged;

namespace VELVORA.GEObüro.BL
{
    [AddINotifyPropertyChangedInterface]
    public class DokumentInfoController : IDokumentInfoController
    {
        #region Fields
        private readonly IDokumentenManagement management;
        /// <summary>
        /// Kept so the parameterless Load can refresh the same document after opening or restoring.
        /// </summary>
        private int dokumentId;

        /// <summary>
        /// Highest version number in DataSource, or 0 for an empty list; the restore command
        /// compares the selection against it.
        /// </summary>
        private int currentDokumentInfoVersion;
        #endregion

        #region Events

        public event Action<IDokumentInfoController> ShowDialog;

        #endregion Events

        #region Properties

        public string Name { get; set; }
        /// <summary>
        /// Always a List&lt;DokumentInfoViewModel&gt; once Load has run; the private helpers cast
        /// it back to that type.
        /// </summary>
        public object DataSource { get; private set; }

        public object CurrentViewModel { get; set; }

        public string WiederherstellenText { get; set; }

        /// <summary>
        /// PropertyChanged.Fody calls this by naming convention whenever CurrentViewModel changes,
        /// so the command's enabled state and button text follow the selection.
        /// </summary>
        private void OnCurrentViewModelChanged()
        {
            WiederherstellenCommand.RaiseCanExecuteChanged();
            WiederherstellenText = GetVersionWiederherstellenText();
        }

        [DoNotNotify]
        public DefaultCommand WiederherstellenCommand { get; }

        public int? OriginalDokumentInfoId { get; set; }
        public bool ExistOriginalDokumentInfo { get; private set; }
        
        /// <summary>
        /// Rows with any of these statuses always start a new version number in GetList.
        /// </summary>
        private List<DokumentStatus> writeStatus = new List<DokumentStatus>()
                                                     {
                                                         DokumentStatus.WriteLocked,
                                                         DokumentStatus.CopyReadOnly,
                                                         DokumentStatus.Versioniert
                                                     };

        /// <summary>
        /// Starts true so restoring stays disabled until Load reads the real flag.
        /// </summary>
        private bool IsReadOnly = true;

        #endregion Properties

        #region Constructor

        public DokumentInfoController(IDokumentenManagement management)
        {
            this.management = management;

            // Enabled only for a selected row whose version and signature both differ from the
            // current version, on a writable document, with a versioned row stored for that
            // version.
            WiederherstellenCommand = new DefaultCommand(o => RestoreVersion((DokumentInfoViewModel)CurrentViewModel),
                                                            o => CurrentViewModel is DokumentInfoViewModel info &&
                                                                     info.Version != currentDokumentInfoVersion  &&
                                                                     info.Signatur != CurrentSignatur() &&
                                                                     !IsReadOnly &&
                                                                     ExistInDatenbank(info.Version));

            WiederherstellenText = GetVersionWiederherstellenText();
        }

        private string GetVersionWiederherstellenText()
        {
            if (CurrentViewModel is DokumentInfoViewModel vm)
            {
                return $"Version {vm.Version} wiederherstellen";
            }
            return "Wiederherstellen";
        }

        #endregion Constructor

        public void Load(int dokumentId)
        {
            this.dokumentId = dokumentId;
            Load();
        }

        private string CurrentSignatur()
        {
            // Null when no row carries the current version, so any non-null selected signature
            // counts as different.
            return ((List<DokumentInfoViewModel>)DataSource).Where(info => info.Version == currentDokumentInfoVersion).Select(info => info.Signatur).FirstOrDefault();
        }

        private bool ExistInDatenbank(int version)
        {
            return ((List<DokumentInfoViewModel>)DataSource).Where(info => info.Version == version && info.Versioniert).Select(info => info.Versioniert).Count() > 0;
        }

        private void Load()
        {
            using var context = new GEObueroModel();
            var service = new DokumentInfoService(context);
            // Each reload reads every value again, so state cannot go stale after an open or a
            // restore.
            OriginalDokumentInfoId = service.GetDokumentOriginalInfoId(dokumentId);
            ExistOriginalDokumentInfo = OriginalDokumentInfoId.HasValue;
            var infos = service.GetDokumentInfos(dokumentId);
            var list = GetList(infos);
            // Must run before the list is published so the command never compares against an
            // outdated current version.
            SetCurrentVersion(list);
            DataSource = list;
            IsReadOnly = service.IsReadOnly(dokumentId);
            Name = service.GetDokumentName(dokumentId) ?? "";
            // Re-evaluated last, after IsReadOnly and DataSource are both updated.
            WiederherstellenCommand.RaiseCanExecuteChanged();
        }

        private List<DokumentInfoViewModel> GetList(IList<GBDokumentInfo> infos)
        {
            int versionCount = 0;
            var result = new List<DokumentInfoViewModel>();
            var signaturToVersionDict = new Dictionary<string, int>();
            // If any row has file-system data, an unseen signature alone no longer starts a
            // version.
            var existDokFragment = infos.Where(i => i.C_FSDaten != null).Count() > 0;

            // Ordering by ID makes version numbers rise with row age.
            foreach (var info in infos.OrderBy(i => i.ID))
            {
                // A missing signature leaves version at 0.
                signaturToVersionDict.TryGetValue(info.Signatur, out int version);
                // Without fragments, signatures A, A, B give versions 1, 1, 2, unless the second A
                // has a write status, which gives 1, 2, 3. With fragments, unmatched plain rows
                // keep version 0.
                if(version == 0 && !existDokFragment || (writeStatus.Contains((DokumentStatus)info.C_Status) || info.C_FSDaten != null))
                {
                    versionCount++;
                    signaturToVersionDict[info.Signatur] = versionCount;
                    version = versionCount;
                }
                result.Add(new DokumentInfoViewModel(info, version, management.Info.TempPfad));
            }
            return result;
        }

        private void SetCurrentVersion(List<DokumentInfoViewModel> list)
        {
            if(list.Count > 0)
            {
                currentDokumentInfoVersion = list.Select(info => info.Version).Max();
            }
            else
            {
                currentDokumentInfoVersion = 0;
            }
        }

        public void Show()
        {
            // Does nothing when no view has subscribed.
            ShowDialog?.Invoke(this);
        }

        public void OpenDokumentBy(int id)
        {
            management.OpenDokument(id, true, true);
            // Reloaded because opening may add rows or change the status.
            Load();
        }

        public void OpenOriginDokument()
        {
            // Opens nothing when there is no original id.
            if(ExistOriginalDokumentInfo)
                management.OpenDokument(OriginalDokumentInfoId.Value, true, true);
        }

        private void RestoreVersion(DokumentInfoViewModel dokumentInfoViewModel)
        {
            try
            {
                management.DokumentRepository.CopyDokumentInfo(dokumentInfoViewModel.ID, $"Version {dokumentInfoViewModel.Version} wiederhergestellt.");
            }
            finally
            {
                // Runs even if the copy throws, so the list reflects the database; the exception
                // still propagates.
                Load();
            }
        }
    }
}
