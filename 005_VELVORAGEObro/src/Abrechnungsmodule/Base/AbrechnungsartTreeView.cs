/*
 * Builds a tree of nodes that mirrors an AbrechnungsartBerechnung hierarchy, with each node's Tag
 * holding its calculation object and its image index taken from the article combo box. FillTree
 * replaces all nodes with a single root that CreateNode builds recursively, filtering split
 * calculations by the current AufteilungsManager mode. SelectNode and GetFirstNodeOfType then
 * search these nodes depth first by Tag, so both need FillTree to have run first.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
  public class AbrechnungsartTreeView : TreeView
  {
    private GBComboBoxArtikelstamm artikelstammCombobox = new GBComboBoxArtikelstamm();

    public AbrechnungsartTreeView()
    {
      // In design mode the constructor returns before ImageList is assigned.
      if (Designer.DesignMode) return;

      ImageList = ImageListManager.ImageList;
    }

    #region Methoden

    // Öffentliche Methoden (Implementierung für statische TreeView)

    public void FillTree(AbrechnungsartBerechnung abrechnungsart)
    {
      Nodes.Clear();
      Nodes.Add(CreateNode(abrechnungsart));

      ExpandAll();
      this.SelectedNode = null;
      this.SelectedNode = Nodes[0];
    }

   

    private TreeNode CreateNode(AbrechnungsartBerechnung berechnung)
    {
      TreeNode root = new TreeNode(berechnung.ToString());
      root.Tag = berechnung;
      // The selected image uses the same index, so a node's icon does not change when it is
      // selected.
      root.ImageIndex = this.artikelstammCombobox.GetImageIndex(berechnung.GUID, berechnung.Abrechnungsmodul.Klassenname, berechnung.Farbe, berechnung.Icon);
      root.SelectedImageIndex = root.ImageIndex;

      if (berechnung != null && berechnung.Children != null)
      {
        foreach (AbrechnungsartBerechnung child in berechnung.Children)
        {
          // A child is kept when it is not an AufteilungsBerechnung, when it is a
          // GesamtAufteilungsBerechnung and the mode is Gesamtsumme, or when it is not a
          // GesamtAufteilungsBerechnung and the mode is Einzeln. In Einzeln mode, for example, a
          // GesamtAufteilungsBerechnung child is skipped together with its whole subtree.
          if (!(child is AufteilungsBerechnung) ||
            child is GesamtAufteilungsBerechnung && AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme ||
            !(child is GesamtAufteilungsBerechnung) && AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Einzeln)
          {
            TreeNode node = CreateNode(child);
            root.Nodes.Add(node);
          }
        }
      }

      return root;
    }

    #region SelectNode

    /// <summary>
    /// Starten im SelectNode mit der ersten Leistung.
    /// </summary>
    public void SelectNode(AbrechnungsartBerechnung berechnung)
    {
      // Nodes[0] throws on an empty tree, so FillTree must have been called first.
      SelectNode(berechnung, Nodes[0]);
    }

    /// <summary>
    /// Compares Tag by reference and returns true once found. Each ancestor on the path is expanded
    /// as the recursion unwinds. If no node matches, the selection and expansion stay unchanged.
    /// </summary>
    private bool SelectNode(AbrechnungsartBerechnung berechnung, TreeNode node)
    {
      bool bFound = false;
      // Abbruch wenn gefunden
      if (node.Tag == berechnung)
      {
        SelectedNode = node;
        bFound = true;
      }
      else
      {
        // Alle Nodes durchgehen
        foreach (TreeNode childNode in node.Nodes)
        {
          // Rekursiver Aufruf
          bFound = SelectNode(berechnung, childNode);

          // wenn gefunden Abbruch
          if (bFound) break;
        }

        //Liste der Aufteilungsleistungen (Children des selektierten Parent= Aufteilung) nur expanden, wenn aktuelle Node selektiert war
        if (bFound)
          node.Expand();
      }

      return bFound;
    }
    #endregion

    /// <summary>
    /// Pre-order search that includes root itself; returns null when no node's Tag is a
    /// TBerechnung.
    /// </summary>
    public TreeNode GetFirstNodeOfType<TBerechnung>(TreeNode root)
    {
      if (root.Tag is TBerechnung)
      {
        return root;
      }

      foreach (var child in root.Nodes)
      {
        var result = GetFirstNodeOfType<TBerechnung>((TreeNode)child);
        if (result != null)
        {
          return result;
        }
      }

      return null;
    }
    #endregion
  }
}
