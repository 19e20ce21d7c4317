/*
 * Company filter combo on a bar edit item that lists active GBFirma rows, limited to the licensed
 * number of companies. With multi-company licensing, the constructor counts active companies and
 * warns when there are more than the licence allows. init adds an "all" entry with value -1 and a
 * delete button when both the licence count and the company count exceed one. The selection
 * setters fall back to the first item instead of leaving nothing selected.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

using VELVORA.Core.Data;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class FirmaFilterEditWrapper : ComboBoxEditWrapper
    {
        private int anzahlAktiveFirmen;
        /// <summary>
        /// GetSelectedFirmaName compares the item name with this text and returns null for the
        /// "all" entry.
        /// </summary>
        private readonly string alleFirmenDisplayText = ml.ml_string(4248, "<alle>\talle Firmen");

        public override string Typ
        {
            get { return "Firma"; }
            set { }
        }

        public int Count
        {
            get { return editRepos.Items.Count; }
        }

        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                // A request for no selection (-1) becomes the first item.
                if (value == -1)
                    value = 0;
                base.SelectedIndex = value;
            }
        }

        public override object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                if (value == null && editRepos.Items.Count > 0)
                    value = editRepos.Items[0];
                base.SelectedItem = value;
            }
        }

        public override object SelectedValue
        {
            get { return base.SelectedValue; }
            set
            {
                // With a single item, any value selects that item through SelectedItem(null).
                if (editRepos.Items.Count == 1)
                {
                    SelectedItem = null;
                    return;
                }
                base.SelectedValue = value;
            }
        }

        public FirmaFilterEditWrapper(BarEditItem barEditItem)
            : base(barEditItem)
        {
            if (!Designer.DesignMode)
            {
                var module = GEObüroMain.LizenzManager.Module;
                // TOP limits the list to the first licensed number of active companies by ID: with
                // 3 licences and 5 active companies, only the three lowest IDs are listed.
                from = string.Format("\r\n(\r\n\tselect TOP {0} *\r\n\tfrom gbfirma \r\n\tWHERE Aktiv=1 \r\n\tORDER BY ID\r\n\r\n) GBFirma", module.CountBsMulti);
                if (module.BSMULTIN)
                    CheckFirmenCount();
            }
        }

        public string GetSelectedFirmaName()
        {
            ComboItem item = SelectedItem as ComboItem;
            string name = item != null ? item.Name : null;
            if (name == alleFirmenDisplayText)
                return null;
            return name;
        }

        private void CheckFirmenCount()
        {
            anzahlAktiveFirmen = GetAnzahlAktivefirmen();
            int lizenzen = GEObüroMain.LizenzManager.Module.CountBsMulti;
            // The warning appears only when the active companies exceed the licence count; the
            // list itself is still capped by TOP.
            if (anzahlAktiveFirmen > lizenzen)
            {
                string text = string.Format(
                    ml.ml_string(4618, "Sie besitzen nur {0} BSMULTI Lizenzen, haben aber {1} Firmen in der Datenbank angelegt. Es sind nur {0} Firmen auswählbar."),
                    lizenzen,
                    anzahlAktiveFirmen);
                MessageBox.Show(text, ml.ml_string(4619, "Firmen-Lizenz (BsMulti)"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private int GetAnzahlAktivefirmen()
        {
            object result = GBDB.Instance.CreateCommand("SELECT Count(ID) FROM GBFirma WHERE Aktiv=1").ExecuteScalar();
            return Convert.ToInt32(result);
        }

        public override void Requery()
        {
            base.Requery();
            // After a reload, the count equals the loaded items and is therefore bounded by TOP.
            anzahlAktiveFirmen = editRepos.Items.Count;
        }

        protected override void init()
        {
            if (GEObüroMain.LizenzManager.Module.CountBsMulti > 1 && anzahlAktiveFirmen > 1)
            {
                ComboItem alleFirmen = new ComboItem(alleFirmenDisplayText, -1);
                SetStartItems(new ComboItem[] { alleFirmen });
                EditorButton deleteButton = new EditorButton(ButtonPredefines.Delete);
                editRepos.Buttons.Add(deleteButton);
                new RepositoryItemDeleteButtonInitializer(editRepos, ButtonPredefines.Delete, -1);
            }
            base.init();
            // The edit value is set to 0 after base initialisation.
            BarEditItem.EditValue = 0;
        }
    }
}
