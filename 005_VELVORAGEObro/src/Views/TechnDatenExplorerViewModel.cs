/*
 * Drives a browser of technical-data folders and files for the first of the selected Ids and the
 * selected TechnischesProgramm. Changing the Ids, the program, the path node or either filter flag
 * reloads the path tree through controller.LoadPfade and/or the file list through
 * controller.LoadDateien. The commands hand file actions to TechnDatenExplorerController and
 * reload afterwards. The flags _blockPfadLoad, _blockDateiLoad and _idChanged stop the nested
 * reloads that setting properties during a load would start, and Initializing suppresses loading
 * entirely.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace VELVORA.GEObüro.Views
{
    [SuppressMessage("Microsoft.Performance",
        "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Instantiated by DI framework")]
    public class TechnDatenExplorerViewModel : IMultiObjektViewModel, IIdSelections, INotifyPropertyChanged
    {
        /// <summary>
        /// Every data and file operation goes through this controller, and the two filter flags are
        /// written into its SearchOptions.
        /// </summary>
        private readonly TechnDatenExplorerController controller;

        public TechnDatenExplorerViewModel(TechnDatenExplorerController controller)
        {
            this.controller = controller;

            // LoadCommand runs LoadPfade with the given ids, which become the new Ids; CanLoad
            // only enables it for a non-empty array once a program is selected.
            LoadCommand = new DefaultCommand<int[]>(LoadPfade, CanLoad);
            // Enabled only when a program is selected, that program offers a new-file option and a
            // path is selected; RaiseCanExecuteChanged refreshes this after each path change.
            NewFileCommand = new DefaultCommand(o => CreateNewFile(), o => this.controller.IsProgrammSelected(SelectedTechnischesProgramm) && this.controller.ExistNeueDateiOption(SelectedTechnischesProgramm) && this.controller.IsPathSelected(SelectedPathNode));
            // A null parameter falls back to SelectedPathNode, both here and in CopyTemplate.
            CopyVorlageCommand = new DefaultCommand<TechnischeDatenpfadNode>(node => CopyTemplate(node), node => this.controller.ExistCopyVorlage(node ?? SelectedPathNode));
            ExecuteCommand = new DefaultCommand<DateiInfo>(datei => Execute(datei));
            OpenExplorerCommand = new DefaultCommand<DateiInfo>(datei => OpenExplorer(datei));
            TeilenCommand = new DefaultCommand<IEnumerable<DateiInfo>>(datei => Share(datei));
            SendMailAnhangCommand = new DefaultCommand<IEnumerable<DateiInfo>>(dateien => SendMailAnhang(dateien));
            // Delete casts each element to DateiInfo, so a different element throws
            // InvalidCastException once the sequence is enumerated.
            DeleteFileCommand = new DefaultCommand<IEnumerable<object>>(datei => Delete(datei));
            DeleteDirectoryCommand = new DefaultCommand<TechnischeDatenpfadNode>(datei => DeleteDirectory(datei));
            OpenDirectoryExplorerCommand = new DefaultCommand<TechnischeDatenpfadNode>(pfad => OpenExplorer(pfad));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TechnischesProgramm SelectedTechnischesProgramm
        {
            get { return _selectedTechnischesProgramm; }
            set
            {
                if (Equals(_selectedTechnischesProgramm, value))
                {
                    return;
                }

                _selectedTechnischesProgramm = value;
                // The reload runs before PropertyChanged, so listeners already see the new path
                // and file lists.
                OnSelectedTechnischesProgrammChanged();
                OnPropertyChanged(nameof(SelectedTechnischesProgramm));
            }
        }
        private TechnischesProgramm _selectedTechnischesProgramm;

        private void OnSelectedTechnischesProgrammChanged()
        {
            // Reloading is skipped while AuftragsId is 0.
            if (AuftragsId == 0)
            {
                return;
            }

            LoadAll();
        }

        private void LoadAll()
        {
            // Paths come first because LoadPfade resets SelectedPathNode; the file reload inside
            // it is suppressed by the path-update flag, so LoadDateien must follow explicitly.
            LoadPfade();
            LoadDateien();
        }

        public TechnischeDatenpfadNode SelectedPathNode
        {
            get { return _selectedPathNode; }
            set
            {
                if (Equals(_selectedPathNode, value))
                {
                    return;
                }

                _selectedPathNode = value;
                OnSelectedPathNodeChanged();
                OnPropertyChanged(nameof(SelectedPathNode));
            }
        }
        private TechnischeDatenpfadNode _selectedPathNode;

        private void OnSelectedPathNodeChanged()
        {
            LoadDateien();
            // NewFileCommand and CopyVorlageCommand depend on SelectedPathNode, so their enabled
            // state is refreshed here.
            RaiseCanExecuteChanged();
        }

        public bool AlleDateienAnzeigen
        {
            get { return _alleDateienAnzeigen; }
            set
            {
                if (_alleDateienAnzeigen == value)
                {
                    return;
                }

                _alleDateienAnzeigen = value;
                OnAlleDateienAnzeigenChanged();
                OnPropertyChanged(nameof(AlleDateienAnzeigen));
            }
        }
        private bool _alleDateienAnzeigen;

        private void OnAlleDateienAnzeigenChanged()
        {
            // The flag is written to SearchOptions before reloading, so controller.LoadDateien
            // sees it.
            controller.SearchOptions.AlleDateien = AlleDateienAnzeigen;
            LoadDateien();
        }

        public bool DateienRekursivAnzeigen
        {
            get { return _dateienRekursivAnzeigen; }
            set
            {
                if (_dateienRekursivAnzeigen == value)
                {
                    return;
                }

                _dateienRekursivAnzeigen = value;
                OnDateienRekursivAnzeigenChanged();
                OnPropertyChanged(nameof(DateienRekursivAnzeigen));
            }
        }
        private bool _dateienRekursivAnzeigen;

        private void OnDateienRekursivAnzeigenChanged()
        {
            controller.SearchOptions.Rekursiv = DateienRekursivAnzeigen;
            LoadDateien();
        }

        public BindingList<TechnischeDatenpfadNode> TechnischePfadeDataSource
        {
            get { return _technischePfadeDataSource; }
            private set
            {
                if (Equals(_technischePfadeDataSource, value))
                {
                    return;
                }

                _technischePfadeDataSource = value;
                OnPropertyChanged(nameof(TechnischePfadeDataSource));
            }
        }
        private BindingList<TechnischeDatenpfadNode> _technischePfadeDataSource;

        public BindingList<DateiInfo> TechnischeProgrammDateienDataSource
        {
            get { return _technischeProgrammDateienDataSource; }
            private set
            {
                if (Equals(_technischeProgrammDateienDataSource, value))
                {
                    return;
                }

                _technischeProgrammDateienDataSource = value;
                OnPropertyChanged(nameof(TechnischeProgrammDateienDataSource));
            }
        }
        private BindingList<DateiInfo> _technischeProgrammDateienDataSource;

        public DefaultCommand NewFileCommand { get; }
        
        public DefaultCommand<TechnischeDatenpfadNode> CopyVorlageCommand { get; }

        public DefaultCommand<DateiInfo> OpenExplorerCommand { get; }

        public DefaultCommand<DateiInfo> ExecuteCommand { get; }

        public DefaultCommand<int[]> LoadCommand { get; }

        public DefaultCommand<TechnischeDatenpfadNode> DeleteDirectoryCommand { get; }

        public DefaultCommand<TechnischeDatenpfadNode> OpenDirectoryExplorerCommand { get; }

        public DefaultCommand<IEnumerable<DateiInfo>> TeilenCommand { get; }

        public DefaultCommand<IEnumerable<DateiInfo>> SendMailAnhangCommand { get; }

        public DefaultCommand<IEnumerable<object>> DeleteFileCommand { get; }

        public SelectionType SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                if (_selectionMode == value)
                {
                    return;
                }

                _selectionMode = value;
                OnPropertyChanged(nameof(SelectionMode));
            }
        }
        private SelectionType _selectionMode;

        public int[] Ids
        {
            get { return _ids; }
            private set
            {
                if (Equals(_ids, value))
                {
                    return;
                }

                _ids = value;
                // AuftragsId is derived from Ids[0], so its change is announced too; Equals
                // compares array references, so a new array with the same contents still counts as
                // a change.
                OnPropertyChanged(nameof(AuftragsId));
                OnIdsChanged();
                OnPropertyChanged(nameof(Ids));
            }
        }
        private int[] _ids;

        private bool _idChanged;

        private void OnIdsChanged()
        {
            try
            {
                // _idChanged makes LoadDateien return early while the two flags are reset, so they
                // don't trigger a file load each.
                _idChanged = true;
                AlleDateienAnzeigen = false;
                DateienRekursivAnzeigen = false;
            }
            finally
            {
                // In finally, the flag is cleared even if a flag setter throws, and then a single
                // path and file reload runs for the new Ids.
                _idChanged = false;
                LoadPfade();
                LoadDateien();
            }
        }

        public string FkColumnName
        {
            get { return _fkColumnName; }
            set
            {
                if (string.Equals(_fkColumnName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fkColumnName = value;
                OnPropertyChanged(nameof(FkColumnName));
            }
        }
        private string _fkColumnName;

        /// <summary>
        /// First selected Id, or -1 when Ids is null or empty; Ids {42, 7} gives 42.
        /// </summary>
        public int AuftragsId
        {
            get
            {
                if (Ids == null)
                {
                    return -1;
                }

                if (Ids.Length == 0)
                {
                    return -1;
                }

                return Ids[0];
            }
        }

        public bool IsProjektAnsichtActive
        {
            get { return _isProjektAnsichtActive; }
            set
            {
                if (_isProjektAnsichtActive == value)
                {
                    return;
                }

                _isProjektAnsichtActive = value;
                OnPropertyChanged(nameof(IsProjektAnsichtActive));
            }
        }
        private bool _isProjektAnsichtActive;

        public bool IsZusammenfassungsAnsichtActive
        {
            get { return _isZusammenfassungsAnsichtActive; }
            set
            {
                if (_isZusammenfassungsAnsichtActive == value)
                {
                    return;
                }

                _isZusammenfassungsAnsichtActive = value;
                OnPropertyChanged(nameof(IsZusammenfassungsAnsichtActive));
            }
        }
        private bool _isZusammenfassungsAnsichtActive;

        public bool Initializing
        {
            get { return _initializing; }
            set
            {
                if (_initializing == value)
                {
                    return;
                }

                _initializing = value;
                OnPropertyChanged(nameof(Initializing));
            }
        }
        private bool _initializing;

        /// <summary>
        /// Set while LoadPfade replaces the tree; LoadDateien and nested LoadPfade calls return
        /// early, so setting SelectedPathNode inside the load doesn't fetch files for a half-built
        /// tree.
        /// </summary>
        private bool _blockPfadLoad;

        /// <summary>
        /// Set while LoadDateien runs, so a file reload triggered during it returns early.
        /// </summary>
        private bool _blockDateiLoad;

        private void EndPfadUpdate()
        {
            _blockPfadLoad = false;
        }
        
        private void BeginPfadUpdate()
        {
            _blockPfadLoad = true;
        }

        private void EndDateiUpdate()
        {
            _blockDateiLoad = false;
        }

        private void BeginDateiUpdate()
        {
            _blockDateiLoad = true;
        }

        private bool IsAuftragOrAbschnittSelected()
        {
            return Ids.Length == 1 && SelectionMode == SelectionType.Single;
        }

        private bool CanLoad(int[] ids)
        {
            if (ids == null)
            {
                return false;
            }

            if (ids.Length == 0)
            {
                return false;
            }

            return controller.IsProgrammSelected(SelectedTechnischesProgramm);
        }

        private void CreateNewFile()
        {
            // The general data path is created from its template first, so the new file has a
            // target; files are reloaded only when the controller reports success.
            CopyTemplateForAllgemeinenDatenpfadIfNeeded();

            if (controller.CreateTechnProgrammDatei(SelectedPathNode, SelectedTechnischesProgramm))
            {
                LoadDateien();
            }
        }

        private void Execute(DateiInfo datei)
        {
            // Files are reloaded only when controller.Execute returns false.
            if (!controller.Execute(datei))
            {
                LoadDateien();
            }
        }

        private void OpenExplorer(DateiInfo datei)
        {
            CopyTemplateForAllgemeinenDatenpfadIfNeeded();

            controller.OpenExplorer(datei);
        }

        private void OpenExplorer(TechnischeDatenpfadNode pfadNode)
        {
            CopyTemplateForAllgemeinenDatenpfadIfNeeded();

            controller.OpenExplorer(pfadNode);
        }

        /// <summary>
        /// Copies the template when a general data path is defined for AuftragsId but doesn't exist
        /// yet; on success, paths and files are reloaded so the new folders appear.
        /// </summary>
        private void CopyTemplateForAllgemeinenDatenpfadIfNeeded()
        {
            if (!IsTemplateForAllgemeinenDatenpfadNeeded())
            {
                return;
            }

            if (CopyTemplateForAllgemeinenDatenpfad())
            {
                LoadAll();
            }
        }

        private bool IsTemplateForAllgemeinenDatenpfadNeeded()
        {
            return controller.IsAllgemeinerDatenpfadDefined(AuftragsId) && !controller.ExistsAllgemeinerDatenpfad(AuftragsId);
        }

        private bool CopyTemplateForAllgemeinenDatenpfad()
        {
            return controller.CopyVorlageToAllgemeinenDatenpfad(AuftragsId);
        }

        private void CopyTemplate(TechnischeDatenpfadNode pfadNode)
        {
            // The node is taken before the template copy because LoadAll inside it can replace
            // SelectedPathNode with a node from the new tree, or with null.
            var node = pfadNode ?? SelectedPathNode;

            CopyTemplateForAllgemeinenDatenpfadIfNeeded();

            KopiereVorlage(node);
        }

        private void DeleteDirectory(TechnischeDatenpfadNode pfadNode)
        {
            controller.DeleteDirectory(pfadNode);

            // A deleted folder can contain files, so both the tree and the file list are reloaded.
            LoadAll();
        }

        private void Delete(IEnumerable<object> dateien)
        {
            var files = dateien.Cast<DateiInfo>();

            controller.DeleteFiles(files);

            LoadDateien();
        }

        private void KopiereVorlage(TechnischeDatenpfadNode pfadNode)
        {
            if (controller.KopiereVorlage(pfadNode))
            {
                LoadAll();
            }
        }

        private void Share(IEnumerable<DateiInfo> dateien)
        {
            controller.Share(dateien);
        }

        private void SendMailAnhang(IEnumerable<DateiInfo> dateien)
        {
            controller.SendMailAnhang(dateien);
        }

        private void LoadPfade(int[] ids = null)
        {
            // No load while Initializing, and a call made while paths are already being replaced
            // returns without effect.
            if (Initializing)
            {
                return;
            }

            if (IsPfadUpdating())
            {
                return;
            }

            if (ids != null)
            {
                // Assigning Ids runs OnIdsChanged, which already reloads paths and files; the load
                // below then runs once more with the new AuftragsId.
                Ids = ids;
            }

            try
            {
                BeginPfadUpdate();

                // Assigning null first makes the setter raise PropertyChanged even if the
                // controller returns the same list instance, because the setter ignores equal
                // references.
                TechnischePfadeDataSource = null;
                TechnischePfadeDataSource = controller.LoadPfade(AuftragsId, SelectedTechnischesProgramm);
                // Keeps the selection by matching the old node's Pfad in the new list, and becomes
                // null when nothing matches. The setter's file reload returns early because
                // _blockPfadLoad is still set.
                SelectedPathNode = TechnischePfadeDataSource.FirstOrDefault(p => p.Pfad == SelectedPathNode?.Pfad);
            }
            finally
            {
                // Clearing in finally means an exception in the load can't leave every later path
                // and file load blocked.
                EndPfadUpdate();
            }
        }

        private bool IsPfadUpdating()
        {
            return _blockPfadLoad;
        }
        
        private bool IsDateiUpdating()
        {
            return _blockDateiLoad;
        }

        private void RaiseCanExecuteChanged()
        {
            NewFileCommand.RaiseCanExecuteChanged();
            CopyVorlageCommand.RaiseCanExecuteChanged();
            OpenExplorerCommand.RaiseCanExecuteChanged();
            ExecuteCommand.RaiseCanExecuteChanged();
            LoadCommand.RaiseCanExecuteChanged();
        }

        private void LoadDateien()
        {
            if (Initializing)
            {
                return;
            }

            // LoadDateien bails out during initialisation, while Ids are being reset, during a
            // path or file update, and while AuftragsId is 0.
            if (_idChanged)
            {
                return;
            }

            if (IsPfadUpdating())
            {
                return;
            }

            if (IsDateiUpdating())
            {
                return;
            }

            if (AuftragsId == 0)
            {
                return;
            }

            try
            {
                // Any LoadDateien call triggered while the list is replaced returns early instead
                // of loading again.
                BeginDateiUpdate();
                TechnischeProgrammDateienDataSource = controller.LoadDateien(SelectedPathNode, SelectedTechnischesProgramm);
            }
            finally
            {
                EndDateiUpdate();
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; every setter in this class calls
        /// it after its change handler has run.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
