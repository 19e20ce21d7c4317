/*
 * Provides a combo box of article master records that loads each row's ID, display name, GUID,
 * module class name, paragraph, colour and icon through an SQL subquery and gives each item an
 * image. The constructor sets up the query, the sort order and the image strip. The base control
 * then creates one ArtikelstammComboItem per row and calls initItem, which passes the item's GUID,
 * module class name, colour and icon bytes to GetImageIndex. GetImageIndex first tries an image
 * already registered under the GUID, then fixed GUID groups, then a fallback based on the module
 * class, and finally builds an image from the icon or colour. SetAbrechnungsmodul stores the
 * module ID for subclasses that narrow the rows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ArtikelCombobox : GBComboBox
    {
        public const string AllgemeineAbrechnungsartImageDatei = "Abrechnungsarten";

        /// <summary>
        /// Item built from one row of the query set up in the constructor; the base constructor
        /// receives the same reader.
        /// </summary>
        public class ArtikelstammComboItem : ImageCombobox.ImageComboItem, IRowComboItem
        {
            public readonly string Paragraph;
            public readonly int RechnungsModulID;
            public readonly Guid GUID;
            public readonly string ModulKlassenname;
            public readonly byte[] ImageData;

            /// <summary>
            /// The casts to int, Guid and string need non-null #Rechnungsmodul, Guid and
            /// _Klassenname values; a DBNull in any of them throws.
            /// </summary>
            public ArtikelstammComboItem(System.Data.OleDb.OleDbDataReader dr)
                : base(dr)
            {
                this.Paragraph = dr["Paragraph"].ToString();
                this.RechnungsModulID = (int)dr["#Rechnungsmodul"];
                this.GUID = (Guid)dr["Guid"];
                this.ModulKlassenname = (string)dr["_Klassenname"];
                // Icon bytes are kept only when the column holds a byte array and the article-icon
                // setting is on, so with the setting off every item uses a fixed, colour-based or
                // module-based image instead.
                if (dr["Icon"] is Byte[] && GEObüroMain.GBEinstellungen.ArtikelIconsAnzeigen)
                {
                    this.ImageData = (byte[])dr["Icon"];
                }
                else
                {
                    this.ImageData = null;
                }
            }

            /// <summary>
            /// Ignores the row argument and returns the item's Name, which already carries the
            /// prefix and tab built in the query.
            /// </summary>
            public object GetDisplayName(object dataRow)
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Stays 0 until SetAbrechnungsmodul runs; only this class and its subclasses can set it.
        /// </summary>
        [DefaultValue(0)]
        public int RechnungsmodulID { get; protected set; }

        public ArtikelCombobox()
        {
            global::Initializer.InitDefaults(this, false);
            // In design mode no query, item type or images are set up.
            if (!Designer.DesignMode)
            {
                ShowIcons = true;
                this.comboItemClass = typeof(ArtikelstammComboItem);
                this.HideContextMenuCopy = true;
                this.HideContextMenuPaste = true;
                this.what = "*";
                bool shouldShowKurzname = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBArtikelstamm");
                // {0} becomes either the Kurzname column or an empty literal and is used only when
                // Paragraph is null; otherwise the prefix is the paragraph with underscores
                // removed. Example: paragraph 'A_1' and name 'Foo' give 'A1', a tab, then 'Foo'.
                this.from = @"
(Select GBArtikelstamm.ID
, case when Paragraph is null then {0} 
else replace(paragraph,'_','') end +Char(9) +GBArtikelstamm.Name as Name, GBArtikelstamm.Guid, GBRechnungsmodul._Klassenname
,replace(paragraph,'_','') as Paragraph
, #Rechnungsmodul, Farbe, Icon
from GBArtikelstamm 
join GBRechnungsmodul on GBRechnungsmodul.ID=GBArtikelstamm.#Rechnungsmodul) a";
                this.from = string.Format(this.from, shouldShowKurzname ? "GBArtikelstamm.Kurzname" : "''");

                // Sorts by the underscore-free paragraph, then by the full display name including
                // its prefix.
                this._order = "Paragraph,Name";
                // The strip is added here because the default branch of GetImageIndex reads index
                // 11 from it without adding it again.
                ImageListManager.AddStrip(AllgemeineAbrechnungsartImageDatei);
                this.ImageList = ImageListManager.ImageList;
            }
        }

        public virtual void SetAbrechnungsmodul(int id)
        {
            this.RechnungsmodulID = id;
        }

        /// <summary>
        /// Guid.ToString gives the lowercase hyphenated form, which matches the lowercase case
        /// labels in the string overload.
        /// </summary>
        public int GetImageIndex(Guid guid, string modulKlassenName, int? farbe, byte[] iconData)
        {
            return GetImageIndex(guid.ToString(), modulKlassenName, farbe, iconData);
        }

        public int GetImageIndex(string guid, string modulKlassenName, int? farbe, byte[] iconData)
        {
            // A GUID that already has an image registered skips every rule below.
            int result = ImageListManager.GetImageIndex(guid);
            if (result == -1)
            {
                #region (Un)GEOgrafartikel
                // Each fixed group maps to a set position in a named strip, and each branch adds
                // its strip before reading from it.
                switch (guid)
                {
                    //Ungeografartikel aber mit Umschlagbild GEOgraf.Covergenerator
                    case "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30": //GEBäude
                    case "b2b6ebc9-376c-4598-ac5d-727bcf3da81a": //GEBäude FV
                    case "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4": //GEBäude LV
                    case "4e529120-40d0-4e87-bf6f-d7bbf4f25205": //GEBäude LVFV
                    case "916538db-fe18-49d1-b126-fc44576f4e8b": //Anfahrt
                    case "9d860ba8-8704-4e62-882f-7da1ee534a7b": //Aufmaß/Gebäudeeinmessung
                    case "e0fa2fec-2b42-4077-9aeb-897d5f171842": //Stabsstelle
                    case "5f606c82-2d8b-45d1-b12b-960258473187": //Vermessungseinheit
                    case "be7d2149-8daa-4eac-910d-778a72188aad": //Grundwasser
                    case "4bc36b0b-7ddd-47f8-9b0c-17fd04986014": //Vermessungseinheit einmalig
                    case "1d4c830d-0f12-42ef-a208-02b2860e2da6": //Stabsstelle einmalig
                        ImageListManager.AddStrip("GEObüroMain");
                        result = ImageListManager.GetImageIndex("GEObüroMain", 3);
                        break;
                    //Covergenerator
                    case "ad2a3a41-9f65-44b4-8acf-b31085efcf4b": //Kataster
                    case "f2c5cac4-a65d-4b79-b05f-4cb206df0cae": //Fehlendes Coverblatt
                        ImageListManager.AddStrip("Abrechnungsmodule.Standard");
                        result = ImageListManager.GetImageIndex("Abrechnungsmodule.Standard", 16);
                        break;
                    //Allgemeine Abrechnungsarten von Abrechnungsmodul.Standard
                    case "6577caa2-e1fe-4f58-8644-a74c7c6f2141": //Anfahrt (ungeografsziert)
                    case "c8d24009-febd-4f6a-bcc3-66fe7b0fa671": //Anfahrt aus Positionsmappe(ungeografsziert)
                    case "038e4163-e038-4f17-85fb-72c148c0e61b": //freie Position
                    case "2c192939-07d1-497b-9396-a38ed9db53de": //freie Position mit Zeit
                    case "58fa3cc6-bb94-4359-985b-76bad71b9b94": //Positionsmappe
                    case "a983619f-da56-402b-abcd-94ed9a1c8523": //Zwischenbescheinigung
                    case "261fd4f0-d19f-4466-b3d4-6de606291a81": //Miete
                    case "23448a2e-0125-4a29-96a1-580267aa433d": //Erbbauzins
                    case "72de8ba8-f8dd-426c-8438-a4aa15f54d0c": //Wartezeit
                        ImageListManager.AddStrip(AllgemeineAbrechnungsartImageDatei);
                        result = ImageListManager.GetImageIndex(AllgemeineAbrechnungsartImageDatei);
                        break;
                    default: //unbekannte Abrechnungsart -> schauen nach paßendem Icon Index
                        // A module class ending in StandardAbrechnungsmodul always gets index 11,
                        // while one ending in LVAbrechnungsmodul gets it only when the article has
                        // neither a colour nor an icon.
                        if (modulKlassenName.EndsWith("StandardAbrechnungsmodul") ||
                            (modulKlassenName.EndsWith("LVAbrechnungsmodul") && farbe == null && iconData == null))
                        {
                            result = ImageListManager.GetImageIndex(AllgemeineAbrechnungsartImageDatei, 11);
                        }
                        break;
                }
                #endregion
                // Still -1 here means no rule matched; if there is also no colour and no icon, the
                // method returns -1.
                if (result == -1 && (farbe != null || iconData != null))
                {
                    // Icon bytes take precedence over a colour when both are present.
                    if (iconData != null)
                    {
                        result = ImageListRepository.Instance.AddIcon(guid, iconData);
                    }
                    else
                    {
                        // Colour images are looked up by the ARGB integer as decimal text, e.g.
                        // -65536 for opaque red, so articles with the same colour share one entry;
                        // a 16 by 16 image is added only when that lookup misses.
                        result = ImageListManager.GetImageIndex(farbe.ToString());
                        if (result == -1 && farbe != null)
                        {
                            result = ImageListRepository.Instance.AddColor(farbe.Value, 16, 16);
                        }
                    }
                }
            }
            return result;
        }

        public override void initItem(BaseComboBox.ComboItem item)
        {
            base.initItem(item);
            // Items of other types get only the base initialisation.
            ArtikelstammComboItem aItem = item as ArtikelstammComboItem;
            if (aItem != null)
            {

                // A colour is passed only when the item reports one as defined; otherwise null
                // lets the no-colour rules in GetImageIndex apply.
                int? farbe = null;
                if (aItem.IsDefined)
                    farbe = aItem.ArgbFarbe;

                aItem.ImageIndex = GetImageIndex(aItem.GUID, aItem.ModulKlassenname, farbe, aItem.ImageData);
            }
        }
    }
}
