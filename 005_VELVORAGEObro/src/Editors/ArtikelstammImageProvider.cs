/*
 * Chooses the small image shown next to an article master entry in a grid lookup editor. GetImage
 * finds the data row for the edit value and reads the module guid, icon bytes, colour and class
 * name. It passes them to a chain of overloads that returns an index into the shared
 * ImageListRepository image list. Stored icon bytes win when icons are enabled; otherwise a colour
 * swatch is used. When neither gives an index, a built-in image is picked by guid or by class-name
 * suffix. Reload does nothing.
 */
using System.Data;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Configurators;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Editors
{
    public class ArtikelstammImageProvider : IImageProvider
    {
        /// <summary>
        /// When false, stored icon bytes are ignored and a colour swatch or default image is used
        /// instead.
        /// </summary>
        private readonly bool iconsAnzeigen;
        /// <summary>
        /// Resolves the data row that belongs to an edit value of a lookup repository item.
        /// </summary>
        protected readonly GridLookUpEditBaseDataTableAdapter gridLookUpEditBaseDataTableAdapter = new GridLookUpEditBaseDataTableAdapter();

        public ArtikelstammImageProvider(bool iconsAnzeigen)
        {
            this.iconsAnzeigen = iconsAnzeigen;
        }

        public void Reload()
        {
        }

        public Image GetImage(RepositoryItem item, object value)
        {
            Image image = null;
            // A null value means nothing is selected, so no image is returned.
            if (value != null)
            {
                DataRow row = gridLookUpEditBaseDataTableAdapter.GetRow(item, value);
                if (row != null)
                {
                    string modulGuid = row["guid"].ToString();
                    byte[] iconData = row["Icon"] as byte[];
                    // The as int? conversion gives null when the column holds DBNull or a non-int
                    // value.
                    int? farbe = row["farbe"] as int?;
                    // The direct cast requires _Klassenname to hold a string; a DBNull there
                    // throws InvalidCastException.
                    string modulKlassenname = (string)row["_Klassenname"];
                    int imageIndex = GetImageIndexByGuid(modulKlassenname, modulGuid, iconData, farbe);
                    // -1 means no image was found; any other value indexes the shared image list.
                    if (imageIndex > -1)
                        image = ImageListRepository.Instance.ImageList.Images[imageIndex];
                }
            }

            return image;
        }

        private int GetImageIndexByGuid(string modulKlassenname, string guid, byte[] iconData, int? farbe)
        {
            int imageIndex = -1;
            // Example: icon bytes present with iconsAnzeigen false and farbe 255 use the colour
            // overload. A row with neither icon nor colour skips straight to the defaults.
            if (farbe.HasValue || iconData != null)
            {
                imageIndex = iconData != null && iconsAnzeigen ? GetImageIndexByGuid(modulKlassenname, guid, iconData) : GetImageIndexByGuid(modulKlassenname, guid, farbe);
            }
            // This fallback also covers an icon or colour lookup that returned -1.
            if (imageIndex == -1)
                imageIndex = GetDefaultImageIndexByGuid(modulKlassenname, guid);
            return imageIndex;
        }

        private int GetImageIndexByGuid(string modulKlassenname, string guid, byte[] iconData)
        {
            if (iconData == null)
                return -1;
            // The guid is handed over as key together with the icon bytes, and the returned index
            // is used as is.
            return ImageListRepository.Instance.AddIcon(guid, iconData);
        }

        private int GetImageIndexByGuid(string modulKlassenname, string guid, int? farbe)
        {
            // The colour number as text is the lookup key, for example farbe 255 gives the key
            // "255".
            string key = farbe.ToString();
            int imageIndex = ImageListRepository.Instance.GetImageIndex(key, 0);
            // A 16x16 swatch of the colour is added only when no image exists yet under that key.
            if (imageIndex == -1 && farbe.HasValue)
                imageIndex = ImageListRepository.Instance.AddColor(farbe.Value, 16, 16);
            return imageIndex;
        }

        /// <summary>
        /// Maps known module guids to images from named icon strips. modulKlassenname is consulted
        /// only for guids not listed here.
        /// </summary>
        private int GetDefaultImageIndexByGuid(string modulKlassenname, string guid)
        {
            int imageIndex = -1;
            switch (guid)
            {
                #region Materialien

                case "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30": //Kostenrechner
                case "b2b6ebc9-376c-4598-ac5d-727bcf3da81a": //Baujahresbestimmung
                case "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4": //Gebührenrechner
                case "4e529120-40d0-4e87-bf6f-d7bbf4f25205": //Zinsrechner
                case "916538db-fe18-49d1-b126-fc44576f4e8b": //Zinsrechner II
                case "9d860ba8-8704-4e62-882f-7da1ee534a7b": //GoKo
                case "e0fa2fec-2b42-4077-9aeb-897d5f171842": //HOAI
                case "5f606c82-2d8b-45d1-b12b-960258473187": //HOAI Objektplanung
                case "be7d2149-8daa-4eac-910d-778a72188aad": //Leasing
                case "4bc36b0b-7ddd-47f8-9b0c-17fd04986014": //Formeleditor
                case "1d4c830d-0f12-42ef-a208-02b2860e2da6": //Sachwertinterface
                    // The strip is added before its index is read.
                    ImageListManager.AddStrip("GEObüroMain");
                    imageIndex = ImageListManager.GetImageIndex("GEObüroMain", 3);
                    break;
                #endregion

                #region Abrechnung Standard/LV

                case "ad2a3a41-9f65-44b4-8acf-b31085efcf4b": //BelVO
                case "f2c5cac4-a65d-4b79-b05f-4cb206df0cae": //SW-Refmod 2011
                    ImageListManager.AddStrip("Abrechnungsmodule.Standard");
                    imageIndex = ImageListManager.GetImageIndex("Abrechnungsmodule.Standard", 16);
                    break;

                #endregion

                #region Abrechnung LV

                case "6577caa2-e1fe-4f58-8644-a74c7c6f2141": //BelVo
                case "c8d24009-febd-4f6a-bcc3-66fe7b0fa671": //Mietwert
                case "038e4163-e038-4f17-85fb-72c148c0e61b": //BORIS
                case "2c192939-07d1-497b-9396-a38ed9db53de": //Maklereinschätzung
                case "58fa3cc6-bb94-4359-985b-76bad71b9b94": //ErtragswertLV
                case "a983619f-da56-402b-abcd-94ed9a1c8523": //SachwertLV
                case "261fd4f0-d19f-4466-b3d4-6de606291a81": //SW-Refmod 2011 LV
                case "23448a2e-0125-4a29-96a1-580267aa433d":
                case "72de8ba8-f8dd-426c-8438-a4aa15f54d0c":
                    ImageListManager.AddStrip("Abrechnungsarten");
                    imageIndex = ImageListManager.GetImageIndex("Abrechnungsarten", 0);
                    break;

                #endregion

                default:
                    // Any other guid gets -1 unless the class name ends in one of these two
                    // billing-module suffixes, in which case image 11 of the Abrechnungsarten
                    // strip is used.
                    if (modulKlassenname.EndsWith("StandardAbrechnungsmodul") || modulKlassenname.EndsWith("LVAbrechnungsmodul"))
                        imageIndex = ImageListManager.GetImageIndex("Abrechnungsarten", 11);
                    break;
            }
            return imageIndex;
        }
    }
}
