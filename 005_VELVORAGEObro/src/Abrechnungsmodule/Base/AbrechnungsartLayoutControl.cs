using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
  public class AbrechnungsartLayoutControl : AbrechnungsartControl
  {
    // Private Membervariablen

    /// <summary>
    /// Enthält alle <see cref="GBBasisListe"/>s im Steuerelement.
    /// Die Auflistung wird in <see cref="Init(bool, IEnumerable{AbrechnungsartBerechnung})"/> initialisiert.
    /// </summary>
    private List<GBBasisListe> basisListen = new List<GBBasisListe>();
    /// <summary>
    /// Gibt an ob alle, also auch innere, <see cref="LayoutControlGroup"/>s angzeigt werden sollen.
    /// </summary>
    protected bool expandSubLayoutGroups = false;

    public virtual LayoutControl LayoutControl
    {
      get
      {
        // Returns null in the designer and when no child exists; otherwise the first child must be
        // the layout control.
        if (Designer.DesignMode || Controls.Count <= 0)
          return null;

        return this.Controls[0] as LayoutControl;
      }
    }

    // Überschriebener Code
    public override void OnSettingsSet()
    {
      base.OnSettingsSet();

      ExpandNotEmptyGroups();
    }

    public override void Init(bool added, IEnumerable<AbrechnungsartBerechnung> currentBerechnungen)
    {
      // The groups must be set up collapsed before base.Init, so later settings can expand them
      // again.
      AddExpandButtonToGroup();

      base.Init(added, currentBerechnungen);
      LayoutControl layoutControl = LayoutControl;

      _ = new LayoutControlGroupExpanderInitializer(layoutControl);

      layoutControl.AllowCustomization = false;
      layoutControl.OptionsView.UseParentAutoScaleFactor = true;
      layoutControl.GroupExpandChanged += LayoutControl_GroupExpandChanged;

      // Das Steden des Fokus mit der Window-Taste soll kein Springen des Layoutcontrols bewirken.
      layoutControl.OptionsView.AlwaysScrollActiveControlIntoView = false;

      List<Control> controls = GetControlHierarchy(layoutControl).ToList();

      // Cleared first so that repeated Init calls do not add lists twice.
      this.basisListen.Clear();

      foreach (var c in controls)
      {
        if (c is GBBasisListe basisListe)
          this.basisListen.Add(basisListe);
      }
    }

    /// <summary>
    /// Breadth-first and including the root itself; root must not be null.
    /// </summary>
    private IEnumerable<Control> GetControlHierarchy(Control root)
    {
      Queue<Control> queue = new Queue<Control>();
      queue.Enqueue(root);

      do
      {
        Control control = queue.Dequeue();
        yield return control;

        foreach (Control child in control.Controls.OfType<Control>())
          queue.Enqueue(child);

      } while (queue.Count > 0);
    }

    private void LayoutControl_GroupExpandChanged(object sender, LayoutGroupEventArgs e)
    {
      // Collapsing or expanding a group changes the space available, so every list adjusts its
      // height.
      this.basisListen.ForEach(b => b.autoAdjustHeight());
    }

    // Erweitert alle angezeigten Layoutgruppen um eine Schaltfläche zum Erweitern/Schließen und lässt diese geschlossen
    private void AddExpandButtonToGroup()
    {
      foreach (LayoutControlGroup lg in GetGroupsToExpand())
      {
        lg.ExpandButtonVisible = true;
        lg.HeaderButtonsLocation = GroupElementLocation.AfterText;
        lg.Expanded = false;
      }
    }

    /// <summary>
    /// Gibt die <see cref="LayoutControlGroup"/>s zurück, für die eine "Erweitert-/Minimieren"-Schaltfläche angezeigt werden soll.
    /// </summary>
    /// <returns>Enumerable mit LayoutGroups</returns>
    protected virtual IEnumerable<LayoutControlGroup> GetGroupsToExpand()
    {
      if (expandSubLayoutGroups)
        return GetAllLayoutGroupsIn();
      else
        return GetTopLevelLayoutGroups();
    }

    private IEnumerable<LayoutControlGroup> GetAllLayoutGroupsIn()
    {
      List<LayoutControlGroup> groups = new List<LayoutControlGroup>();

      void AddGroups(LayoutControlGroup parentGroup)
      {
        groups.Add(parentGroup);

        foreach (var item in parentGroup.Items)
        {
          if (item is LayoutControlGroup itemLayoutControlGroup)
            AddGroups(itemLayoutControlGroup);
        }
      }

      AddGroups(LayoutControl.Root);
      // The root was added only to start the recursion; it never gets an expand button itself.
      _ = groups.Remove(LayoutControl.Root);

      return groups;
    }

    private IEnumerable<LayoutControlGroup> GetTopLevelLayoutGroups()
    {
      return LayoutControl.Root.Items
        .Where(i => i is LayoutControlGroup)
        .Select(i => i as LayoutControlGroup);
    }

    /// <summary>
    /// Wird beim Anzeigen der Einstellungen aufgefordert.
    /// </summary>
    protected virtual void ExpandNotEmptyGroups()
    {
      // A group is only ever expanded here, never collapsed, so groups the user opened stay open.
      foreach (var lg in GetGroupsToExpand())
      {
        if (ShouldExpandGroup(lg.Tag as string, lg.Name))
          lg.Expanded = true;
      }
    }
  }
}
