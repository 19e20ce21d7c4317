/*
 * Makes a tree list expand all nodes after a reload. The handler detaches itself while ExpandAll
 * runs and attaches itself again afterwards, so later reloads still trigger it.
 */
using System;
using DevExpress.XtraTreeList;

namespace VELVORA.Core.Forms.Extensions;
public static class TreeListExtensions {

    public static void EnableAutoExpandAll(this TreeList treeList) {
        treeList.NodesReloaded += TreeList_NodesReloaded;
    }

    private static void TreeList_NodesReloaded(object sender, EventArgs e) {
        var list = (TreeList)sender;
        //unSubscribe: prevent circular reference
        list.NodesReloaded -= TreeList_NodesReloaded;
        list.ExpandAll();
        //subscribe again for next reloads
        list.NodesReloaded += TreeList_NodesReloaded;
    }
}
