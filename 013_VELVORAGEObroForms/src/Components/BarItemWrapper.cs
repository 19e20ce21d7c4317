/*
 * Wraps a DevExpress BarItem and registers sub-items with an IBarItemExtender, which assigns each
 * one a tag and an id. Every click on a registered sub-item is logged under the wrapped item's
 * caption. BarItem is stored only when the parameter object is non-null and DesignTime is false.
 * Settings is empty: it returns null and ignores assignment.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using NLog;
using System;

namespace VELVORA.GEObüro.Forms.Components
{
    public class BarItemWrapper : Core.Contracts.Settings.ISettings, IBarItemWrapper
    {
        static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public readonly BarItem BarItem;

        readonly IBarItemExtender barItemExtender;
        int groupIndex;

        public BarItemWrapper(BarItem item, IGEObüroParameter geobüroParameter, IBarItemExtender barItemExtender, int groupIndex)
        {
            this.groupIndex = groupIndex;
            this.barItemExtender = barItemExtender;

            // The property pattern is false for a null geobüroParameter, so BarItem stays null in
            // that case as well.
            if (geobüroParameter is { DesignTime: false })
            {
                this.BarItem = item;
            }
        }

        public virtual void Init()
        {
            init();
        }

        protected virtual void init()
        {
        }

        /// <summary>
        /// Order matters here. The tag is registered with the extender under groupIndex first, then
        /// the id is read back from TagIDHash with the same key, so AddTag must have stored it.
        /// Name mirrors the caption, and the category is copied from the wrapped item.
        /// </summary>
        protected void InitBarItem(BarItem item, object o)
        {
            o = GetTagValue(o);

            item.Tag = o;
            this.barItemExtender.AddTag(o, groupIndex);
            item.Id = this.barItemExtender.TagIDHash[o];
            item.Name = item.Caption;
            item.Category = this.BarItem.Category;

            SubscribeForClickToLog(item);
        }

        private void SubscribeForClickToLog(BarItem item)
        {
            // Removing the handler before adding it keeps a single subscription even if
            // InitBarItem runs more than once for the same item.
            item.ItemClick -= Item_ItemClick_LogItemClick;
            item.ItemClick += Item_ItemClick_LogItemClick;
        }

        /// <summary>
        /// For example, the caption "Neue Adresse" becomes "Neue_Adresse". It is null when BarItem
        /// or its caption is null, and clicks are then not logged.
        /// </summary>
        private string? TIGroupName => this.BarItem?.Caption?.Replace(' ', '_');

        private void Item_ItemClick_LogItemClick(object? sender, ItemClickEventArgs e)
        {
            var groupName = TIGroupName;

            if (groupName is null)
            {
                return;
            }

            Logger.LogOpen(groupName, p =>
            {
                p.Name = e?.Item?.Caption;
            });
        }

        protected virtual object GetTagValue(object o)
        {
            // The default tag pairs the given object with the wrapped item's Name. Subclasses may
            // override this.
            return new TagIdent(o, this.BarItem.Name);
        }

        public virtual object Settings
        {
            get { return null; }
            set { }
        }
    }
}
