/*
 * Exposes the firm selected in the main form's filter combo box and raises events when that
 * selection changes. The static part reads the id from the combo, and a static constructor hooks
 * the combo once to raise FirmaIdSelected. Each instance also subscribes through WeakEventManager,
 * so the combo box does not keep the instance alive, and raises FirmaIdChanged. Dispose removes
 * the subscribers of that instance event.
 */
using System;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class Firma : IFirmaSelection, IDisposable
  {
    private bool disposed = false;
    public static event Action<int?> FirmaIdSelected;
    public event EventHandler<FirmaEventArgs> FirmaIdChanged;

    public static int? Id
    {
      get
      {
        if(GEObüroMain.gbform?.FirmaFilterCombobox == null) {
          return null;
        }

        // Unboxing works for a boxed int or null. Any other type throws InvalidCastException.
        return (int?) GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
      }
    }

    public int? FirmaId
    {
      get => Id;
      set { }
    }

    static Firma()
    {
      // The static constructor runs once. If the main form or the combo does not exist yet, this
      // handler is never attached and FirmaIdSelected does not fire.
      if(GEObüroMain.gbform?.FirmaFilterCombobox != null) {
        GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += BarEditItem_EditValueChanged;
      }
    }

    public Firma(BarEditItem item = null)
    {
      if(item is null) {
        // There is no null check here, so the main form and its combo must already exist.
        item = GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem;
      }

      System.Windows.WeakEventManager<BarEditItem, EventArgs>.AddHandler(item, nameof(item.EditValueChanged), BarEditItem_EditValueChangedHandler);
    }

    private static void BarEditItem_EditValueChanged(object sender, EventArgs e)
    {
      // The as cast gives null for any EditValue that is not an int.
      OnFirmaIdSelected(GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValue as int?);
    }

    protected static void OnFirmaIdSelected(int? obj)
    {
      FirmaIdSelected?.Invoke(obj);
    }

    private void BarEditItem_EditValueChangedHandler(object sender, EventArgs e)
    {
      // force is true, so a value of -1 is passed on rather than thrown.
      int? currentFirmaId = GetCurrentFirmaId(force: true);
      OnFirmaIdChanged(sender, new FirmaEventArgs(currentFirmaId));
    }

    protected virtual void OnFirmaIdChanged(object sender, FirmaEventArgs e)
    {
      FirmaIdChanged?.Invoke(sender, e);
    }

    public int? GetCurrentFirmaId(bool force = false)
    {
      int? id = Id;

      // -1 means no firm is selected. Without force, -1 throws using message 4617, while null is
      // returned, because null != -1 is true.
      if(id != -1 || force) {
        return id;
      }

      throw new ApplicationException(ml.ml_string(4617, "Bitte zuerst eine Firma auswählen."));
    }

    /// <summary>
    /// ExistFirma is also true when the id is -1.
    /// </summary>
    public bool ExistFirma() => Id.HasValue;

    public void ClearAllDelegatesOfTheEventHandler()
    {
      if(FirmaIdChanged != null) {
        // GetInvocationList returns a snapshot, so removing handlers while looping is allowed.
        foreach(Delegate d in FirmaIdChanged.GetInvocationList()) {
          FirmaIdChanged -= (EventHandler<FirmaEventArgs>)d;
        }
      }
    }

    #region Dispose

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if(!this.disposed) {
        if(disposing) {
          ClearAllDelegatesOfTheEventHandler();
        }
      }
      // Dispose does not remove the weak handler, so it can still raise the event with no
      // subscribers.
      disposed = true;
    }

    ~Firma()
    {
      Dispose(false);
    }

    #endregion
  }
}
