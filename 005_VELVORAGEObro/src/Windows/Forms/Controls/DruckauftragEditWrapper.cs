/*
 * Combo box on a bar edit item that lists one user's print jobs from GBDruckliste, built from the
 * what/from/where SQL parts set in init. Each row becomes a DruckAuftragComboBoxItem, which reads
 * IDs, status, type and date from the reader and picks a status icon through a static Hashtable
 * filled in init. Changing UserID rebuilds the where clause and requeries. Requery tries to keep
 * the previous selection and otherwise selects the first entry, and an empty result shows a
 * placeholder item.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;

using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class DruckauftragEditWrapper : ComboBoxEditWrapper
    {
        private string wherePart;
        /// <summary>
        /// Taken from GBForm.UserID when the wrapper is created.
        /// </summary>
        private int userID = GBForm.UserID;

        public override string Typ
        {
            get { return ""; }
            set { }
        }

        public int UserID
        {
            get { return userID; }
            set
            {
                if (value != userID)
                {
                    userID = value;
                    // wherePart ends in "#benutzer=", so the ID is appended: user 7 gives
                    // "...gbdruckliste.#benutzer=7".
                    @where = wherePart + userID.ToString();
                    Requery();
                }
            }
        }

        public DruckauftragEditWrapper(BarEditItem barEditItem)
            : base(barEditItem)
        {
        }

        protected override void init()
        {
            comboItemClass = typeof(DruckAuftragComboBoxItem);
            string adressName = string.Format(new AdressDataManager().AdressName, "' ' + ");
            // The aliases status and _Druckart, and the columns ID, #Dokument, sofort_löschen,
            // Dokumenttyp, Datum, Auftrag and Adresse, are the names the item constructor reads.
            what = "GBDruckliste.ID, GBDokument.Name Name, GBAuftrag.Nummer Auftrag, "
                + adressName
                + " Adresse, #Dokument, Dokumenttyp, drucken AS status, GBDruckliste.sofort_löschen, Datum, GBDruckart.Name as _Druckart\r\n";
            from = "GBDruckliste\r\n"
                + "join GBDokument on GBDokument.ID=#Dokument\r\n"
                + "left join GBAuftrag on GBAuftrag.ID=#Auftrag\r\n"
                + "left join GBAdresse on GBAdresse.ID=#Adresse\r\n"
                + "join GBDruckart on GBDruckart.ID=GBDruckliste.#Druckart\r\n";

            // The employee-address exclusion is added only when the current rights ask for it;
            // rows with drucken 1 or NULL are kept.
            wherePart = string.Empty;
            if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)
                wherePart += "#Adresse not in (select #Adresse from GBMitarbeiter) and ";
            wherePart += "(drucken=1 OR drucken is NULL) and gbdruckliste.#benutzer=";
            @where = wherePart + userID.ToString();

            // Newest print jobs first.
            _order = "GBDruckliste.ID desc";
            idname = "GBDruckliste.ID";
            sqlActive = true;
            COUNT = int.MaxValue;

            // The map is replaced on every init: DBNull maps to 0, true to 1 and false to 2. These
            // are indexes into the image list below, in the order the images are added.
            DruckAuftragComboBoxItem.statusImg = new Hashtable();
            DruckAuftragComboBoxItem.statusImg.Add(DBNull.Value, 0);
            DruckAuftragComboBoxItem.statusImg.Add(true, 1);
            DruckAuftragComboBoxItem.statusImg.Add(false, 2);

            ImageList statusImages = new ImageList();
            statusImages.Images.AddRange(new Image[]
            {
                Icons16.status_red_16x16,
                Icons16.status_yellow_16x16,
                Icons16.Tick_16x16
            });
            editRepos.SmallImages = statusImages;

            base.init();
        }

        public override void Requery()
        {
            // The edit value is saved before reloading and written back afterwards; if it no
            // longer matches an item, SelectedIndex is negative and the first item is chosen.
            object selected = BarEditItem.EditValue;
            base.Requery();
            if (selected != null)
                BarEditItem.EditValue = selected;
            if (SelectedIndex < 0)
                SelectedIndex = 0;
        }

        protected override void GetNextItems()
        {
            base.GetNextItems();
            // The placeholder carries a null value, so selecting it points at no print job.
            if (editRepos.Items.Count == 0)
                editRepos.Items.Add(new ComboItem(ml.ml_string(2623, "<keine Druckaufträge>"), null));
        }

        public class DruckAuftragComboBoxItem : SQLComboItem
        {
            /// <summary>
            /// Static and shared by all items and wrappers; when it is null, items keep their
            /// default image.
            /// </summary>
            public static Hashtable statusImg;

            private DateTime datum;
            private bool sofort_löschen;
            private string auftrag;
            private string adresse;
            private int drucklisteid = -1;
            private int dokumentID = -1;
            private object status = DBNull.Value;
            private string typ = string.Empty;
            private string druckart = string.Empty;

            public DruckAuftragComboBoxItem(OleDbDataReader r)
                : base(r)
            {
                drucklisteid = (int)r["ID"];
                dokumentID = (int)r["#Dokument"];
                status = r["Status"];
                sofort_löschen = (bool)r["sofort_löschen"];
                typ = r["Dokumenttyp"] as string;
                druckart = r["_Druckart"] as string;
                // Datum is taken only when it is a DateTime, otherwise the default DateTime
                // remains.
                object value = r["Datum"];
                if (value is DateTime)
                    datum = (DateTime)value;
                auftrag = r["Auftrag"].ToString();
                adresse = r["Adresse"].ToString();
                if (statusImg != null && statusImg.Contains(status))
                    ImageIndex = (int)statusImg[status];
                // Titel keeps the trimmed original Description before Description is overwritten
                // with the composed Name, which itself appends the original Description.
                Titel = Description.Trim();
                Description = Name;
            }

            public int DruckListeID
            {
                get { return drucklisteid; }
            }

            public int DokumentID
            {
                get { return dokumentID; }
            }

            public object Status
            {
                get { return status; }
            }

            public string Datei
            {
                // ID and type are joined without a separator, for example 42 and "x" give "42x".
                get { return dokumentID.ToString() + typ; }
            }

            public string Typ
            {
                get { return typ; }
            }

            public string Druckart
            {
                get { return druckart; }
            }

            public bool Sofort_Löschen
            {
                get { return sofort_löschen; }
            }

            public string Titel { get; set; }

            public override string Name
            {
                // A date part is added only when the job is not from today: the words for
                // yesterday or the day before, otherwise the short date. Then come the time, the
                // Auftrag number or, if that is empty, the address, and finally Description. A job
                // from yesterday at 14:05 with Auftrag "A-12" reads "gestern 14:05 A-12 …".
                get
                {
                    StringBuilder text = new StringBuilder(40);
                    DateTime today = DateTime.Today;
                    if (datum.Date != today)
                    {
                        if (datum.Date == today.AddDays(-1))
                            text.Append(ml.ml_string(2632, "gestern"));
                        else if (datum.Date == today.AddDays(-2))
                            text.Append(ml.ml_string(2642, "vorgestern"));
                        else
                            text.Append(datum.ToShortDateString());
                    }
                    if (text.Length > 0)
                        text.Append(' ');
                    text.Append(datum.ToShortTimeString());
                    if (auftrag.Length > 0)
                        text.Append(' ').Append(auftrag);
                    else if (adresse.Length > 0)
                        text.Append(' ').Append(adresse);
                    text.Append(' ').Append(Description);
                    return text.ToString();
                }
            }
        }
    }
}
