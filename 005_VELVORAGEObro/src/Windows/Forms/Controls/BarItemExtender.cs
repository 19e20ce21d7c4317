/*
 * Lets DevExpress bar items be given a wrapper type, which is chosen in the designer and turned
 * into a working wrapper object at run time. It also keeps every tagged bar item on the same ID
 * across runs. In design mode the chosen types go only into a separate dictionary, so no wrappers
 * are built. At run time each accepted item gets a BarItemWrapperItem, stored in a hash keyed by
 * component. A static tag-to-ID table, numbered per group, is saved through Settings together with
 * each wrapper's settings keyed by wrapper type. Loading merges the saved IDs with the ones
 * registered now, reapplies them to the bar items and renumbers any duplicates. Init must run
 * after the types are set, so each wrapper initializes before the bar layouts are stored as
 * default.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using VELVORA.Core;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Components;
using NLog;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// These attributes, together with GetWrapperTyp/SetWrapperTyp and GetWrapper, expose the
    /// extended properties on every component that CanExtend accepts; Wrapper has only a getter.
    /// </summary>
    [ProvideProperty("WrapperTyp", typeof(Component))]
    [ProvideProperty("Wrapper", typeof(Component))]
    public class BarItemExtender : System.ComponentModel.Component, IExtenderProvider, ISettings, IBarItemExtender
    {
        /// <summary>
        /// The next free ID for each group index. It is static, so it is shared by every extender
        /// instance, and only Reset clears it.
        /// </summary>
        private static Dictionary<int, int> groupCounter = new Dictionary<int, int>();
        /// <summary>
        /// Base for generated IDs: group g starts at ITEMOFFSETSTART + 1000 * g, so group 3 begins
        /// at 103000.
        /// </summary>
        public const int ITEMOFFSETSTART = 100000;

        /// <summary>
        /// Pairs a created wrapper with its type; the type stays None whenever no wrapper could be
        /// built for the component.
        /// </summary>
        private class BarItemWrapperItem : ISettings
        {
            private WrapperTyp wrapperTyp = WrapperTyp.None;
            public BarItemWrapper Wrapper = null;

            public WrapperTyp WrapperTyp
            {
                get { return wrapperTyp; }
            }
            #region ISettings Members

            public object Settings
            {
                // Throws if no wrapper was created; items are only stored in the extender's hash
                // once SetComboboxTyp has created one.
                get { return Wrapper.Settings; }
                set { Wrapper.Settings = value; }
            }

            #endregion
            /// <summary>
            /// If the component's kind does not fit the requested type, GetWrapperItem yields null
            /// and the type falls back to None, so callers check Wrapper before storing the item.
            /// </summary>
            public void SetComboboxTyp(Component component, WrapperTyp typ)
            {
                Wrapper = this.GetWrapperItem(component, typ);
                if (Wrapper != null)
                {
                    wrapperTyp = typ;
                }
                else
                {
                    wrapperTyp = WrapperTyp.None;
                }
            }

            /// <summary>
            /// Auftragsfilter, Firma and Druckauftrag need a BarEditItem, and the remaining listed
            /// types need a BarSubItem; a mismatched component or an unlisted type returns null.
            /// </summary>
            private BarItemWrapper GetWrapperItem(Component component, WrapperTyp typ)
            {
                BarItemWrapper bwrapper = null;
                switch (typ)
                {
                    case WrapperTyp.Auftragsfilter:
                        if (component is BarEditItem)
                        {
                            bwrapper = new AuftragFilterEditWrapper((BarEditItem)component);
                        }
                        break;
                    case WrapperTyp.Firma:
                        if (component is BarEditItem)
                        {
                            bwrapper = new FirmaFilterEditWrapper((BarEditItem)component);
                        }
                        break;
                    case WrapperTyp.Druckauftrag:
                        if (component is BarEditItem)
                        {
                            bwrapper = new DruckauftragEditWrapper((BarEditItem)component);
                        }
                        break;
                    case WrapperTyp.TechnischeDaten:
                        if (component is BarSubItem)
                        {
                            bwrapper = new TechnischeDatenWrapper((BarSubItem)component);
                        }
                        break;
                    case WrapperTyp.ExterneProgramme:
                        if (component is BarSubItem)
                        {
                            bwrapper = new ExterneProgrammeWrapper((BarSubItem)component);
                        }
                        break;
                    case WrapperTyp.Rechnung:
                        if (component is BarSubItem)
                        {
                            bwrapper = new RechnungWrapper((BarSubItem)component);
                        }
                        break;
                    case WrapperTyp.IndivStatistik:
                        if (component is BarSubItem)
                        {
                            bwrapper = new IndividuelleStatistikWrapper((BarSubItem)component);
                        }
                        break;
                    case WrapperTyp.DokumenteInBearbeitung:
                        if (component is BarSubItem)
                        {
                            // The rights are passed as a delegate, so the query reads
                            // GEObüroMain.meineRechte when it invokes it rather than once here.
                            DokumentMonitorQuery dmq = new DokumentMonitorQuery(GBForm.GEObüroParameter, true,
                                () => { return Windows.Forms.GEObüroMain.meineRechte; }, true);
                            VELVORA.Core.Data.DataTableRepository repository = new VELVORA.Core.Data.DataTableRepository(GBDB.Instance, dmq);
                            bwrapper = new DokumentInBearbeitungWrapper((BarSubItem)component, repository, DokumentBearbeitungsEndeControllerFactory.Create());
                        }
                        break;
                }
                return bwrapper;
            }
        }

        /// <summary>
        /// Static map from a bar item's tag to its ID. The same dictionary object is exposed
        /// publicly, through the interface, and inside the array returned by Settings.
        /// </summary>
        private static Dictionary<object, int> tagIDHash = new Dictionary<object, int>();
        public static IDictionary<object, int> TagIDHash
        {
            get { return tagIDHash; }
        }
        IDictionary<object, int> IBarItemExtender.TagIDHash
        {
            get { return tagIDHash; }
        }

        static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps a component to its BarItemWrapperItem; it only ever holds items whose wrapper was
        /// actually created.
        /// </summary>
        private Hashtable hash = new Hashtable();
        /// <summary>
        /// Wrapper types already bound to a component. SetWrapperTyp ignores a request for a type
        /// that is listed here, so each type is bound at most once.
        /// </summary>
        private List<WrapperTyp> typen = new List<WrapperTyp>();
        /// <summary>
        /// Design-time record of the types chosen per component; it is used instead of hash
        /// whenever the designer is active.
        /// </summary>
        private Dictionary<Component, WrapperTyp> designerDict = new Dictionary<Component, WrapperTyp>();


        #region IExtenderProvider Members

        /// <summary>
        /// Allows property to be extended only for BarItem
        /// </summary>
        /// <param name="extendee"></param>
        /// <returns></returns>
        public bool CanExtend(object extendee)
        {
            if (extendee is BarItem)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a component that is not in hash, this returns a new empty item that is not stored,
        /// so GetWrapper yields null and WrapperTyp yields None for it.
        /// </summary>
        private BarItemWrapperItem getWrapperItem(Component component)
        {
            BarItemWrapperItem bwrapper = hash[component] as BarItemWrapperItem;
            if (bwrapper == null)
            {
                bwrapper = new BarItemWrapperItem();
            }
            return bwrapper;
        }

        /// <summary>
        /// Get the wrapper for the BarItem given
        /// </summary>
        /// <param name="component">BarItem for the wrapper</param>
        /// <returns>BarItemWrapper</returns>
        [DefaultValue(null)]
        public IBarItemWrapper GetWrapper(Component component)
        {
            return this.getWrapperItem(component).Wrapper;
        }

        #endregion

        #region BarItemID

        /// <summary>
        /// The first call for a tag assigns the next ID of its group; a repeated tag keeps its ID
        /// and does not advance the counter. For example, the first tags added to group 2 get
        /// 102000 and then 102001.
        /// </summary>
        public void AddTag(object tag, int groupIndex)
        {
            if (!TagIDHash.ContainsKey(tag))
            {
                int groupCount;
                if (!groupCounter.TryGetValue(groupIndex, out groupCount))
                {
                    groupCount = ITEMOFFSETSTART + 1000 * groupIndex;
                    groupCounter.Add(groupIndex, groupCount);
                }
                TagIDHash.Add(tag, groupCount);
                groupCount++;
                groupCounter[groupIndex] = groupCount;
            }
        }

        /// <summary>
        /// Clearing both static tables makes numbering restart at each group's base on the next
        /// AddTag.
        /// </summary>
        public static void Reset()
        {
            tagIDHash.Clear();
            groupCounter.Clear();
        }

        #endregion

        #region WrapperTyp

        [DefaultValue(WrapperTyp.None)]
        public WrapperTyp GetWrapperTyp(Component component)
        {
            // In the designer only designerDict is consulted, so the chosen type is shown even
            // though no wrapper exists.
            if (System.Windows.Forms.Designer.DesignMode)
            {
                if (designerDict.ContainsKey(component))
                {
                    return designerDict[component];
                }
                else
                {
                    return WrapperTyp.None;
                }
            }
            else if (hash.ContainsKey(component))
            {
                return getWrapperItem(component).WrapperTyp;
            }
            else
            {
                return WrapperTyp.None;
            }
        }

        /// <summary>
        /// A non-None type creates a wrapper only if the type is still unused and the component
        /// kind matches; otherwise the call does nothing. None removes the component's entry and
        /// frees its type for reuse.
        /// </summary>
        public void SetWrapperTyp(Component component, WrapperTyp typ)
        {
            if (System.Windows.Forms.Designer.DesignMode)
            {
                this.SaveInsideDesignerMode(component, typ);
                return;
            }

            if (typ != WrapperTyp.None)
            {
                if (!typen.Contains(typ))
                {
                    BarItemWrapperItem bwrapper = new BarItemWrapperItem();
                    bwrapper.SetComboboxTyp(component, typ);
                    if (bwrapper.Wrapper != null)
                    {
                        hash[component] = bwrapper;
                        typen.Add(typ);
                    }
                }
            }
            else
            {
                if (hash.ContainsKey(component))
                {
                    BarItemWrapperItem bwrapper = getWrapperItem(component);
                    if (typen.Contains(bwrapper.WrapperTyp))
                    {
                        typen.Remove(bwrapper.WrapperTyp);
                    }
                    hash.Remove(component);
                }
            }
        }

        private void SaveInsideDesignerMode(Component component, WrapperTyp typ)
        {
            if (typ != WrapperTyp.None)
            {
                if (designerDict.ContainsKey(component))
                {
                    designerDict[component] = typ;
                }
                else
                {
                    designerDict.Add(component, typ);
                }
            }
            else
            {
                if (designerDict.ContainsKey(component))
                {
                    designerDict.Remove(component);
                }
            }
        }
        #endregion

        /// <summary>
        /// Each stored wrapper is initialized first; then the current state of every bar in the
        /// main form's bar manager is recorded as its default.
        /// </summary>
        public void Init()
        {
            foreach (var item in hash.Keys)
            {
                ((BarItemWrapperItem)hash[item]).Wrapper.Init();
            }

            foreach (Bar item in GEObüroMain.gbform.barManager1.Bars)
            {
                item.SetCurrentStateAsDefault();
            }
        }

        #region ISettings Members

        /// <summary>
        /// Returns the largest item Id that is at least id, or id itself if no item reaches it. For
        /// example, with items 5 and 200003 and id 200000 the result is 200003.
        /// </summary>
        private int GetMaxIdBeginningWith(int id)
        {
            int idMax = id;
            foreach (DevExpress.XtraBars.BarItem item in GEObüroMain.gbform.barManager1.Items)
            {
                if (item.Id >= idMax)
                {
                    idMax = item.Id;
                }
            }
            return idMax;
        }

        /// <summary>
        /// Items tagged with a TagIdent whose tag is known get their stored ID. TagIdent items
        /// whose tag is unknown are removed from the bar manager, and other non-null tags are only
        /// traced. Afterwards, table entries matching no item are dropped, so the table and the
        /// menus agree.
        /// </summary>
        public void ReinitItemIDs()
        {
            ArrayList gefundeneTags = new ArrayList();
            for (int i = 0; i < GEObüroMain.gbform.barManager1.Items.Count; i++)
            {
                var item = GEObüroMain.gbform.barManager1.Items[i];
                if (item.Tag is TagIdent)
                {
                    if (TagIDHash.ContainsKey(item.Tag))
                    {
                        object id = TagIDHash[item.Tag];
                        if (id is int)
                        {
                            item.Id = (int)id;
                            gefundeneTags.Add(item.Tag);
                        }
                    }
                    else
                    {
                        // Stepping the index back after RemoveAt keeps the item that slid into
                        // slot i from being skipped.
                        GEObüroMain.gbform.barManager1.Items.RemoveAt(i);
                        i--;
                        continue;
                    }
                }
                else if (item.Tag != null)
                {
                    LogWriter.Trace(Logger, this, $"SETTINGS: Hier wird ein Tag '{item.Tag}' von '{item.Caption}' nicht berücksichtigt");
                }
            }
            //Was in den Einstellungen vorhanden ist, aber von den Menüs nicht benutzt wird, kann weg
            foreach (var item in new List<object>(TagIDHash.Keys))
            {
                if (!gefundeneTags.Contains(item))
                {
                    // Removing is allowed here because the loop walks a copied key list; removing
                    // while enumerating the dictionary itself would throw.
                    TagIDHash.Remove(item);
                }
            }
        }

        /// <summary>
        /// Returns the settings for the BarItemExtender
        /// </summary>
        [DefaultValue(null)]
        public object Settings
        {
            // In the designer this returns null. Otherwise it first syncs the IDs with the live
            // items, then returns a two-element array: the tag-ID table and a Hashtable of wrapper
            // type to wrapper settings. Since typen admits each type once, h.Add meets no
            // duplicate key.
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }
                this.ReinitItemIDs();

                Hashtable h = new Hashtable();
                foreach (var item in hash.Keys)
                {
                    BarItemWrapperItem bwrapper = (BarItemWrapperItem)hash[item];
                    h.Add(bwrapper.WrapperTyp, bwrapper.Settings);
                }
                return new object[] { tagIDHash, h };
            }
            // Does nothing in the designer or when the value is not an object[]. Element 0 is the
            // tag table, either as a Dictionary or as an older Hashtable that is converted entry
            // by entry, whose values must be int.
            set
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return;
                }

                object[] os = value as object[];
                if (os != null)
                {
                    Dictionary<object, int> tempTagIDHash = os[0] as Dictionary<object, int>;
                    //Convert old settings
                    if (tempTagIDHash == null && os[0] is Hashtable)
                    {
                        tempTagIDHash = new Dictionary<object, int>();
                        var tempHash = (Hashtable)os[0];
                        foreach (var item in tempHash.Keys)
                        {
                            tempTagIDHash.Add(item, (int)tempHash[item]);
                        }
                    }

                    if (tempTagIDHash != null)
                    {
                        // Saved entries for tags that are not registered now are dropped, and
                        // registered tags missing from the save keep their current ID. For tags in
                        // both, the saved ID wins.
                        ArrayList delKeys = new ArrayList();
                        foreach (var item in tempTagIDHash.Keys)
                        {
                            if (!tagIDHash.ContainsKey(item))
                            {
                                delKeys.Add(item);
                            }
                        }
                        foreach (var item in delKeys)
                        {
                            tempTagIDHash.Remove(item);
                        }
                        foreach (var item in tagIDHash.Keys)
                        {
                            if (!tempTagIDHash.ContainsKey(item))
                            {
                                tempTagIDHash.Add(item, tagIDHash[item]);
                            }
                        }
                        // Clearing and refilling, instead of assigning a new dictionary, keeps the
                        // single static instance that TagIDHash and earlier Settings arrays refer
                        // to.
                        tagIDHash.Clear();
                        foreach (var item in tempTagIDHash.Keys)
                        {
                            tagIDHash.Add(item, tempTagIDHash[item]);
                        }
                    }

                    // Element 1 maps a wrapper type to its settings; only wrappers with a stored
                    // entry are updated, and the others keep their settings.
                    var ht = os[1] as Hashtable;
                    foreach (var item in hash.Keys)
                    {
                        BarItemWrapperItem bwrapper = (BarItemWrapperItem)hash[item];
                        if (ht.ContainsKey(bwrapper.WrapperTyp))
                        {
                            object data = null;
                            if (ht != null)
                            {
                                data = ht[bwrapper.WrapperTyp];
                            }
                            bwrapper.Settings = data;
                        }
                    }
                    // The restored IDs are applied and stale items dropped first, then duplicates
                    // are split. Merging can make two tags share an ID, for example a saved tag A
                    // = 100000 and a tag B that got 100000 again after numbering restarted.
                    ReinitItemIDs();
                    SetTagIdForDuplicates();
                }
            }
        }

        /// <summary>
        /// The first tag met with a given ID keeps it. Each later tag with the same ID gets a new
        /// ID, set on its bar item and in the table, counting up from one above the highest current
        /// item Id and never below 200001. The keys are copied because values change inside the
        /// loop.
        /// </summary>
        private void SetTagIdForDuplicates()
        {
            int idStart = 200000;
            int maxId = this.GetMaxIdBeginningWith(idStart) + 1;
            var keyList = new List<int>();

            foreach (var item in new ArrayList(tagIDHash.Keys))
            {
                if (!keyList.Contains(tagIDHash[item]))
                {
                    keyList.Add(tagIDHash[item]);
                }
                else
                {
                    var tagIdent = item as TagIdent;
                    var item1 = this.FindBarItem(tagIdent);
                    item1.Id = maxId;
                    tagIDHash[item] = maxId;
                    maxId++;
                }
            }
        }

        /// <summary>
        /// Returns the last bar item whose Tag equals ident, or null when none matches.
        /// </summary>
        private BarItem FindBarItem(TagIdent ident)
        {
            BarItem barItem = null;
            for (int i = 0; i < GEObüroMain.gbform.barManager1.Items.Count; i++)
            {
                var item = GEObüroMain.gbform.barManager1.Items[i];
                if (ident.Equals(item.Tag))
                {
                    barItem = item;
                }
            }
            return barItem;
        }


        #endregion
    }
}
