/*
 * Moves a batch of files to one target storage location. Listeners can veto the move through a
 * cancelable ItemMoving event. If nobody cancels, the target is written to every item and
 * ItemMoved is raised.
 */
using VELVORA.GEObüro.Aktenfinder.Models;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Aktenfinder
{
  public class AkteMoveController
  {
    public IAkte[] Akten { get; set; }
    /// <summary>
    /// A null target is written as is, which clears the storage location on each file.
    /// </summary>
    public int? TargetLagerortId { get; set; }
    public event EventHandler<CancelEventArgs> ItemMoving;
    public event EventHandler ItemMoved;

    public void MoveArtikel()
    {
      var args = new CancelEventArgs();
      OnItemMoving(args);
      // One handler that sets Cancel is enough to stop the move; no file is touched and ItemMoved
      // is not raised.
      if (args.Cancel)
        return;
      MoveToLagerort();
      OnItemMoved();
    }

    private void MoveToLagerort()
    {
      foreach (IAkte akte in Akten)
        akte.LagerortId = TargetLagerortId;
    }

    protected virtual void OnItemMoved()
    {
      ItemMoved?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnItemMoving(CancelEventArgs args)
    {
      ItemMoving?.Invoke(this, args);
    }
  }
}
