/*
 * Connects a plain TextBox to order master data through an AuftragDataAdapter. Assigning TextBox
 * attaches a context menu with load and save entries. Each entry hands this provider, the field
 * Feld and the current AuftragsID to the adapter. The adapter then reads or writes the box through
 * GetValueFromControl and SetValueToControl. Adapter and Feld must be set before a menu entry is
 * clicked.
 */
using System;
using System.Windows.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using DevExpress.XtraEditors;
using System.ComponentModel;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class TextBoxAuftragDataProvider : Component, IAuftragDataProvider
    {
        private TextBox textBox;

        public AuftragDataAdapter Adapter { get; set; }

        [DefaultValue(null)]
        public AuftragDataAdapter.ValidFields Feld { get; set; }

        public TextBox TextBox
        {
            get
            { return textBox; }
            set
            {
                textBox = value;
                // The menu is only attached at run time, so the designer never gets it; assigning
                // null attaches nothing.
                if (!DesignMode && textBox != null)
                {
                    textBox.ContextMenuStrip = CreateContextMenuStrip();
                }
            }
        }

        public ContextMenuStrip CreateContextMenuStrip()
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Items.Add(new ToolStripMenuItem(ML.ml.ml_string(4520, "Aus Auftragsstammdaten laden"), null, new EventHandler(this.laden_Click)));
            strip.Items.Add(new ToolStripMenuItem(ML.ml.ml_string(4521, "In Auftragsstammdaten speichern"), null, new EventHandler(this.speichern_Click)));
            return strip;
        }

        private void laden_Click(object sender, EventArgs e)
        {
            // Focus is moved to the box before the adapter writes the loaded value into it.
            textBox.Focus();
            Adapter.Laden(this, this.Feld, AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
        }

        private void speichern_Click(object sender, System.EventArgs e)
        {
            Adapter.Speichern(this, this.Feld, AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
        }

        #region IAuftragDataProvider Member

        public object GetValueFromControl()
        {
            // A GBCurrencyTextBox hands over its Value instead of its display text.
            if (textBox is GBCurrencyTextBox)
                return ((GBCurrencyTextBox)textBox).Value;
            else
                return textBox.Text;
        }

        public void SetValueToControl(AuftragDataAdapter.ValidFields feld, object value)
        {
            // value must not be null, since ToString is called on it; the feld argument plays no
            // part here.
            textBox.Text = value.ToString();
        }

        #endregion
    }
}
