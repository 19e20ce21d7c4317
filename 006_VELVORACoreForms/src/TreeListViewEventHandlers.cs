/*
 * Event signatures for the tree list view: label edits before and after, cancelable events and
 * plain events, each with its own argument type.
 */
namespace VELVORA.Core.Forms
{
    public delegate void TreeListViewBeforeLabelEditEventHandler(object sender, TreeListViewBeforeLabelEditEventArgs e);

    public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);

    public delegate void TreeListViewEventHandler(object sender, TreeListViewEventArgs e);

    public delegate void TreeListViewLabelEditEventHandler(object sender, TreeListViewLabelEditEventArgs e);
}
