using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Builds the skin menu below the given BarSubItem and keeps its check marks in line with
    /// UserLookAndFeel.Default. The handler on the static StyleChanged event keeps this instance
    /// alive until Dispose removes it.
    /// </summary>
    public class SkinMenuInitializer : IDisposable {
        public const string SkinGEObüro2024 = "WXI";
        public const string SkinGEObüro2024Compact = "WXI (Compact)";
        public const string SkinGEObüro2010 = "Office 2010 Silver";

        private const string CaptionAktuell = "Aktuell ({0})";
        private const string Compact = " (Compact)";

        /// <summary>
        /// Key is the skin name as shown in "Weitere", with " (Compact)" appended for the extra WXI
        /// entry, e.g. "WXI (Compact)". Every item in this dictionary has OnSkinClick attached.
        /// </summary>
        private readonly Dictionary<string, BarCheckItem> dictItems = new Dictionary<string, BarCheckItem>();
        private readonly Dictionary<string, BarCheckItem> mainDictItems = new Dictionary<string, BarCheckItem>();

        private BarItemLink activeSkinItem;

        private bool disposedValue;

        public SkinMenuInitializer(BarSubItem skinItem) {
            InitSkins(skinItem);
            UserLookAndFeel.Default.StyleChanged += new EventHandler(Default_StyleChanged);
        }

        private void Default_StyleChanged(object sender, EventArgs e) {
            SetActiveSkinItemChecked();
        }

        private void SetActiveSkinItemChecked() {
            // The compact suffix is added for any skin while compact mode is forced. Only "WXI
            // (Compact)" has an entry in dictItems, so other compact names check nothing and show
            // up under "Aktuell" instead.
            string currentSkinName = GetActiveSkinName();
            CheckSkinItem(currentSkinName);
            ShowActiveSkin(currentSkinName);
        }

        /// <summary>
        /// Wird verwendet, wenn das aktuelle Skin bereits gewählt ist, um im Skinmenü darzustellen.
        /// Prüft ob bereits ein Menüpunkt mit dem aktuellen Skin existiert.
        /// Wenn dies der Fall ist, wird das aktuelle Skin ausgeblendet,
        /// sonst angezeigt.
        /// </summary>
        /// <param name="activeSkinName">Name des aktuell im Hauptmenü aktiven Skins</param>
        private void ShowActiveSkin(string activeSkinName) {
            bool skinInMenu = activeSkinName == SkinGEObüro2010
                           || activeSkinName == SkinGEObüro2024
                           || activeSkinName == SkinGEObüro2024Compact;

            // The "Aktuell" entry is shown only for skins that have no shortcut entry. Its caption
            // becomes the bare skin name, replacing the initial "Aktuell ({0})" text.
            activeSkinItem.Visible = !skinInMenu;
            activeSkinItem.Caption = activeSkinName;
        }

        private void CheckSkinItem(string activeSkinName) {
            // This only sets a check mark and never clears one; OnSkinClick clears all marks
            // before switching. Unknown names leave every item unchecked.
            if (dictItems.TryGetValue(activeSkinName, out BarCheckItem barCheckItem)) {
                barCheckItem.Checked = true;
            }
        }

        public static string GetActiveSkinName() {
            return GetSkinName(GetActiveDefaultSkinName(), UserLookAndFeel.Default.CompactUIModeForced);
        }

        private static string GetActiveDefaultSkinName() {
            return UserLookAndFeel.Default.ActiveSkinName;
        }

        /// <summary>
        /// Skinitems werden im barSubItem "Weitere" hinzugefügt, für jedes Skin ein Menüpunkt, für das Skin "WXI" wird zusätzlich noch einer
        /// für die Compactversion eingetragen.
        /// Zusätzlich werden Menüpunkte für "GEObüro Standard", "GEObüro Kompakt" und "GEObüro 2010" hinzugefügt, die sich auf die selben Skinitems beziehen,
        /// wie die Menüpunkte für die Skins in "Weitere".
        /// </summary>
        /// <param name="skinItem">Menüpunkt für Skins im Hauptmenü</param>
        private void InitSkins(BarSubItem skinItem) {
            BarSubItem allSkins = new BarSubItem() {
                Caption = "Weitere"
            };

            // Sorting by name keeps "Weitere" alphabetical. The WXI compact entry is added
            // directly after WXI.
            foreach (SkinContainer container in SkinManager.Default.Skins.OfType<SkinContainer>().OrderBy(s => s.SkinName)) {
                // Menüpunkt der normalen Skins im BarSubItem für alle Skins einfügen
                AddSkinItem(skinItem, allSkins, container);

                // Zusätzlicher Menüpunkt für die Compactversion, dabei werden die selben Skinitems verwendet
                if (container.SkinName == SkinGEObüro2024) {
                    AddSkinItem(skinItem, allSkins, container, true);
                }
            }

            // These calls must come after the loop because they read dictItems by key, and the
            // indexer throws KeyNotFoundException if WXI or Office 2010 Silver is not registered.
            // Each link shares its BarCheckItem with "Weitere", so a check mark shows in both
            // places.
            AddLink(skinItem, SkinGEObüro2024, "GEObüro Standard");
            AddLink(skinItem, SkinGEObüro2024Compact, "GEObüro Kompakt");
            AddLink(skinItem, SkinGEObüro2010, "GEObüro 2010");

            // Menüpunkt für das aktuell aktive Skin im Hauptmenü
            BarCheckItem activeItem = CreateBarCheckItem(skinItem, CaptionAktuell);
            activeItem.Checked = true;
            // The "Aktuell" item has no click handler and is not in dictItems, so OnSkinClick
            // never unchecks it.
            activeSkinItem = skinItem.AddItem(activeItem);

            // Menüpunkt für alle Skins im Hauptmenü
            skinItem.AddItem(allSkins).BeginGroup = true;
            // Initial sync of the check marks; StyleChanged covers only later changes.
            SetActiveSkinItemChecked();
        }

        private void AddSkinItem(BarSubItem skinItem, BarSubItem allSkins, SkinContainer cnt, bool compact = false) {
            string skinName = GetSkinName(cnt.SkinName, compact);
            BarCheckItem menuItem = CreateSkinBarCheckItem(skinItem, skinName);
            allSkins.AddItem(menuItem);
            // Add throws ArgumentException if two skins produce the same name.
            dictItems.Add(skinName, menuItem);
        }

        private static string GetSkinName(string skinName, bool compact) {
            if (compact) {
                skinName += Compact;
            }

            return skinName;
        }

        /// <summary>
        /// Fügt einen Menüpunkt für ein Skin hinzu, welcher auf das Skinitem des Skinnamens nach der Angabe in "skinName" zeigt.
        /// Der Menüpunkt wird im übergebenen barSubItem eingefügt.
        /// </summary>
        /// <param name="skinItem">BarSubItem, in dem der Menüpunkt eingefügt wird</param>
        /// <param name="skinName">Name des Skins, auf dass der Menüpunkt zeigen soll</param>
        /// <param name="caption">Anzuzeigender Titel des Menüpunktes im Menü</param>
        private BarItemLink AddLink(BarSubItem skinItem, string skinName, string caption) {
            BarCheckItem item = dictItems[skinName];
            BarItemLink link = skinItem.AddItem(item);
            link.Caption = caption;
            return link;
        }

        private BarCheckItem CreateSkinBarCheckItem(BarSubItem skinItem, string caption) {
            BarCheckItem menuItem = CreateBarCheckItem(skinItem, caption);
            menuItem.ItemClick += OnSkinClick;
            return menuItem;
        }

        private BarCheckItem CreateBarCheckItem(BarSubItem skinItem, string caption) {
            // OnlyInRuntime hides the item at design time.
            return new BarCheckItem(skinItem.Manager, false) {
                Caption = caption,
                Visibility = BarItemVisibility.OnlyInRuntime
            };
        }

        private void OnSkinClick(object sender, ItemClickEventArgs e) {
            // Alle Menüpunkte deaktivieren
            foreach (BarCheckItem item in dictItems.Values) {
                item.Checked = false;
            }

            // The skin name comes from e.Item.Caption. For the shortcut entries only the link
            // caption was changed, so the item caption is still the skin name, e.g. "WXI
            // (Compact)". If nothing changed, no StyleChanged event follows, so the check marks
            // are restored here.
            if (!ActivateSkin(e.Item.Caption)) {
                // Sicherheitshalber den aktuellen Menüpunkt wieder aktivieren.
                SetActiveSkinItemChecked();
            }
        }

        public static bool ActivateSkin(string skinName) {
            // Any name ending in " (Compact)" requests compact mode, and the suffix is stripped to
            // get the real skin name: "WXI (Compact)" becomes "WXI".
            bool skinEnthälntGeo = skinName.EndsWith(Compact);
            if (skinEnthälntGeo) {
                skinName = skinName.Replace(Compact, "");
            }
            bool sameAppearance = GetActiveDefaultSkinName() == skinName;
            bool sameCompact = skinEnthälntGeo == UserLookAndFeel.Default.CompactUIModeForced;
            // Note the triple "p": this flag is true only when the skin stays the same and just
            // the compact mode changes. It is passed as the second argument to ForceCompactUIMode.
            bool sameApppearance = sameAppearance && !sameCompact;
            //Zuerst Compact prüfen, sonst TaskDialog-Fehler
            if (!sameCompact) {
                UserLookAndFeel.ForceCompactUIMode(skinEnthälntGeo, sameApppearance);
            }
            if (!sameAppearance) {
                UserLookAndFeel.Default.SetSkinStyle(skinName);
            }

            // Returns false only when both the skin and the compact mode already match, meaning
            // nothing was switched.
            return !sameAppearance || !sameCompact;
        }

        protected virtual void Dispose(bool disposing) {
            if (!disposedValue) {
                // Removing through a new delegate works because delegate equality compares the
                // target and the method.
                UserLookAndFeel.Default.StyleChanged -= new EventHandler(Default_StyleChanged);
                dictItems.Clear();
                mainDictItems.Clear();
                activeSkinItem = null;
                disposedValue = true;
            }
        }

        ~SkinMenuInitializer() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
