/*
 * Connects the article master controller, the module tree, the invoice module controller, an
 * archiver and an article move controller through event handlers, so each component reacts to the
 * others' actions. Before invoice modules are saved, imported or reloaded, the selected tree id,
 * the selected item's type and the focused article id are stored. Afterwards they are restored and
 * cleared, and a save also rebuilds the tree first. A new tree selection adjusts a condition
 * manager for that item and reloads the articles. Pending article changes are saved before
 * articles load or move, and a move is cancelled when saving is not possible.
 */
using System;
using Autofac;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Artikelstamm.Controller.Artikelstamm;
using VELVORA.GEObüro.Artikelstamm.Controller.Tree.Base;
using VELVORA.GEObüro.Artikelstamm.Controller.Tree.Modul;
using VELVORA.GEObüro.Artikelstamm.Controller.Tree.Modul.Undo;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Artikelstamm
  {
  public class MainController
    {
    private readonly ArtikelstammController artikelstammController;
    private readonly TreeController treeController;


    /// <summary>
    /// Selection snapshot: StoreSelections fills it and LoadSelections consumes it and resets all
    /// three to null.
    /// </summary>
    private object storedModulId;
    private Type storedMainItem;
    private int? storedArtikelstammId;

    public ArtikelstammController ArtikelstammController
      {
      get
        {
        return artikelstammController;
        }
      }

    public TreeController TreeController
      {
      get
        {
        return treeController;
        }
      }

    /// <summary>
    /// Read through TreeController rather than held in a field, so it is only available once the
    /// tree controller has one.
    /// </summary>
    public RechnungsmodulController RechnungsmodulController
      {
      get
        {
        return TreeController.RechnungsmodulController;
        }
      }


    public MainController(
      ArtikelstammController artikelstammController,
      ArtikelArchiver artikelArchiver,
      TreeController treeController,
      ArtikelMoveController artikelMoveController,
      IUserCommunicator userCommunicator,
      IComponentContext context)
      {
      // Must be assigned before the subscriptions below, because the RechnungsmodulController
      // property reads through TreeController.
      this.treeController = treeController;
      this.artikelstammController = artikelstammController;
      RechnungsmodulController.Saving += (a, _) => StoreSelections();
      RechnungsmodulController.Saved += (a, _) =>
        {
        // The tree is rebuilt before LoadSelections, so the stored id and type are looked up among
        // the rebuilt items.
        TreeController.TreeItemReader.Build();
        LoadSelections();
        };

      // If saving is not possible, the user is only informed and loading proceeds, which drops the
      // unsaved changes.
      artikelstammController.Loading += (a, _) =>
        {
        if (artikelstammController.HasChanges())
          {
          if(artikelstammController.SaveCommand.CanExecute())
            artikelstammController.SaveCommand.Execute();
          else
            userCommunicator.Info(ml.ml_string(5041, "Artikel laden"), ml.ml_string(5042, "Speichern ist nicht möglich. Änderungen werden verworfen."));
          }
        };
      RechnungsmodulController.Importing += (a, _) => { StoreSelections(); };
      RechnungsmodulController.Imported += (a, _) => { LoadSelections(); };
      artikelstammController.Saving += (a, _) => { artikelArchiver.Archive(); };

      // Reload is only enabled while the tree controller supplies a RechnungsmodulController.
      ReloadCommand = new DefaultCommand(o => Reload(), o => RechnungsmodulController != null);

      treeController.SelectedItemChanged += (a, _) =>
        {
        // A new condition manager is resolved on each selection change, with the selected item
        // passed as the ITreeItem constructor parameter.
        context.Resolve<IConditionManager>(new TypedParameter(typeof(ITreeItem), treeController.SelectedItem)).AdjustCondition();
        artikelstammController.Load();
        };

      // Pending article changes are saved before a move; setting e.Cancel stops the move when the
      // save command cannot run.
      artikelMoveController.ItemMoving += (a, e) =>
        {
        if(artikelstammController.SaveCommand.CanExecute())
          artikelstammController.SaveCommand.Execute();
        else
          e.Cancel = true;
        };

      artikelMoveController.ItemMoved += (a, _) => { artikelstammController.Load(); };
      // A second handler on the same event, so it runs after the condition adjustment and article
      // load above.
      treeController.SelectedItemChanged += (a, _) => { artikelMoveController.SourceItem = treeController.SelectedItem; };
      }


    public DefaultCommand ReloadCommand { get; private set; }

    private void Reload()
      {
      StoreSelections();

      RechnungsmodulController.Load();

      LoadSelections();
      }

    /// <summary>
    /// storedMainItem is only overwritten when an item is selected; otherwise it keeps its previous
    /// value, which is null after a LoadSelections.
    /// </summary>
    private void StoreSelections()
      {
      storedModulId = TreeController.GetSelectedId();
      if(treeController.SelectedItem != null)
        storedMainItem = TreeController.SelectedItem.GetType();
      storedArtikelstammId = ArtikelstammController.GetFocusedArtikelId();
      }

    private void LoadSelections()
      {
      // The module type is applied before the id.
      TreeController.SetModulByType(storedMainItem);
      TreeController.SetModulBy(storedModulId);

      // The article is reselected only if an id was stored and that article is still present after
      // the reload.
      if(storedArtikelstammId is int && ArtikelstammController.Contains(storedArtikelstammId.Value))
        ArtikelstammController.Select(storedArtikelstammId);

      storedModulId = null;
      storedMainItem = null;
      storedArtikelstammId = null;
      }
    }
  }
