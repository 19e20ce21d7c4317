/*
 * Connects a DevExpress TextEdit to order master data through an AuftragDataAdapter. Assigning
 * TextEdit hooks the editor's own context menu, which then gets load and save entries each time it
 * opens. Those entries run LoadIntoControl and SaveIntoAuftrag, which can also be called directly.
 * Both pass this provider, Feld and the current AuftragsID to the adapter, which moves values
 * through EditValue.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.GEObüro.ML;
using DevExpress.Utils.Menu;
using System.ComponentModel;
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class TextEditAuftragDataProvider : Component, IAuftragDataProvider
    {
        private TextEdit edit;

        public AuftragDataAdapter Adapter { get; set; }

        [DefaultValue(null)]
        public AuftragDataAdapter.ValidFields Feld { get; set; }

        public TextEdit TextEdit
        {
            get
            { return edit; }
            set
            {
                edit = value;
                if (!DesignMode && edit != null)
                {
                    // Hooked only at run time and only for a non-null editor; the handler is added
                    // on each assignment.
                    edit.Properties.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(Properties_BeforeShowMenu);
                }
            }
        }

        void Properties_BeforeShowMenu(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e)
        {
            DXMenuItem item = new DXMenuItem(ML.ml.ml_string(4520, "Aus Auftragsstammdaten laden"), new EventHandler(laden_Click));
            // A separator is placed before the load entry only when the menu already has items, so
            // an empty menu starts without one.
            item.BeginGroup = ((DXSubMenuItem)e.Menu).Items.Count > 0;
            ((DXSubMenuItem)e.Menu).Items.Add(item);
            ((DXSubMenuItem)e.Menu).Items.Add(new DXMenuItem(ML.ml.ml_string(4521, "In Auftragsstammdaten speichern"), new EventHandler(speichern_Click)));
        }

        public ContextMenuStrip CreateContextMenuStrip()
        {
            // Returns a new, empty strip; the entries for this editor come from the BeforeShowMenu
            // handler instead.
            return new ContextMenuStrip();
        }

        public void LoadIntoControl()
        {
            edit.Focus();
            // Adapter and Feld must be set; the editor gets focus before the adapter writes into
            // it.
            Adapter.Laden(this, Feld, AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
        }

        private void laden_Click(object sender, EventArgs e)
        {
            LoadIntoControl();
        }

        public void SaveIntoAuftrag()
        {
            Adapter.Speichern(this, Feld, AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
        }

        private void speichern_Click(object sender, System.EventArgs e)
        {
            SaveIntoAuftrag();
        }

        public object GetValueFromControl()
        {
            // EditValue is passed through untouched, so its type depends on the editor.
            return edit.EditValue;
        }

        public void SetValueToControl(AuftragDataAdapter.ValidFields feld, object value)
        {
            // Any object, null included, is assigned as is, without turning it into text.
            edit.EditValue = value;
        }
    }
}
