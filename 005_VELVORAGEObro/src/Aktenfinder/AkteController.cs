/*
 * Holds the file list that a grid binds to, and the save command that is gated by a permission.
 * Load raises Loading, reloads the repository, sets DataSourceAkte from the repository's binding
 * list, and then raises Loaded. Listeners can therefore act on unsaved changes before the reload
 * replaces the data. Saving and change detection are both passed on to the shared AkteRepository.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Aktenfinder.Models;
using VELVORA.GEObüro.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Aktenfinder
{
  public class AkteController
  {
    private readonly AkteRepository repository;
    private IEnumerable<IAkte> dataSourceAkte;

    public event EventHandler DataSourceChanged;
    public event EventHandler Loaded;
    public event EventHandler Loading;
    /// <summary>
    /// The command's can-execute predicate reads aktenfinderRecht.Speichern.Erlaubt on each query,
    /// so the answer follows the current permission state.
    /// </summary>
    public DefaultCommand SaveCommand { get; private set; }
    public IEnumerable<IAkte> DataSourceAkte
    {
      get { return dataSourceAkte; }
      // The setter raises DataSourceChanged on every assignment, including one that assigns the
      // same reference.
      set
      {
        dataSourceAkte = value;
        OnDataSourceChanged();
      }
    }

    public AkteController(AkteRepository repository, GBZugriffsrecht aktenfinderRecht)
    {
      this.repository = repository;
      SaveCommand = new DefaultCommand(_ => Save(), _ => aktenfinderRecht.Speichern.Erlaubt);
    }

    public void Load()
    {
      // Loading fires before repository.Load so that handlers such as MainController's can still
      // see and save pending changes.
      OnLoading();
      repository.Load();
      DataSourceAkte = repository.ToBindingList();
      OnLoaded();
    }

    /// <summary>
    /// No permission check is made here; that check exists only in SaveCommand's predicate.
    /// </summary>
    public void Save()
    {
      repository.Save();
    }

    protected virtual void OnDataSourceChanged()
    {
      DataSourceChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnLoading()
    {
      Loading?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnLoaded()
    {
      Loaded?.Invoke(this, EventArgs.Empty);
    }

    internal bool HasChanges()
    {
      return repository.HasChanges();
    }
  }
}
