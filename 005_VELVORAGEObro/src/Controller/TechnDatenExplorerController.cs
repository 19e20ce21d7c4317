namespace VELVORA.GEObüro.Controller;

using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.TechnischeDatenExplorer;
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;

public class TechnDatenExplorerController : INotifyPropertyChanged
{
    private readonly Lazy<IUserCommunicator> userCommunicator;
    private readonly string techPfadVorlage;
    private readonly TechnischeDatenpfadNodeRepository datenpfadRepository;
    private readonly DateiInfoRepository dateienRepository;
    private readonly TechnischesProgrammNodeItem pfadQuery;
    private readonly WindowsExplorer windowsExplorer;
    private readonly IDokumentenShareManager shareManager;
    private readonly DateiPerEmailSenden dateiPerMailSenden;
    private readonly DateiInfoOperations dateiInfoOperations;
    private readonly DirectoryOperations directoryOperations;

    public FileSearchOptions SearchOptions { get; }

    private string AllgemeinerTechnischerDatenpfad(int auftragId)
    {
        return this.datenpfadRepository.GetAllgemeinenTechnischenDatenpfad(auftragId);
    }

    public TechnDatenExplorerController(
        TechnischesProgrammNodeItem pfadQuery,
        FileSearchOptions searchOptions,
        TechnischeDatenpfadNodeRepository datenpfadRepository,
        DateiInfoRepository dateienRepository,
        DateiPerEmailSenden dateiPerMailSenden,
        WindowsExplorer windowsExplorer,
        IDokumentenShareManager shareManager,
        Lazy<IUserCommunicator> userCommunicator,
        string techPfadVorlage,
        DateiInfoOperations dateiInfoOperations,
        DirectoryOperations directoryOperations)
    {
        this.directoryOperations = directoryOperations;
        this.dateiInfoOperations = dateiInfoOperations;
        this.windowsExplorer = windowsExplorer;
        this.dateiPerMailSenden = dateiPerMailSenden;
        this.pfadQuery = pfadQuery;
        this.SearchOptions = searchOptions;
        this.dateienRepository = dateienRepository;
        this.datenpfadRepository = datenpfadRepository;
        this.userCommunicator = userCommunicator;
        this.techPfadVorlage = techPfadVorlage;
        this.shareManager = shareManager;
    }

    public bool OpenExplorer(DateiInfo datei)
    {
        try
        {
            string filepath = datei?.Pfad;
            if (DateiInfoOperations.ExistPath(filepath))
            {
                this.windowsExplorer.OpenPathAndSelectFile(filepath);
                return true;
            }
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Öffnen des Explorers", ex);
        }

        return false;
    }

    public bool OpenExplorer(TechnischeDatenpfadNode pfadNode)
    {
        try
        {
            string directory = pfadNode?.Pfad;
            if (string.IsNullOrWhiteSpace(directory)) return false;  // Nichts ausgewählt

            if (!DateiInfoOperations.ExistPath(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (!DateiInfoOperations.ExistPath(directory))
            {
                this.userCommunicator.Value.Info("Fehler beim Öffnen des Explorers", $"Der Pfad \"{directory}\" existiert nicht und kann nicht angelegt werden.");
                return false;
            }

            this.windowsExplorer.OpenPath(directory);
            return true;
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Öffnen des Explorers", ex);
        }

        return false;
    }

    public bool CopyVorlageToAllgemeinenDatenpfad(int auftragId)
    {
        string datenpfad = this.AllgemeinerTechnischerDatenpfad(auftragId);
        Directory.CreateDirectory(datenpfad);  // muss existieren
        return this.KopiereVorlage(datenpfad);
    }

    public bool IsAllgemeinerDatenpfadDefined(int auftragId)
    {
        return !string.IsNullOrEmpty(this.AllgemeinerTechnischerDatenpfad(auftragId));
    }

    public bool ExistsAllgemeinerDatenpfad(int auftragId)
    {
        return DateiInfoOperations.ExistPath(this.AllgemeinerTechnischerDatenpfad(auftragId));
    }

    public bool DeleteDirectory(TechnischeDatenpfadNode pfadNode)
    {
        try
        {
            string directory = pfadNode?.Pfad;
            return this.directoryOperations.DeleteDirectory(directory);
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Löschen des Verzeichnisses", ex);
        }

        return false;
    }

    public bool Execute(DateiInfo datei)
    {
        try
        {
            return this.dateiInfoOperations.Execute(datei);
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Ausführen der Datei", ex);
        }

        return false;
    }

    public void Load(
        int auftragId,
        TechnischesProgramm technischesProgramm,
        TechnischeDatenpfadNode node)
    {
        try
        {
            this.LoadPfade(auftragId, technischesProgramm);

            this.LoadDateien(node, technischesProgramm);
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Laden der technischen Daten", ex);
        }
    }

    public BindingList<TechnischeDatenpfadNode> LoadPfade(int auftragId, TechnischesProgramm selectedProgramm)
    {
        try
        {
            WaitController.Show("Technische Daten", "Lade Ordnerstruktur...");
            this.pfadQuery.AuftragId = auftragId;
            this.pfadQuery.Programm = selectedProgramm;
            this.datenpfadRepository.Load();
            return this.datenpfadRepository.DataSource;
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Laden der technischen Daten", ex);
        }
        finally
        {
            WaitController.Hide();
        }

        return null;
    }

    public BindingList<DateiInfo> LoadDateien(TechnischeDatenpfadNode node, TechnischesProgramm programm)
    {
        try
        {
            WaitController.Show("Technische Daten", "Lade Dateien...");

            this.SearchOptions.Pfade = this.GetSearchPaths(node);
            this.SearchOptions.Dateiendungen = this.GetDateiendungen(programm);

            this.dateienRepository.Load();

            return this.dateienRepository.DataSource;
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Laden der technischen Daten", ex);
        }
        finally
        {
            WaitController.Hide();
        }

        return null;
    }

    private string[] GetSearchPaths(TechnischeDatenpfadNode node)
    {
        if (this.IsRootSelected(node)) return this.GetRootPfade();

        string nodePath = node?.Pfad;

        return [nodePath];
    }

    private string[] GetRootPfade()
    {
        var paths = this.datenpfadRepository.DataSource;
        if (paths == null) return null;

        return paths
            .Where(node => node.ParentId == 0)
            .Select(node => node.Pfad)
            .ToArray();
    }

    private bool IsRootSelected(TechnischeDatenpfadNode node) => node?.ID == 0;

    private string[] GetDateiendungen(TechnischesProgramm programm)
    {
        if (programm == null) return [];

        return programm
            .Dateitypen
            .Select(d => $".{d}")
            .ToArray();
    }

    public bool CreateTechnProgrammDatei(TechnischeDatenpfadNode node, TechnischesProgramm programm)
    {
        try
        {
            string newFilePath = this.GetNewFilePath(programm, node);

            return DirectoryOperations.CreateDirectoryAndFileIfNotExists(newFilePath);
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim erzeugen der Datei", ex);
        }

        return false;
    }

    public bool IsProgrammSelected(TechnischesProgramm programm)
    {
        return programm is not null;
    }

    public bool IsPathSelected(TechnischeDatenpfadNode node)
    {
        return node is not null && !NodeGenerator.IsRootNode(node);
    }

    public bool ExistNeueDateiOption(TechnischesProgramm programm)
    {
        return !string.IsNullOrWhiteSpace(programm.Neu);
    }

    private string GetNewFilePath(TechnischesProgramm programm, TechnischeDatenpfadNode node)
    {
        try
        {
            return this.datenpfadRepository.GetNewFilePath(programm, node.Pfad);
        }
        catch
        {
            this.userCommunicator.Value.Info(
                "Pfad für neue Dateien abrufen",
                "Der Pfad für neue Dateien konnte nicht gebildet werden. Bitte überprüfen Sie die GEObüro-Einstellungen und Datenpfad-Angaben.");

            return null;
        }
    }

    public bool DeleteFiles(IEnumerable<DateiInfo> dateien)
    {
        try
        {
            return this.dateiInfoOperations.DeleteFiles(dateien);
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Löschen der Datei", ex);
        }

        return false;
    }

    public bool KopiereVorlage(TechnischeDatenpfadNode pfadNode)
    {
        return this.KopiereVorlage(pfadNode.Pfad);
    }

    private bool KopiereVorlage(string targetDirectory)
    {
        try
        {
            if (this.ExistCopyVorlage(targetDirectory))
            {
                DirectoryOperations.CopyDirectoryFromTo(this.techPfadVorlage, targetDirectory);
                return true;
            }
        }
        catch (Exception ex)
        {
            this.userCommunicator.Value.Error("Fehler beim Kopieren der Vorlage", ex);
        }

        return false;
    }

    public bool ExistCopyVorlage(TechnischeDatenpfadNode pfadNode)
    {
        return !string.IsNullOrEmpty(pfadNode?.Pfad)
            && !string.IsNullOrWhiteSpace(this.techPfadVorlage);
    }

    public bool ExistCopyVorlage(string targetDirectory)
    {
        return !string.IsNullOrEmpty(targetDirectory)
            && !string.IsNullOrWhiteSpace(this.techPfadVorlage);
    }

    public void Share(IEnumerable<DateiInfo> dateien)
    {
        var paths = dateien.Select(d => d.Pfad).ToArray();
        this.shareManager.ShowShareUI(paths);
    }

    public void SendMailAnhang(IEnumerable<DateiInfo> dateien)
    {
        var paths = dateien.Select(d => d.Pfad).ToArray();
        this.dateiPerMailSenden.Send(paths);
    }

    [field: NonSerialized]
    [System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0")] public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    [System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0"), System.Diagnostics.DebuggerNonUserCode]
    protected void OnNotifyPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, eventArgs);
    }
}
