/*
 * Grid column that shows an icon per communication type and, when its button is clicked, acts on
 * the row's value through the matching GEObüro edit control. The constructor fills the inherited
 * image table keyed by the Kommunikationstyp value. The click handler reads the row from the
 * button's Tag, picks the edit control by the row's Typ, and calls its PerformClick with the row's
 * Wert as text.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;

using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using KontaktRow = System.Data.DataRowView;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class KommunikationstypButtonColumn : DataGridEnumButtonColumn
    {
        private GEObüro.Controls.EmailEdit emailEdit = new GEObüro.Controls.EmailEdit();
        private GEObüro.Controls.FaxEdit faxEdit = new GEObüro.Controls.FaxEdit();
        private GEObüro.Controls.TelefonEdit telefonEdit = new GEObüro.Controls.TelefonEdit();
        private GEObüro.Controls.WebEdit webEdit = new GEObüro.Controls.WebEdit();
        private GEObüro.Controls.HandyEdit handyEdit = new GEObüro.Controls.HandyEdit();

        private Button button;

        private Control Parent { get; set; }

        public KommunikationstypButtonColumn(Control parent = null)
            : base(typeof(Kommunikationstyp), new Hashtable())
        {
            // Keys are the enum's integer values, matching the base column built for
            // typeof(Kommunikationstyp). A type without an entry gets no image from this table.
            imageHash.Add((int)Kommunikationstyp.Telefon, telefonEdit.Image);
            imageHash.Add((int)Kommunikationstyp.Handy, handyEdit.Image);
            imageHash.Add((int)Kommunikationstyp.Fax, faxEdit.Image);
            imageHash.Add((int)Kommunikationstyp.Email, emailEdit.Image);
            imageHash.Add((int)Kommunikationstyp.URL, webEdit.Image);

            this.Parent = parent;
            // The inherited edit control must be a Button, or this cast throws
            // InvalidCastException.
            button = (Button)edit;
            button.Click += button_Click;
        }
        void button_Click(object sender, EventArgs e)
        {
            // Without a DataRowView in the Tag nothing happens.
            KontaktRow row = button.Tag as KontaktRow;

            if (row != null)
            {
                // Rows not yet added to the table are ignored.
                if (!row.IsNew)
                {
                    // Commits pending edits, so Wert is read as currently typed.
                    row.EndEdit();

                    string value = row["Wert"].ToString();

                    switch ((Kommunikationstyp)row["Typ"])
                    {
                        case Kommunikationstyp.Telefon:
                        // Mobile numbers share the telephone edit control; only the icon differs.
                        case Kommunikationstyp.Handy:
                            telefonEdit.Text = value;
                            telefonEdit.PerformClick();
                            break;
                        case Kommunikationstyp.Fax:
                            faxEdit.Text = value;
                            faxEdit.PerformClick();
                            break;
                        case Kommunikationstyp.Email:
                            emailEdit.Text = value;
                            emailEdit.PerformClick();
                            break;
                        case Kommunikationstyp.URL:
                            webEdit.Text = value;
                            webEdit.PerformClick();
                            break;
                        // Any other type does nothing.
                        default:
                            break;
                    }
                }
            }
        }
    }
}
