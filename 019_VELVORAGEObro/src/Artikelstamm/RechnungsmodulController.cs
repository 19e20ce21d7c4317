/*
 * Manages invoice modules and article groups held in two repositories, loading and saving both
 * together. It also runs the add, rename, delete, import and export commands on tree items, each
 * gated by access rights. Each command receives the tree item as its parameter and acts through
 * the matching interface that item implements. Save, load, import and delete raise events before
 * and after the work, which other controllers use to store and restore selections. Errors from
 * these operations are shown to the user instead of being rethrown. TreeController must be set
 * before Delete runs, because Delete queries it.
 */
using System;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;


namespace VELVORA.GEObüro.Artikelstamm
  {
  public class RechnungsmodulController
    {
    private readonly GBZugriffsrecht artikelstammRecht;
    private GBZugriffsrecht importRecht;
    private GBZugriffsrecht exportRecht;
    private readonly ArtikelstammController artikelStammController;
    private readonly IResources resources;
    private readonly IUserCommunicator userCommunicator;
    private readonly RechnungsmoduleRepository rechnungsmodule;
    private readonly LeistungsverzeichnisManager leistungsverzeichnisManager;
    private readonly AbrechnungsmodulManager abrechnungsModulManager;
    private readonly ArtikelgruppenRepository artikelgruppen;
    /// <summary>
    /// License flag, read once in the constructor; only CanNewLv uses it.
    /// </summary>
    private bool lvLizensiert;

    public event EventHandler Loaded;
    public event EventHandler Saved;
    public event EventHandler Saving;
    public event EventHandler Importing;
    public event EventHandler Imported;
    public event EventHandler Deleting;
    public event EventHandler Deleted;


    public DefaultCommand NewCommand { get; private set; }
    public DefaultCommand RenameCommand { get; private set; }
    public DefaultCommand DeleteCommand { get; private set; }
    public DefaultCommand ImportCommand { get; private set; }
    public DefaultCommand ExportCommand { get; private set; }
    /// <summary>
    /// Assigned from outside; Delete reads it to choose between resetting and deleting article
    /// rows.
    /// </summary>
    public TreeController TreeController { get; set; }

    public RechnungsmodulController(
        ArtikelstammController artikelStammController,
        IUserCommunicator userCommunicator,
        RechnungsmoduleRepository rechnungsmodule,
        AbrechnungsmodulManager abrechnungsModulManager, LeistungsverzeichnisManager leistungsverzeichnisManager,
        GBZugriffsrecht artikelstammRecht, GBZugriffsrecht importRecht, GBZugriffsrecht exportRecht, ArtikelgruppenRepository artikelgruppenRepository,
        IResources resources, ILizenzModul lv)
    {
      this.resources = resources;
      this.artikelStammController = artikelStammController;
      this.userCommunicator = userCommunicator;
      this.rechnungsmodule = rechnungsmodule;
      this.artikelstammRecht = artikelstammRecht;
      this.importRecht = importRecht;
      this.exportRecht = exportRecht;
      this.artikelgruppen = artikelgruppenRepository;
      this.leistungsverzeichnisManager = leistungsverzeichnisManager;
      this.abrechnungsModulManager = abrechnungsModulManager;
      this.lvLizensiert = lv.IsLizensiert;

      InitCommands();
      }

    private void InitCommands()
      {
      // Enabled only when the parameter implements IAdd and the article master grants both the new
      // and save rights.
      NewCommand = new DefaultCommand(o =>
        {
        Add((IAdd)o);
        },
      o => o is IAdd && CanNewArtikelgruppe());

      // Execution also casts the parameter to ITreeItem for its current name, so the item must
      // implement both interfaces.
      RenameCommand = new DefaultCommand(o => Rename((IRename)o, ((ITreeItem)o).Name),
        o => o is IRename && artikelstammRecht.Speichern.Erlaubt);

      // Requires both delete and save rights on the article master, the same test IsLöschenErlaubt
      // applies to any right.
      DeleteCommand = new DefaultCommand(o => Delete((IDelete)o, ((ITreeItem)o).Name),
        o => o is IDelete && artikelstammRecht.Löschen.Erlaubt && artikelstammRecht.Speichern.Erlaubt);

      ImportCommand = new DefaultCommand(o => Import((IImport)o), o => o is IImport && CanImport());

      ExportCommand = new DefaultCommand(o => Export((IExport)o), o => o is IExport && CanExport());
      }


    public bool IsLöschenErlaubt(GBZugriffsrecht recht)
      {
      return recht.Löschen.Erlaubt && recht.Speichern.Erlaubt;
      }

    public bool CanNewLv()
      {
      return lvLizensiert && CanNewArtikelgruppe();
      }

    public bool CanNewArtikelgruppe()
      {
      return artikelstammRecht.Neu.Erlaubt && artikelstammRecht.Speichern.Erlaubt;
      }

    /// <summary>
    /// Import needs its own call right plus the save and new rights on the article master, since
    /// imported items are created and saved.
    /// </summary>
    public bool CanImport()
      {
      return importRecht.Aufrufen.Erlaubt && artikelstammRecht.Speichern.Erlaubt && artikelstammRecht.Neu.Erlaubt;
      }

    public bool CanExport()
      {
      return exportRecht.Aufrufen.Erlaubt;
      }


    /// <summary>
    /// Without the save right this does nothing, not even raise the events. Saved is raised only
    /// after both repositories have saved, so an exception in either skips it.
    /// </summary>
    public void Save()
      {
      if(artikelstammRecht.Speichern.Erlaubt)
        {
        OnSaving();
        rechnungsmodule.Save();
        artikelgruppen.Save();
        OnSaved();
        }
      }


    private void Add(IAdd add)
      {
      // A null result adds nothing.
      var name = userCommunicator.Input(resources.AddInputTitle, resources.AddInput, null, false, false);
      if (name != null)
        {
        try
          {
          // The new item is saved at once; exceptions from adding or saving end in an info
          // message.
          add.Add(name);
          Save();
          }
        catch (Exception ex)
          {
          userCommunicator.Info(ml.ml_string(5473, "Hinzufügen fehlgeschlagen"), ex.Message);
          }
        }
      }

    private void Rename(IRename rename, string name)
      {
      var msg = string.Format(resources.RenameInput, name);
      var newName = userCommunicator.Input(resources.RenameInputTitle, msg, name, false, false);
      // An unchanged or empty name is ignored, so cancelling or confirming the old name saves
      // nothing.
      if(newName != name && !String.IsNullOrEmpty(newName))
        {
        try
          {
          rename.Rename(newName);
          Save();
          }
        catch (Exception ex)
          {
          userCommunicator.Info(ml.ml_string(5474, "Umbenennen fehlgeschlagen"), ex.Message);
          }
        }
      }

    private void Delete(IDelete delete, string name)
      {
      // Deleting and Deleted are raised even when the user declines or the deletion fails.
      OnDeleting();

      var msg = string.Format(ml.ml_string(5475, "Wollen sie \"{0}\" wirklich löschen?"), name);
      if(userCommunicator.Question(ml.ml_string(5476, "Löschvorgang"), msg, true))
        {
        try
          {
          // Throwing here sends control to the catch below, which shows the message and reloads
          // the repositories.
          if(!artikelStammController.SaveCommand.CanExecute())
            throw new Exception(ml.ml_string(5477, "Die Artikel des Moduls können nicht gelöscht werden. Möglicherweise besitzen Sie nicht die Berechtigung für diese Aktion."));

          // The module's articles are loaded first. With an article group selected only their
          // account is reset; otherwise all rows are deleted. The article save runs before the
          // tree item itself is deleted.
          artikelStammController.Load();
          if(TreeController.IsArtikelgruppeSelected())
            artikelStammController.ResetArtikelKontoAllRows();
          else
            artikelStammController.DeleteAllRows();

          artikelStammController.SaveCommand.Execute();

          delete.Delete();
          Save();
          }
        catch(Exception ex)
          {
          userCommunicator.Info(resources.DeleteCaption, ex.Message);
          // Reloads both repositories after the failure.
          Load();
          }
        }

      OnDeleted();
      }

    /// <summary>
    /// If the import throws, Load and Imported are skipped, so selections stored by an Importing
    /// subscriber are not restored.
    /// </summary>
    private void Import(IImport import)
      {
        try
        {
        OnImporting();
        import.Import();
        Load();
        OnImported();
        }
      catch(Exception ex)
        {
        userCommunicator.Info(ml.ml_string(5478, "Importvorgang"), string.Format(ml.ml_string(5479, "Beim Import ist ein Fehler aufgetreten.\n\n{0}"), ex.Message));
        }
      }

    /// <summary>
    /// Export raises no events and does not reload.
    /// </summary>
    private void Export(IExport export)
      {
        try
        {
        export.Export();
        }
      catch (Exception ex)
        {
        userCommunicator.Info(ml.ml_string(5480, "Exportvorgang"), string.Format(ml.ml_string(5481, "Beim Export ist ein Fehler aufgetreten.\n\n{0}"), ex.Message));
        }
      }


    /// <summary>
    /// Loaded is raised only after both repositories have loaded.
    /// </summary>
    public void Load()
      {
      rechnungsmodule.Load();
      artikelgruppen.Load();
      OnLoaded();
      }

    public int GetModulByArtikel(int artikelId)
      {
      return rechnungsmodule.GetRechnungsModulIdBy(artikelId);
      }

    /// <summary>
    /// Each raiser copies the delegate to a local before the null check, so an unsubscribe between
    /// the check and the call cannot cause a null invocation.
    /// </summary>
    protected virtual void OnSaved()
      {
      EventHandler handler = Saved;

      if (handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }

    protected virtual void OnSaving()
      {
      EventHandler handler = Saving;

      if(handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }

    protected virtual void OnLoaded()
      {
      EventHandler handler = Loaded;

      if (handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }

    protected virtual void OnImporting()
      {
      EventHandler handler = Importing;

      if (handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }

    protected virtual void OnImported()
      {
      EventHandler handler = Imported;

      if (handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }

    protected virtual void OnDeleting()
      {
      EventHandler handler = Deleting;

      if (handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }

    protected virtual void OnDeleted()
      {
      EventHandler handler = Deleted;

      if (handler != null)
        {
        handler(this, EventArgs.Empty);
        }
      }
    }
  }
