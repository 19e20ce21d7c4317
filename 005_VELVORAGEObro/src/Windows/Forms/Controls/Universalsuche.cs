/*
 * Search form that wraps each column's input control in a SuchPanel with a comparison-operator
 * combo in front of it. For non-string text boxes and date pickers, the panel also gets a second
 * bis control behind the input. fillControls adds an erweiterte Suche checkbox and a
 * Kriterium/von/bis header row and sizes the header to the widest operator combo. It then unchecks
 * the box so its state reaches the panels. Whenever an input loses focus, vorbelegen chooses the
 * operator from what was entered.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Controls;
using ML=VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class Universalsuche:GBUniversal
	{
		/// <summary>
		/// Supplied by the caller and passed on to each SuchPanel; EinfacheSuche is true only while
		/// it is checked.
		/// </summary>
		GBCheckBox einfacheSucheCheckbox = null;
        public bool EinfacheSuche { get { return true.Equals(this.einfacheSucheCheckbox.Checked); } }
        /// <summary>
        /// Widest operator combo seen while building column controls; reset at the start of
        /// fillControls and used to size the header labels.
        /// </summary>
        private int controlBreite = 0;
        /// <summary>
        /// Header row whose three labels are built with provisional widths in the constructor and
        /// resized in fillControls.
        /// </summary>
        private Core.Forms.GBPanel ueberschriftPanel = new SuchPanel(null);

        public Universalsuche(string typ, bool selectable, GBCheckBox einfacheSucheCheckbox)
            : base(typ, selectable)
		{
            this.einfacheSucheCheckbox = einfacheSucheCheckbox;

            GBLabel l = new GBLabel();
            l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            l.Text = ML.ml.ml_string(1699, "Kriterium");
            this.ueberschriftPanel.Controls.Add(l);

            // Labels are placed left to right with 10 pixels between them, and the panel ends at
            // the right edge of the last one.
            int right = l.Right + 10;

            l = new GBLabel();
            l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            l.Text = ML.ml.ml_string(994, "von");
            l.Left = right;
            right = l.Right + 10;
            this.ueberschriftPanel.Controls.Add(l);

            l = new GBLabel();
            l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            l.Text = ML.ml.ml_string(989, "bis");
            l.Left = right;
            right = l.Right + 10;
            this.ueberschriftPanel.Controls.Add(l);
            this.ueberschriftPanel.Width = right;
            this.ueberschriftPanel.Height = l.Height;
		}

		#region GBDummyPage Implementierung
        protected override void fillControls(DataTable tab)
		{
            this.controlBreite = 0;
            // Starts checked so that unchecking it at the end raises CheckedChanged.
            GBCheckBox erweitert = new GBCheckBox() { Tag = string.Empty, Text = VELVORA.GEObüro.ML.ml.ml_string(2705, "erweiterte Suche"), Name = "erweitert", Checked = true, Width = 200 };
            erweitert.CheckedChanged += this.erweitert_CheckedChanged;
            this.panel.Controls.Add(erweitert);

            // The checkbox and header are added before the base call fills in the column controls.
            this.panel.Controls.Add(this.ueberschriftPanel);

			base.fillControls (tab);

            // The header labels line up with the panel columns: each is as wide as the widest
            // combo and they sit 10 pixels apart. Example: controlBreite 120 places them at 0, 130
            // and 260 and makes the header 390 wide.
            this.ueberschriftPanel.Controls[0].Width = this.controlBreite;
            this.ueberschriftPanel.Controls[1].Left = this.controlBreite + 10;
            this.ueberschriftPanel.Controls[1].Width = this.controlBreite;
            this.ueberschriftPanel.Controls[2].Left = this.controlBreite * 2 + 20;
            this.ueberschriftPanel.Controls[2].Width = this.controlBreite;
            this.ueberschriftPanel.Width = this.controlBreite * 3 + 30;

            // Changing from checked to unchecked fires erweitert_CheckedChanged after the search
            // panels exist, switching them to non-extended mode.
            erweitert.Checked = false;
		}

        /// <summary>
        /// Erstellt ein Hilfssteuerelement zu einer Spalte das ein Vergleichsoperator enthält.
        /// </summary>
		protected override Control[] CreateColumnControl (DataColumn col)
		{
            // Columns whose name starts with #Dokument get no search control.
            if (col.ColumnName.StartsWith("#Dokument"))
                return null;
            
            Control[] eleme = base.CreateColumnControl (col);

            if (eleme != null && eleme.Length != 0)
            {
                // The base result holds the input control at index 1; index 0 is kept, and index 1
                // is later replaced by the panel.
                Control element = eleme[1];
                Control between = null;
                SuchPanel panel = new SuchPanel(einfacheSucheCheckbox);
                panel.TabIndex = element.TabIndex;
                panel.Height = element.Height + 1;
                VergleichsOperatorCombobox comboVkg = new VergleichsOperatorCombobox();
                // Child order matters to vorbelegen: the operator combo is index 0, the input is
                // index 1, and any bis control and Unterobjekte checkbox follow.
                panel.Controls.Add(comboVkg);
                panel.Controls.Add(element);

                // Bei Zahlen und Datum bis .. von hinzufügen
                ArrayList operatoren = new ArrayList();
                operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.NONE);
                operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.GLEICH);
                operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.UNGLEICH);
                operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.ISNOTNULL);
                operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.ISNULL);

                //ausschliessen, wenn nicht text oder string
                if ((element is GBTextBox && (element as GBTextBox).Typ != "System.String" )
                    || element is Core.Forms.GBDateTimePicker)
                {
                    // Range operators and the second control are only offered for text boxes typed
                    // as something other than System.String and for date pickers.
                    operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.KLEINER_ALS);
                    operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.KLEINER_GLEICH);
                    operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_ALS);
                    operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_GLEICH);
                    operatoren.Add(VergleichsOperatorCombobox.VergleichsOperator.BETWEEN);

                    // A second base call yields a separate control of the same type for the upper
                    // bound; the BIS suffix keeps its name distinct from the lower bound's.
                    between = base.CreateColumnControl(col)[1];
                    between.Name += "BIS";
                }

                comboVkg.SetOperatoren((VergleichsOperatorCombobox.VergleichsOperator[])operatoren.ToArray(typeof(VergleichsOperatorCombobox.VergleichsOperator)));
                comboVkg.EnumType = typeof(VergleichsOperatorCombobox.VergleichsOperator);
                comboVkg.Name = "OP" + element.Name;
                comboVkg.Tag = string.Empty;
                comboVkg.TabIndex = 0;
                // Inputs take the combo's width and follow it after a 10-pixel gap, so the panel
                // lines up with the header columns.
                element.Width = comboVkg.Width;
                element.Left = comboVkg.Right + 10;
                // Leaving the input triggers vorbelegen.
                element.LostFocus += control2_LostFocus;
                element.TabIndex = 1;
                
                if(between!=null)
				{
					panel.Controls.Add (between);
					between.Left = element.Right + 10;
					between.Width = comboVkg.Width;
					between.LostFocus += control2_LostFocus;
                    between.TabIndex = 2;
				}
                if (comboVkg.Width > this.controlBreite)
                    this.controlBreite = comboVkg.Width;

                // The panel ends 10 pixels past its last value control.
                panel.Width = (between == null ? element : between).Right + 10;

                // The three start items occupy indices 0 to 2; vorbelegen maps them to NONE, to
                // ISNULL for <kein> and to ISNOTNULL for <irgendein>.
                if (element is GBComboBox)
                {
                    // item hinzufügen die Kein Detail abbilden
                    ((VirtualComboBox)(element as GBComboBox)).SetStartItems(new BaseComboBox.ComboItem[] { new BaseComboBox.ComboItem("", (int)GBComboBox.Kommando.NO_COMBO_ITEM), new BaseComboBox.ComboItem(ML.ml.ml_string(1701, "<kein>"), (int)GBComboBox.Kommando.NO_OBJECT), new BaseComboBox.ComboItem(ML.ml.ml_string(2706, "<irgendein>"), (int)GBComboBox.Kommando.ONE_OCCURRENCE) });
                }
                //checkbox zum Ein/Ausschalten der unterobjekte hinzufügen
                if (element is GBComboBoxAdresse || element is GBComboBoxAuftrag)
                {
                    GBCheckBox unterObjektCB = new GBCheckBox();
                    unterObjektCB.Text = ML.ml.ml_string(2707, "mit Unterobjekten");
                    unterObjektCB.Name = "Unterobjekt_" + element.Name;
                    panel.Name = "Panel_" + element.Name;
                    unterObjektCB.Tag = string.Empty;
                    unterObjektCB.ThreeState = false;
                    unterObjektCB.TabIndex = 3;
                    // Placed after the bis control when there is one, otherwise after the input.
                    unterObjektCB.Left = (between ?? element).Right + 10;
                    unterObjektCB.Width = comboVkg.Width;
                    panel.Controls.Add(unterObjektCB);
                    panel.Width = panel.Width + unterObjektCB.Width + 10;
                }
				// The label from the base result is kept, and the panel takes the input's place.
				eleme = new Control[]{eleme[0],panel};
			}
			return eleme;
		}

        /// <summary>
        /// Belegt den Vergleichsoperator passend zu den eingegebenen Werten vor.
        /// </summary>
        /// <param name="changedControl"></param>
        private void vorbelegen(Control changedControl)
        {
            // The sender must sit directly in a SuchPanel. Controls[2], when present, is either
            // the bis control or the Unterobjekte checkbox.
            SuchPanel changedPanel = (SuchPanel)changedControl.Parent;
            Control element = changedPanel.Controls[1];
            Control element2 = (changedPanel.Controls.Count == 2 ? null : changedPanel.Controls[2]);
            // Indices 0 to 2 are the start items; a real entry from index 3 on falls through to
            // the text rules below.
            if (element is GBComboBox && (element as GBComboBox).SelectedIndex < 3)
            {
                int t = (element as GBComboBox).SelectedIndex;
                object o = VergleichsOperatorCombobox.VergleichsOperator.NONE;
                if (t == 1)     //kein
                    o = VergleichsOperatorCombobox.VergleichsOperator.ISNULL;
                if (t == 2)     //irgendein
                    o = VergleichsOperatorCombobox.VergleichsOperator.ISNOTNULL;
                changedPanel.Combobox.SelectedValue = o;
            }
            else if (element is GBCheckBox && !changedPanel.ErweiterteSuche)
            {
                // Outside extended search, a checked or unchecked box means equality and the
                // indeterminate state means no condition.
                if ((element as GBCheckBox).CheckState != System.Windows.Forms.CheckState.Indeterminate)
                    changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GLEICH;
                else
                    changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.NONE;
            }
            else
            {
                // An empty input means no lower bound, though a ColorButton with empty text still
                // counts as a value. If only the bis field holds text, such as 100, the operator
                // becomes KLEINER_GLEICH.
                if (element.Text == null || (element.Text.Length == 0 && element as ColorButton == null))
                {
                    changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.NONE;
                    if (element2 != null && element2.Text != null && element2.Text.Length > 0)
                        changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.KLEINER_GLEICH;
                }
                else if (element2 == null || element.GetType() != element2.GetType())
                {
                    // No bis control, or a second control of a different type such as the
                    // Unterobjekte checkbox, means a single value: GLEICH, unless the user already
                    // picked UNGLEICH.
                    if (!VergleichsOperatorCombobox.VergleichsOperator.UNGLEICH.Equals(changedPanel.Combobox.SelectedValue))
                        changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GLEICH;
                }
                else if (element2.Text == null || element2.Text.Length == 0)
                    changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_GLEICH;
                else
                    changedPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.BETWEEN;
            }
        }

        /// <summary>
        /// Subscribed to both the input and the bis control, so focus leaving either one
        /// re-evaluates the operator; a hand-picked operator is overwritten each time, except
        /// UNGLEICH in the single-value case.
        /// </summary>
        private void control2_LostFocus(object sender, System.EventArgs e)
        {
            if (sender is Control)
            {
                // es soll bereits beim Verlassen des Steuerelements eine Vorbelegung stattfinden
                vorbelegen(sender as Control);
            }
        }

        private void erweitert_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the fully checked state switches the panels to extended search.
            bool erweiterteSuche = (sender as GBCheckBox).CheckState == System.Windows.Forms.CheckState.Checked;
            // Walks the children of the first child control and updates each SuchPanel among them;
            // other controls are skipped.
            foreach (Control c in this.Controls[0].Controls)
            {
                if (c as SuchPanel != null)
                    (c as SuchPanel).ErweiterteSuche = erweiterteSuche;
            }
        }

        #endregion
    }
}
